/*
 * End-to-end tests of the converter, all in the "Converter" collection so they run one at a time.
 * Each test makes its own ConverterRun and passes settings such as Importer, Exporter, InFile and
 * OutFile. Most tests run the converter in process through Main, answering its forms through a
 * callback. The plug-in test instead starts a separate process with Start. Assertions check the
 * exit code, the exact output lines, the message box texts collected in Messages, and lines in
 * sys.log or an extra log file.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Program.Tests.AccessDataConverter
{
    [Collection("Converter")]
    public class JobTests
    {
        /// <summary>
        /// Header plus two expense rows. The first row's quoted description contains a comma, so it
        /// tests quoted CSV fields. A2 and A4 both use this text.
        /// </summary>
        const string Expenses = "Expense A/C,Payable A/C,Period,Date,Claim No,Employee,Description,Amount\r\n" +
            "6100,2100,3,2024-03-05,CL001,Ann Lee,\"Taxi, airport\",45.50\r\n" +
            "6200,2100,3,2024-03-07,CL002,Bob Tan,Meals,12\r\n";

        [Fact]
        public void A1_EmptyChoiceShowsMessageAndDialogAgainThenCancelExits1()
        {
            ConverterRun run = new ConverterRun();
            int shown = 0;

            // shown counts the forms answered. The first gets OK with nothing selected, which
            // brings up the message box and then the form again. The second gets Cancel, which
            // ends the run with exit code 1.
            int exit = run.Main(f => ConverterRun.Click(f, ++shown == 1 ? "buttonOK" : "buttonCancel"));

            Assert.Equal(1, exit);
            Assert.Equal(2, shown);
            Assert.Equal(new[] { "Please select a Data Importer and a Data Exporter to proceed." }, run.Messages);
        }

        [Fact]
        public void A1_ChosenImporterListsOnlyItsTargetsAndIsConverted()
        {
            ConverterRun run = new ConverterRun();
            string input = run.File("allowances.csv", "E01,AW101,10\n");
            string output = Path.Combine(run.Folder, "payroll.txt");
            string[] offered = null;

            int exit = run.Main(f =>
            {
                ListBox importers = ConverterRun.Control<ListBox>(f, "listImporters");
                // List items are matched by reading their Id property through reflection, so the
                // item type is never named here.
                importers.SelectedItem = importers.Items.Cast<object>().Single(i => i.GetType().GetProperty("Id").GetValue(i).Equals("PAY"));
                // Read after the importer is selected, so it checks that the exporter list then
                // offers only the importer's targets.
                offered = ConverterRun.Control<ListBox>(f, "listExporters").Items.Cast<object>().Select(x => (string)x.GetType().GetProperty("Id").GetValue(x)).ToArray();
                ConverterRun.Click(f, "buttonOK");
            }, "InFile=" + input, "OutFile=" + output);

            Assert.Equal(0, exit);
            Assert.Equal(new[] { "UBSPAY" }, offered);
            // Expects the employee number padded to six characters, followed by the amount with
            // two decimals.
            Assert.StartsWith("E01   10.00", File.ReadAllText(output));
        }

        [Fact]
        public void A2_MissingParametersAreTypedInEditorOrCancelled()
        {
            ConverterRun run = new ConverterRun();
            string input = run.File("expenses.csv", Expenses);
            string output = Path.Combine(run.Folder, "glpost9.csv");

            // The first run cancels the parameter editor and must exit 1. The second run fills in
            // the two paths and submits.
            Assert.Equal(1, run.Main(f => ConverterRun.Click(f, "buttonCancel"), "Importer=ACC", "Exporter=UBSACC"));
            int exit = run.Main(f =>
            {
                // The editor's title joins the importer's and exporter's names.
                Assert.Equal("Converter: Expense Lines to UBS Accounting GLPOST9 File", f.Text);
                Assert.NotNull(ConverterRun.Control<Button>(f, "browseInFile"));
                ConverterRun.Control<TextBox>(f, "textInFile").Text = input;
                ConverterRun.Control<TextBox>(f, "textOutFile").Text = output;
                ConverterRun.Click(f, "buttonOK");
            }, "Importer=ACC", "Exporter=UBSACC");

            Assert.Equal(0, exit);
            Assert.True(File.Exists(output));
        }

        [Fact]
        public void A3_PeopleHrFolderBecomesHrisFilesThroughValueProcessors()
        {
            ConverterRun run = new ConverterRun();
            // The three rows test the value processors. Gender text maps to F, M or U. Dates come
            // out day/month/year, and an unparsable date becomes empty. An empty department
            // becomes GENERAL and an empty email becomes no-email. The quoted fields keep their
            // comma and doubled quotes in the output.
            run.File("phr/employees.csv", "Employee Id,First Name,Last Name,Gender,Date of Birth,Start Date,Department,Email\r\n" +
                "E001,Ann,\"Lee, Jr\",female,1990-03-14,2020-01-06,Sales,ann@example.com\r\n" +
                "E002,Bob,Tan,Male,1985-11-02,2019-07-01,,\"\"\r\n" +
                "E003,Cid,\"Ng \"\"CJ\"\"\",other,not a date,2021-02-15,IT,cid@example.com\r\n");
            string outPath = Directory.CreateDirectory(Path.Combine(run.Folder, "hris")).FullName;

            int exit = run.Main("Importer=PHR", "Exporter=HRIS", "InPath=" + Path.Combine(run.Folder, "phr"), "OutPath=" + outPath);

            Assert.Equal(0, exit);
            // Single fails unless exactly one file matches the EMPLOYEE_*.csv pattern.
            string file = Directory.GetFiles(outPath, "EMPLOYEE_*.csv").Single();
            // The expected lines hold only the three data rows, so the export writes no header.
            // Each row ends with an extra C01 field.
            Assert.Equal(new[] {
                "\"E001\",\"Ann\",\"Lee, Jr\",\"F\",\"14/03/1990\",\"06/01/2020\",\"Sales\",\"ann@example.com\",\"C01\"",
                "\"E002\",\"Bob\",\"Tan\",\"M\",\"02/11/1985\",\"01/07/2019\",\"GENERAL\",\"no-email\",\"C01\"",
                "\"E003\",\"Cid\",\"Ng \"\"CJ\"\"\",\"U\",\"\",\"15/02/2021\",\"IT\",\"cid@example.com\",\"C01\"" }, File.ReadAllLines(file));
        }

        [Fact]
        public void A4_ExpenseCsvBecomesDebitAndCreditRowsOfGlpost9()
        {
            ConverterRun run = new ConverterRun();
            string output = Path.Combine(run.Folder, "glpost9.csv");

            int exit = run.Main("Importer=ACC", "Exporter=UBSACC", "InFile=" + run.File("expenses.csv", Expenses), "OutFile=" + output);

            Assert.Equal(0, exit);
            string[] lines = File.ReadAllLines(output);
            // Two expense rows give four lines: a debit on the expense account, then a credit on
            // the payable account.
            Assert.Equal(4, lines.Length);
            // Period 3 becomes "3.00", and the date is rewritten day/month/year. The reference is
            // ACC followed by twelve digits. The 45.50 amount sits in the debit column, and the
            // next line has it in the credit column instead.
            Assert.Matches("^\"6100\",\"3.00\",\"05/03/2024\",\"ACC\\d{12}\",\"CL001\",\"Ann Lee\",\"Taxi, airport\",\"45.50\",\"0.00\"$", lines[0]);
            Assert.Matches("^\"2100\",\"3.00\",\"05/03/2024\",\"ACC\\d{12}\",\"CL001\",\"Ann Lee\",\"Taxi, airport\",\"0.00\",\"45.50\"$", lines[1]);
            // The third line is the second row's debit, with its amount of 12 written as 12.00.
            Assert.EndsWith("\"12.00\",\"0.00\"", lines[2]);
        }

        [Fact]
        public void A5_AllowanceLinesAreSummedPerEmployeeAndCode()
        {
            ConverterRun run = new ConverterRun();
            string output = Path.Combine(run.Folder, "payroll.txt");

            int exit = run.Main("Importer=PAY", "Exporter=UBSPAY", "InFile=" + run.File("aw.csv", "E01,AW101,10.50\nE02 ,AW103,20\nE01,AW101,4.50\nE01,AW110,7"), "OutFile=" + output);

            Assert.Equal(0, exit);
            // Each expected line is the employee number padded to six, then ten amount columns of
            // twelve characters each.
            string zero = "0.00".PadRight(12);
            // The two E01 AW101 lines sum to 15.00 in the first column and AW110 fills the tenth.
            // E02's AW103 amount lands in the third column.
            Assert.Equal(new[] {
                "E01   " + "15.00".PadRight(12) + string.Concat(Enumerable.Repeat(zero, 8)) + "7.00".PadRight(12),
                "E02   " + zero + zero + "20.00".PadRight(12) + string.Concat(Enumerable.Repeat(zero, 7)) }, File.ReadAllLines(output));
        }

        [Fact]
        public void A6_PluginAssemblyBesideTheExeAddsItsImporter()
        {
            ConverterRun run = new ConverterRun();
            string output = Path.Combine(run.Folder, "payroll.txt");

            // Uses Start so the exe searches for plug-ins beside itself. The search pattern names
            // this test assembly, where AllowancePluginImporter is defined.
            int exit = run.Start("Importer=PLUGIN", "Exporter=UBSPAY", "OutFile=" + output, "PluginSearchPattern=" + Path.Combine(ConverterRun.BinFolder, "Program.Tests.dll"));

            Assert.Equal(0, exit);
            Assert.Contains("Loaded Data Importer: PLUGIN", run.SysLog);
            // Only the first three characters of each line, the employee numbers, are compared.
            Assert.Equal(new[] { "P01", "P02" }, File.ReadAllLines(output).Select(l => l.Substring(0, 3)));
        }

        [Fact]
        public void A7_SysLogHoldsSettingsAndDiscoveryAndFactoriesAddLoggers()
        {
            ConverterRun run = new ConverterRun();
            string extra = Path.Combine(run.Folder, "extra.log");

            // The exit code is not checked here. FileLogger adds a second logger that writes to
            // the extra file.
            run.Main("Importer=PAY", "Exporter=UBSPAY", "InFile=" + run.File("aw.csv", "E01,AW101,1\n"), "OutFile=" + Path.Combine(run.Folder, "p.txt"), "FileLogger=" + extra);

            // General lines carry empty brackets, while exporter lines are tagged, as in
            // [EXP.UBSPAY] below.
            Assert.Contains("DEBUG [] IMPORTER: PAY", run.SysLog);
            Assert.Contains("Importer Profiles (" + ConverterRun.Configs + "):", run.SysLog);
            Assert.Contains("Loaded Data Exporter: UBSPAY", run.SysLog);
            Assert.Contains("Loaded logger FileLogger: " + extra, run.SysLog);
            Assert.Contains("DEBUG [EXP.UBSPAY] Successfully exported 1 row.", File.ReadAllText(extra));
        }

        [Fact]
        public void ErrorsExitMinus9001WithoutImporterAndMinus9000WithMessageOnException()
        {
            ConverterRun run = new ConverterRun();

            // An unknown importer id gives -9001 and shows no message box, because after both runs
            // Messages holds only the second run's text.
            Assert.Equal(-9001, run.Main("Importer=NONE", "Exporter=HRIS"));
            // A missing input folder gives -9000 after one message box. The exception type is also
            // written to sys.log.
            Assert.Equal(-9000, run.Main("Importer=PHR", "Exporter=HRIS", "InPath=" + Path.Combine(run.Folder, "missing"), "OutPath=" + run.Folder));
            Assert.Equal(new[] { "Directory not exist." }, run.Messages);
            Assert.Contains("ERROR [] EXCEPTION: System.IO.DirectoryNotFoundException", run.SysLog);
        }
    }
}
