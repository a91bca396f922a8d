/*
 * Turns every CSV file in a configured folder into its own string-typed table, one table per file.
 * GetRequiredParameters asks for the folder under the key "InPath", and ImportData reads that same
 * key from context.Configs, so the two must stay in step. ImportData is an iterator, so the folder
 * check and each file read happen only as the caller enumerates, one file at a time.
 */
using AccessDataConverter.ContentReaders;
using AccessDataConverter.Core;
using System.Collections.Generic;
using System.IO;

namespace AccessDataConverter.DataImporters
{
    public class PeopleHRDataImporter : IDataImporter
    {
        public string Id { get; } = "PHR";
        public string Name { get; } = "People HR";

        public IEnumerable<IParameter> GetRequiredParameters()
        {
            yield return new FolderBrowserParameter("InPath")
            {
                Name = "PeopleHR Folder (input)",
                Description = "People HR Files Location"
            };
        }
        public IEnumerable<TabulatedData> ImportData(ConversionContext context)
        {
            ILog log = context.RootLog.CreateSubLog("IMP." + Id);

            string inPath = context.Configs["InPath"];

            // Because this method yields, the exception surfaces on the first MoveNext of the
            // result, not when ImportData is called.
            if (!Directory.Exists(inPath))
                throw new DirectoryNotFoundException("Directory not exist.");

            string[] files = Directory.GetFiles(inPath, "*.csv");
            foreach (string file in files)
            {
                TabulatedData importedTable = null;

                using (StreamReader reader = new StreamReader(file))
                {
                    CsvTextReader csvReader = new CsvTextReader(reader);
                    foreach (var fields in csvReader.ReadLines())
                    {
                        // The first record of each file is its header and every later record is
                        // added as a row. Blank header cells are named by 1-based position, so a
                        // header "Id,,Name" gives columns Id, Column2 and Name.
                        if (importedTable == null)
                        {
                            importedTable = new TabulatedData(Path.GetFileName(file));
                            for (int i = 0; i < fields.Length; i++)
                            {
                                importedTable.Columns.AddColumn(typeof(string))
                                    .AddName(string.IsNullOrEmpty(fields[i]) ? $"Column{i + 1}" : fields[i]);
                            }
                        }
                        else
                        {
                            importedTable.Rows.AddRow(fields);
                        }
                    }
                }

                yield return importedTable;
            }
        }

        public IEnumerable<string> TargetIds { get; } = new[] { "HRIS" };
    }
}
