/*
 * Unit checks for the converter's building blocks, from CSV parsing and named, typed table columns
 * up to whole import and export runs driven by JSON configs and profiles. Small tests build a
 * TabulatedData by hand. The run-based tests get a folder from ConverterRun, write their input
 * files there and pass the paths in through Configurations. They then read back the files an
 * exporter wrote, or the exception it threw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using AccessDataConverter.ContentReaders;
using AccessDataConverter.Core;
using AccessDataConverter.DataExporters;
using AccessDataConverter.DataImporters;
using AccessDataConverter.Helpers;
using Xunit;

namespace Program.Tests.AccessDataConverter
{
    /// <summary>
    /// In xUnit, tests in the same named collection never run in parallel with each other, so these
    /// runs cannot write over each other's files.
    /// </summary>
    [Collection("Converter")]
    public class RuleTests
    {
        /// <summary>
        /// The text is UTF-8 encoded into a memory stream, and ToList reads every record right
        /// away. A ReadException is therefore thrown inside the lambda that Assert.Throws watches,
        /// not later.
        /// </summary>
        static List<string[]> Csv(string text)
        {
            return new CsvTextReader(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(text)))).ReadLines().ToList();
        }

        [Fact]
        public void CsvReaderHandlesQuotesEmptyFieldsAndLineEnds()
        {
            // The input mixes line ends: CRLF after the first two records, a quoted field with an
            // embedded CRLF, a bare LF, and a last record with no line end at all. It also has an
            // unquoted empty field, a quoted empty field, doubled quotes inside a quoted field,
            // and spaces after a closing quote.
            List<string[]> rows = Csv("a,\"b,c\",\"say \"\"hi\"\"\"\r\n,x\r\n\"multi\r\nline\"  ,\"\"\nlast,row");

            Assert.Equal(4, rows.Count);
            Assert.Equal(new[] { "a", "b,c", "say \"hi\"" }, rows[0]);
            // An empty unquoted field reads as null, while the quoted "" in the next record reads
            // as an empty string. The reader keeps that difference.
            Assert.Equal(new[] { null, "x" }, rows[1]);
            // The CRLF inside the quotes stays part of the value, and the two spaces after the
            // closing quote are dropped rather than raising an error.
            Assert.Equal(new[] { "multi\r\nline", "" }, rows[2]);
            Assert.Equal(new[] { "last", "row" }, rows[3]);
            // A trailing CRLF ends the last record and does not add an empty one.
            Assert.Equal(2, Csv("a,b\r\nc,d\r\n").Count);
            // The first record plus its CRLF is exactly 1024 characters long. The reader must
            // still see that line end and return two records, the second one ending in a bare LF.
            Assert.Equal(2, Csv(new string('x', 1022) + "\r\nc\n").Count);
            // Text that follows a closing quote before the next comma is a read error, not part of
            // the value.
            Assert.Throws<CsvTextReader.ReadException>(() => Csv("\"a\"b,c\n"));
        }

        [Fact]
        public void TabulatedDataFindsColumnsByAnyNameAndConvertsValues()
        {
            // Columns are created by type alone; names are attached afterwards. Any of a column's
            // names can be used to find it.
            TabulatedData data = new TabulatedData("t", typeof(string), typeof(decimal));
            data.Columns[0].AddName("Code");
            data.Columns[0].AddName("EMPNO");
            data.Columns[1].AddName("Amount");
            // Values are stored from strings and converted to the column type, so "12.5" reads
            // back as 12.5m. A null in the decimal column reads back as 0m.
            data.Rows.AddRow("E1", "12.5");
            data.Rows.AddRow(null, null);
            // A column added after rows exist gives those rows its type's default, here 0.
            data.Columns.AddColumn(typeof(int)).AddName("Extra");
            // The getter converter works on reads only, so the null stored in column 0 comes back
            // as "" on read.
            data.Columns[0].SetGetterValueConverter(TabulatedData.ValueConvererToNonNullString);

            Assert.Equal(new[] { "Code", "EMPNO" }, data.Columns[0].Names);
            Assert.Equal(0, data.Columns.GetColumnIndexByName("EMPNO"));
            // An unknown name gives -1 from GetColumnIndexByName. The indexer below throws
            // UnknownColumnException instead, both for an unknown name and for index 3 when only 0
            // to 2 exist.
            Assert.Equal(-1, data.Columns.GetColumnIndexByName("Nope"));
            Assert.Equal(12.5m, data[0, "Amount"]);
            Assert.Equal(0m, data[1, 1]);
            Assert.Equal("", data[1, "Code"]);
            Assert.Equal(0, data[0, "Extra"]);
            Assert.Throws<TabulatedData.UnknownColumnException>(() => data.Columns["Nope"]);
            Assert.Throws<TabulatedData.UnknownColumnException>(() => data.Columns[3]);
            // A name may belong to only one column of a table, so giving "Code" to a second column
            // throws.
            Assert.Throws<ArgumentException>(() => data.Columns[1].AddName("Code"));
            // Writing through the indexer converts as well, and "abc" cannot become a decimal.
            Assert.Throws<FormatException>(() => data[0, "Amount"] = "abc");
        }

        [Fact]
        public void MissingColumnsAreListedTogether()
        {
            TabulatedData data = new TabulatedData("a.csv", typeof(string));
            data.Columns[0].AddName("EMPNO");

            // Every name is checked before the throw, so X and Y are reported together in the
            // order given. The EMPNO column that does exist is left out of the list.
            MissingColumnException e = Assert.Throws<MissingColumnException>(() => data.EnsureColumnExist("EMPNO", "X", "Y"));

            Assert.Equal(" Data 'a.csv' is missing required columns: X, Y", e.Message);
            Assert.Equal(new[] { "X", "Y" }, e.MissingColumnNames);
        }

        [Fact]
        public void ValueProcessorsMapFormatAndReplaceValues()
        {
            ConverterRun run = new ConverterRun();
            // Module M writes OUT.csv with seven fields, all read from source columns A, B or C.
            // Each field may name one processor or a comma-separated chain of them. strict is a
            // case-sensitive mapper with default "?". loose passes unmapped values through. date
            // formats to yyyyMMdd with fallback "none". The Null processor replaces null with N,
            // and NullOrEmpty replaces null or empty with E.
            string config = run.File("Exporter.HRIS.config", @"{""Modules"":[{""Id"":""M"",""FilenameFormat"":""OUT"",""Fields"":[
                {""SrcField"":""A"",""ValueProcessor"":""strict""},{""SrcField"":""A"",""ValueProcessor"":""loose""},
                {""SrcField"":""B"",""ValueProcessor"":""date""},{""SrcField"":""C"",""ValueProcessor"":""null""},
                {""SrcField"":""C"",""ValueProcessor"":""empty""},{""SrcField"":""C"",""ValueProcessor"":""null,strict""},{""SrcField"":""C""}]}],
              ""ValueProcessors"":[
                {""Id"":""strict"",""Type"":""Mapper"",""Content"":""{\""CaseSensitive\"":true,\""Default\"":\""?\"",\""Mappings\"":[{\""From\"":\""a\"",\""To\"":\""1\""}]}""},
                {""Id"":""loose"",""Type"":""Mapper"",""Content"":""{\""NonMappedPassThrough\"":true,\""Mappings\"":[{\""From\"":\""a\"",\""To\"":\""1\""}]}""},
                {""Id"":""date"",""Type"":""DateTimeFormatter"",""Content"":""{\""Format\"":\""yyyyMMdd\"",\""Default\"":\""none\""}""},
                {""Id"":""null"",""Type"":""Null"",""Content"":""N""},{""Id"":""empty"",""Type"":""NullOrEmpty"",""Content"":""E""}]}");
            TabulatedData data = new TabulatedData("src", typeof(string), typeof(string), typeof(string));
            data.Columns[0].AddName("A");
            data.Columns[1].AddName("B");
            data.Columns[2].AddName("C");
            // Row one has a capital "A", a valid leap-day date and a null C. Row two has "b", a
            // non-date and an empty C.
            data.Rows.AddRow("A", "2024-02-29", null);
            data.Rows.AddRow("b", "soon", "");
            Configurations configs = new Configurations();
            configs.SetValue("Exporter.HRIS.config", config);
            configs.SetValue("OutPath", run.Folder);

            new HrisDataExporter().ExporData(new ConversionContext(configs, null, null, new Log()), new[] { data });

            // Row one: strict turns "A" into "?" because "a" only matches case-sensitively, loose
            // maps it to "1", and the date becomes 20240229. For C, null becomes N, then E, then N
            // mapped by strict gives "?", and the bare field is written with nothing at all. Row
            // two: strict gives "?", loose passes "b", "soon" falls back to "none", and "" stays a
            // quoted "" under Null. NullOrEmpty gives E, the chain gives "?", and the bare field
            // is written as "".
            Assert.Equal(new[] { "\"?\",\"1\",\"20240229\",\"N\",\"E\",\"?\",", "\"?\",\"b\",\"none\",\"\",\"E\",\"?\",\"\"" },
                File.ReadAllLines(Path.Combine(run.Folder, "OUT.csv")));
        }

        [Fact]
        public void HrisSkipsTablesThatNoModuleMatches()
        {
            ConverterRun run = new ConverterRun();
            TabulatedData other = new TabulatedData("leave.csv", typeof(string));
            other.Columns[0].AddName("Leave Type");
            Configurations configs = new Configurations();
            configs.SetValue("Exporter.HRIS.config", ConverterRun.Configs);
            configs.SetValue("OutPath", run.Folder);

            // The table's only column is "Leave Type", which matches no module in the shipped HRIS
            // config. The exporter neither throws nor writes any file.
            new HrisDataExporter().ExporData(new ConversionContext(configs, null, null, new Log()), new[] { other });

            Assert.Empty(Directory.GetFiles(run.Folder));
        }

        [Fact]
        public void UbsPayRejectsAllowanceCodeOutsideItsList()
        {
            ConverterRun run = new ConverterRun();
            Configurations configs = new Configurations();
            // The one allowance line carries code AW999, which the allowance profile does not
            // list.
            configs.SetValue("InFile", run.File("aw.csv", "E01,AW999,5\n"));
            configs.SetValue("OutFile", Path.Combine(run.Folder, "p.txt"));
            // The importer is built from the JSON import profile kept in the shared config folder.
            UniversalDataImporter importer = new UniversalDataImporter(File.ReadAllText(Path.Combine(ConverterRun.Configs, "AllowanceLines.importprofile")).DeserializeFromJson<UniversalDataImportProfile>());
            ConversionContext context = new ConversionContext(configs, importer, new UbsPayDataExporter(), new Log());

            // Import and export run together as one call. The unlisted code surfaces as an
            // UnknownColumnException from that chain.
            Assert.Throws<TabulatedData.UnknownColumnException>(() => context.DataExporter.ExporData(context, importer.ImportData(context)));
        }

        [Fact]
        public void ProfileWithHeaderKeepsHeaderNameFirstAndExtraColumns()
        {
            ConverterRun run = new ConverterRun();
            Configurations configs = new Configurations();
            // The header row adds a ninth column, Note, that the profile does not describe.
            configs.SetValue("InFile", run.File("e.csv", "Expense A/C,Payable A/C,Period,Date,Claim No,Employee,Description,Amount,Note\n1,2,3,2024-01-01,R,P,D,5,n\n"));
            UniversalDataImporter importer = new UniversalDataImporter(File.ReadAllText(Path.Combine(ConverterRun.Configs, "ExpenseLines.importprofile")).DeserializeFromJson<UniversalDataImportProfile>());

            TabulatedData data = importer.ImportData(new ConversionContext(configs, importer, new UbsAccDataExporter(), new Log())).Single();

            // The imported column keeps the file's own header name first, followed by the
            // profile's other names for it.
            Assert.Equal(new[] { "Amount", "Total", "DEBITAMT", "CREDITAMT" }, data.Columns[7].Names);
            // An extra column survives with only its header name.
            Assert.Equal(new[] { "Note" }, data.Columns[8].Names);
            Assert.Equal(new[] { "UBSACC" }, importer.TargetIds);
        }

        [Fact]
        public void PluginLoaderCreatesImplementationsAndSkipsFailuresOnlyWhenAsked()
        {
            // Passing true skips the implementations that fail to build, which leaves only PHR.
            // Passing false lets the failure out as MissingMethodException, and ToList forces the
            // sequence to run inside the lambda.
            Assert.Equal(new[] { "PHR" }, typeof(PeopleHRDataImporter).Assembly.LoadImplementedTypes<IDataImporter>(true).Select(i => i.Id));
            Assert.Throws<MissingMethodException>(() => typeof(PeopleHRDataImporter).Assembly.LoadImplementedTypes<IDataImporter>(false).ToList());
        }
    }
}
