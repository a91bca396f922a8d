using System;
using System.IO;
using AccessDataConverter.Core;

namespace AccessDataConverter.Loggers
{
    /// <summary>
    /// Appends one line per message to a file: time, level, tags and message.
    /// </summary>
    public class FileLogger : ILogger
    {
        private readonly string _filePath;

        public FileLogger(string filePath)
        {
            _filePath = filePath;
        }

        public void WriteDebug(string message, params string[] tags) => Write("DEBUG", message, tags);

        public void WriteInfo(string message, params string[] tags) => Write("INFO", message, tags);

        public void WriteWarning(string message, params string[] tags) => Write("WARNING", message, tags);

        public void WriteError(string message, params string[] tags) => Write("ERROR", message, tags);

        private void Write(string level, string message, string[] tags)
        {
            File.AppendAllText(_filePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} [{string.Join(".", tags)}] {message}{Environment.NewLine}");
        }
    }

    /// <summary>
    /// Makes a FileLogger from the file path given under the setting "FileLogger".
    /// </summary>
    public class FileLoggerFactory : ILoggerFactory
    {
        public string Id => "FileLogger";

        public ILogger Create(string configString) => new FileLogger(configString);
    }
}
