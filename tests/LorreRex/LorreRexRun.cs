/*
 * Harness for running the built program in a separate process. The fixture takes a free loopback
 * port, starts the API server on a background thread in this process, and writes the program's
 * config file so its four API URL settings point at that server. Each LorreRexRun gets its own
 * temp folder. Start runs the program under mono with fourteen positional arguments and records
 * the exit code. The properties then read its logs and lists back by the file names in
 * ConstValues. Write, Line, IR8A and A8B build the fixed-width input files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LorreRex;
using Xunit;

namespace Program.Tests.LorreRex
{
    /// <summary>Starts the IRAS API stand-in in this process and points LorreRex.exe.config at it.</summary>
    public class IrasServerFixture
    {
        public IrasServerFixture()
        {
            // Binding port 0 lets the system choose a free port. The probe is stopped straight
            // away so the server can bind that port itself.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // A background thread does not keep the test process alive once the tests finish.
            new Thread(() => IRASApiServer.Program.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
            string url = "http://127.0.0.1:" + port + "/iras/";
            // The program reads its settings from LorreRex.exe.config next to the executable, so
            // the file is written into the test's own output folder.
            File.WriteAllText(Path.Combine(LorreRexRun.BinFolder, "LorreRex.exe.config"),
                "<configuration><appSettings>" +
                "<add key=\"APIURL\" value=\"" + url + "prod/AISubmission/submit\"/>" +
                "<add key=\"APIURL_SANDBOX\" value=\"" + url + "sb/AISubmission/submit\"/>" +
                "<add key=\"CORPPASSAPIURL\" value=\"" + url + "prod/EmpIncomeRecords/Submit\"/>" +
                "<add key=\"COPRPASSAPIURL_SANDBOX\" value=\"" + url + "sb/EmpIncomeRecords/Submit\"/>" +
                "</appSettings></configuration>");
            // This pause gives the server time to start listening before the first run posts to
            // it.
            Thread.Sleep(300);
        }
    }

    /// <summary>
    /// xUnit builds IrasServerFixture once and shares it with every class marked with the IRAS
    /// collection.
    /// </summary>
    [CollectionDefinition("IRAS")]
    public class IrasCollection : ICollectionFixture<IrasServerFixture> { }

    /// <summary>One run of the built LorreRex.exe on a folder of its own, and the files it writes.</summary>
    public class LorreRexRun
    {
        public static readonly string BinFolder = System.AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// A GUID in the name gives each run a separate folder, so logs and lists from different
        /// runs never mix.
        /// </summary>
        public string Folder = Path.Combine(Path.GetTempPath(), "lorrerex-" + Guid.NewGuid().ToString("N"));
        public int ExitCode;

        public LorreRexRun() { Directory.CreateDirectory(Folder); }

        public LorreRexRun Start(string file, string recordType, string userIdType = "1", string clientId = "client", string secret = "secret",
            string validateOnly = "1", string debugMode = "0", string callbackUrl = "", string taxAgent = "0", string state = "")
        {
            // Positional arguments, in order: exe path, working folder, file name inside that
            // folder, record type, a fixed reference "S1234567D", user ID type, client ID, secret,
            // validate-only flag, a fixed "0", debug flag, callback URL, tax agent flag and state.
            // Each is wrapped in quotes so that empty values still hold their position.
            ProcessStartInfo psi = new ProcessStartInfo("mono", string.Join(" ", new[] { Path.Combine(BinFolder, "LorreRex.exe"), Folder, file, recordType,
                "S1234567D", userIdType, clientId, secret, validateOnly, "0", debugMode, callbackUrl, taxAgent, state }.Select(a => "\"" + a + "\"")))
            { UseShellExecute = false };
            // MONO_IOMAP=all makes Mono ignore differences in path case and separators. LANG=C
            // keeps the child's culture fixed, and the expected debug logs use the invariant
            // currency sign ¤.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["LANG"] = "C";
            using (Process p = Process.Start(psi))
            {
                // This waits with no timeout until the program exits.
                p.WaitForExit();
                ExitCode = p.ExitCode;
            }
            return this;
        }

        /// <summary>
        /// Each property reads its file again on every access. File.ReadAllText and ReadAllLines
        /// throw if the program did not write that file.
        /// </summary>
        public string Log { get { return File.ReadAllText(Path.Combine(Folder, ConstValues.LogFileName)); } }
        public string DebugLog { get { return File.ReadAllText(Path.Combine(Folder, ConstValues.DebugFileName)); } }
        public string[] PassList { get { return File.ReadAllLines(Path.Combine(Folder, ConstValues.PassListName)); } }
        public string[] FailList { get { return File.ReadAllLines(Path.Combine(Folder, ConstValues.FailListName)); } }

        /// <summary>Writes a file: a header, the detail lines and, where the type has one, a trailer.</summary>
        public string Write(string name, int width, IEnumerable<string> details, bool trailer)
        {
            // The header puts "06" at column 0, the year at 2, the reference at 9 and the
            // organisation name at 81.
            List<string> lines = new List<string> { Line(width, 0, "06", 2, "2025", 9, "201912345K", 81, "ACME TRADING PTE LTD") };
            lines.AddRange(details);
            if (trailer)
                lines.Add(Line(width, 0, "2" + (lines.Count - 1)));
            File.WriteAllText(Path.Combine(Folder, name), string.Join("\r\n", lines) + "\r\n");
            return name;
        }

        /// <summary>A fixed-width line of blanks with each text put at its zero-based column.</summary>
        public static string Line(int width, params object[] fields)
        {
            // Remove followed by Insert overwrites in place, so the line keeps its width. Fields
            // come in pairs: an int start column, then its text.
            StringBuilder line = new StringBuilder(new string(' ', width));
            for (int i = 0; i < fields.Length; i += 2)
            {
                string text = (string)fields[i + 1];
                line.Remove((int)fields[i], text.Length).Insert((int)fields[i], text);
            }
            return line.ToString();
        }

        /// <summary>An IR8A detail line: total 262, salary 309, bonus 318, MBF 287, donation 292, CPF 297.</summary>
        public static string IR8A(string id, double salary, double bonus, double cpf, double donation)
        {
            // The total at 262 is salary plus bonus, so 50000 and 1000 give 51000 in nine
            // characters. The other nine-wide amounts are zero, and the five- and seven-wide
            // fields hold MBF, donation, CPF and a zero.
            return Line(1200, 0, "1", 2, id, 262, Helper.EncodeAmount(9, salary + bonus), 309, Helper.EncodeAmount(9, salary),
                318, Helper.EncodeAmount(9, bonus), 327, Helper.EncodeAmount(9, 0), 336, Helper.EncodeAmount(9, 0),
                354, Helper.EncodeAmount(9, 0), 363, Helper.EncodeAmount(9, 0), 372, Helper.EncodeAmount(9, 0),
                287, Helper.EncodeAmount(5, 0), 292, Helper.EncodeAmount(5, donation), 297, Helper.EncodeAmount(7, cpf), 304, Helper.EncodeAmount(5, 0));
        }

        /// <summary>An A8B detail line: every section amount 100 (1.00), the four totals as given.</summary>
        public static string A8B(string id, double totalGainAfter, double totalNotQualifyingBefore)
        {
            List<object> fields = new List<object> { 0, "1", 2, id };
            // Twenty-two section fields, each ten characters wide, all set to 100.
            foreach (int at in new[] { 2191, 2201, 2211, 2221, 4451, 4461, 4471, 4481, 4491, 4501, 6731, 6741, 6751, 6761, 6771, 6781, 9011, 9021, 9031, 9041, 9051, 9061 })
                fields.AddRange(new object[] { at, Helper.EncodeAmount(10, 100) });
            // Four eleven-wide totals at 9071, 9082, 9093 and 9104. Only the second and third take
            // the given values.
            fields.AddRange(new object[] { 9071, Helper.EncodeAmount(11, 0), 9082, Helper.EncodeAmount(11, totalNotQualifyingBefore),
                9093, Helper.EncodeAmount(11, totalGainAfter), 9104, Helper.EncodeAmount(11, 0) });
            return Line(9300, fields.ToArray());
        }
    }
}
