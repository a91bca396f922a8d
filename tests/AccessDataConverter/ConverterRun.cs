/*
 * Test harness for the converter plus one importer that a run can load as a plug-in. A test
 * creates a ConverterRun, which owns a fresh temp folder, writes input files there with File, then
 * calls Main or Start with "Name=value" settings. Settings puts three rooting settings ahead of
 * the caller's, so every run reads the test's Configs folder and writes sys.log into its own
 * folder. Main shares Messages and Windows with the timer callback, and tests read them
 * afterwards. Control and Click let an answer callback fill in and submit a form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AccessDataConverter;
using AccessDataConverter.Core;
using Xunit;

namespace Program.Tests.AccessDataConverter
{
    /// <summary>
    /// DisableParallelization keeps this collection from running alongside other collections. Each
    /// run calls the converter's entry point inside the test process and scans the process-wide
    /// Application.OpenForms, so concurrent runs would answer each other's windows.
    /// </summary>
    [CollectionDefinition("Converter", DisableParallelization = true)]
    public class ConverterCollection { }

    /// <summary>
    /// Runs the converter's own Main in this process with rooted settings, and answers each
    /// window it shows (forms and message boxes) from a timer on the same thread.
    /// </summary>
    public class ConverterRun
    {
        public static readonly string BinFolder = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Configs = Path.Combine(BinFolder, "Configs");

        /// <summary>
        /// A new GUID-named folder under the temp path for each instance. Nothing here deletes it.
        /// </summary>
        public string Folder = Path.Combine(Path.GetTempPath(), "converter-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Holds the text of each message box closed by the timer, in the order it was seen. Tests
        /// compare the whole list, so any unexpected box fails them.
        /// </summary>
        public List<string> Messages = new List<string>();
        /// <summary>
        /// Holds the type name of every visible form found on a tick. A form that is still open on
        /// the next tick is added again.
        /// </summary>
        public List<string> Windows = new List<string>();

        public ConverterRun() { Directory.CreateDirectory(Folder); }

        /// <summary>
        /// The name may contain a subfolder, such as "phr/employees.csv". That folder is created
        /// first, and the full path is returned for use in settings.
        /// </summary>
        public string File(string name, string text)
        {
            string path = Path.Combine(Folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Reads the log file that Settings points the converter at. It throws if the converter
        /// never created the file.
        /// </summary>
        public string SysLog { get { return System.IO.File.ReadAllText(Path.Combine(Folder, "sys.log")); } }

        /// <summary>Runs Main; answer gets each form shown and must close it (message boxes are closed here).</summary>
        public int Main(Action<Form> answer, params string[] settings)
        {
            // Timer comes from System.Windows.Forms, so Tick runs on this thread. It fires only
            // while the converter is pumping messages, for example while a modal dialog or message
            // box is up.
            Timer timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                // The list is copied with ToList because closing a form removes it from OpenForms
                // during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    Windows.Add(form.GetType().Name);
                    // A form with a non-public instance field named msgbox_text counts as a
                    // message box. Its text is recorded and it is closed without calling answer.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        Messages.Add((string)text.GetValue(form));
                        form.Close();
                    }
                    else
                        answer(form);
                }
            };
            timer.Start();
            try
            {
                // Calls the entry point of the assembly that defines ExitCodes, passing the
                // settings array as its one string[] argument. The cast means that entry point
                // must return int. An exception thrown by it arrives wrapped in a
                // TargetInvocationException.
                return (int)typeof(ExitCodes).Assembly.EntryPoint.Invoke(null, new object[] { Settings(settings) });
            }
            finally
            {
                // Runs in finally so the timer stops ticking once Main returns or throws, before
                // another run starts.
                timer.Dispose();
            }
        }

        /// <summary>Starts AccessDataConverter.exe from the test folder, where a plug-in beside it is found.</summary>
        public int Start(params string[] settings)
        {
            // Runs the exe under mono as a separate process, with every argument wrapped in double
            // quotes so paths containing spaces stay one argument. No windows can be answered this
            // way, so the settings must avoid any dialog.
            ProcessStartInfo psi = new ProcessStartInfo("mono", string.Join(" ", new[] { Path.Combine(BinFolder, "AccessDataConverter.exe") }.Concat(Settings(settings)).Select(a => "\"" + a + "\"")))
            { UseShellExecute = false };
            using (Process p = Process.Start(psi))
            {
                // Waits with no timeout, so a run that shows a dialog never returns.
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        string[] Settings(string[] settings)
        {
            // Example: Settings(["Importer=PAY"]) gives ImporterProfileFolder=<Configs>,
            // Exporter.HRIS.config=<Configs>, SysLog=<Folder>/sys.log, Importer=PAY.
            return new[] { "ImporterProfileFolder=" + Configs, "Exporter.HRIS.config=" + Configs, "SysLog=" + Path.Combine(Folder, "sys.log") }.Concat(settings).ToArray();
        }

        public int Main(params string[] settings)
        {
            // Any window that is not a message box fails the run, so this overload is only for
            // runs whose settings are complete.
            return Main(f => { throw new InvalidOperationException("Unexpected window " + f.Name); }, settings);
        }

        public static T Control<T>(Form form, string name) where T : Control
        {
            // Searches all nested controls. Single throws when there is no match or more than one.
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string button)
        {
            Control<Button>(form, button).PerformClick();
        }
    }

    /// <summary>A plug-in importer: the converter finds it through PluginSearchPattern.</summary>
    public class AllowancePluginImporter : IDataImporter
    {
        /// <summary>
        /// Id is the value a run selects with Importer=PLUGIN. TargetIds names UBSPAY, the only
        /// exporter it can pair with.
        /// </summary>
        public string Id => "PLUGIN";
        public string Name => "Plug-in Allowances";
        public IEnumerable<string> TargetIds => new[] { "UBSPAY" };

        /// <summary>
        /// No parameters are required, so a run needs no InFile and shows no parameter editor.
        /// </summary>
        public IEnumerable<IParameter> GetRequiredParameters() => new IParameter[0];

        public IEnumerable<TabulatedData> ImportData(ConversionContext context)
        {
            // One table with string, string and decimal columns, named EMPNO, AWCODE and AMOUNT.
            // The two rows give the P01 and P02 lines that the plug-in test checks.
            TabulatedData data = new TabulatedData("plugin", typeof(string), typeof(string), typeof(decimal));
            data.Columns[0].AddName("EMPNO");
            data.Columns[1].AddName("AWCODE");
            data.Columns[2].AddName("AMOUNT");
            data.Rows.AddRow("P01", "AW105", 8m);
            data.Rows.AddRow("P02", "AW105", 9m);
            yield return data;
        }
    }
}
