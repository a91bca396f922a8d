/*
 * Writes messages to two text files, and the debug file also gets every WriteAllLog line. Both
 * files are created or overwritten in the constructor. Output stays buffered until Flush, which
 * also closes both files, so Flush must be the last call on the instance.
 */
using System.IO;

namespace LorreRex
{
    public class Log
    {
        StreamWriter _logStream;
        StreamWriter _debugStream;

        public Log(string logFilePath, string debugFilePath)
        {
            _logStream = new StreamWriter(logFilePath);
            _debugStream = new StreamWriter(debugFilePath);
        }

        public void Flush()
        {
            if (_logStream != null)
            {
                _logStream.Flush();
                _logStream.Close();
            }

            if (_debugStream != null)
            {
                _debugStream.Flush();
                _debugStream.Close();
            }
        }

        public void WriteAllLog(string line)
        {
            _logStream.WriteLine(line);
            _debugStream.WriteLine(line);
        }

        public void WriteDebugLog(string line)
        {
            _debugStream.WriteLine(line);
        }
    }
}
