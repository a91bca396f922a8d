/*
 * Builds one string-typed table from a single CSV file and names its columns from a
 * UniversalDataImportProfile, so one class serves any profile. The file path comes from
 * context.Configs under the same key that GetRequiredParameters announces. Columns are named
 * either from a header record plus profile aliases or from the profile alone. The profile target
 * whose Id equals the current exporter's Id then adds further names. Id, Name and TargetIds are
 * read from the profile on each access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AccessDataConverter.ContentReaders;
using AccessDataConverter.Core;
using AccessDataConverter.Helpers;
using System.IO;

namespace AccessDataConverter.DataImporters
{
    public class UniversalDataImporter : IDataImporter
    {
        private const string PARAM_IN_FILE = "InFile";
        private readonly UniversalDataImportProfile _profile;

        public string Id => _profile.Id;
        public string Name => _profile.Name;
        public IEnumerable<string> TargetIds => _profile.Targets.Select(t => t.Id);

        public UniversalDataImporter(UniversalDataImportProfile profile)
        {
            _profile = profile;
        }

        public IEnumerable<IParameter> GetRequiredParameters()
        {
            yield return new OpenFileParameter(PARAM_IN_FILE)
            {
                Name = "Expense File (input)",
                FileFilters = "CSV files (*.csv)|*.csv|All files (*.*)|*.*"
            };
        }

        public IEnumerable<TabulatedData> ImportData(ConversionContext context)
        {
            ILog log = context.RootLog.CreateSubLog("IMP." + Id);
            log.Debug("Importer: " + Id + " (" + Name + ")");
            log.Debug("Import from: " + context.Configs[PARAM_IN_FILE]);

            TabulatedData importedTable = null;
            using (StreamReader reader = new StreamReader(context.Configs[PARAM_IN_FILE]))
            {
                CsvTextReader csvReader = new CsvTextReader(reader);
                // With a header, column i is first named by header cell i and then given every
                // name in profile Fields[i]. Example: header "Date,Amount" with Fields =
                // [[ExpenseDate]] gives column 0 the names Date;ExpenseDate and column 1 only
                // Amount. Profile fields beyond the header width are ignored.
                if (_profile.HasHeader)
                {
                    //Read header line
                    foreach (var fields in csvReader.ReadLines())
                    {
                        if (importedTable == null)
                        {
                            importedTable = new TabulatedData(Path.GetFileName(context.Configs[PARAM_IN_FILE]));
                            for (int i = 0; i < fields.Length; i++)
                            {
                                TabulatedData.IColumnInfo column = importedTable.Columns.AddColumn(typeof(string));
                                column.AddName(fields[i]);

                                if (i < _profile.Fields.Count)
                                {
                                    foreach (var column_name in _profile.Fields[i].Names)
                                        column.AddName(column_name);
                                }
                            }

                            for (int i = 0; i < importedTable.Columns.Count; i++)
                            {
                                log.Debug($"Column[{i}].Names: { importedTable.Columns[i].Names.Join(";") }");
                            }
                        }
                        else
                        {
                            importedTable.Rows.AddRow(fields);
                        }
                    }
                }
                else
                {
                    // Without a header, columns come from the profile alone and every record,
                    // including the first, is data.
                    importedTable = new TabulatedData(Path.GetFileName(context.Configs[PARAM_IN_FILE]));
                    for (int i = 0; i < _profile.Fields.Count; i++)
                    {
                        log.Debug($"Column[{i}].Names: { _profile.Fields[i].Names.Join(";") }");

                        //NOTE: Designed and tested only for string.  Need more cases to test other types.
                        TabulatedData.IColumnInfo column = importedTable.Columns.AddColumn(typeof(string));
                        foreach (string column_name in _profile.Fields[i].Names)
                            column.AddName(column_name);

                        log.Debug($"Column[{i}].Names: { column.Names.Join(";") }");
                    }

                    // A record wider than the columns built so far first grows the table with
                    // unnamed string columns, so AddRow has a column for each field; two profile
                    // fields and a five-value record add three columns.
                    foreach (var fields in csvReader.ReadLines())
                    {
                        //Add columns for values beyond the defined fields.
                        while (importedTable.Columns.Count < fields.Length)
                        {
                            //NOTE: Designed and tested only for string.  Need more cases to test other types.
                            importedTable.Columns.AddColumn(typeof(string));
                        }

                        importedTable.Rows.AddRow(fields);
                    }
                }
            }

            // The map is chosen by the exporter in use, so the same file gets differently named
            // columns for different targets; with no matching target only the names given above
            // remain.
            UniversalDataImportProfile.TargetInfo target = _profile.Targets.FirstOrDefault(t => t.Id == context.DataExporter.Id);

            //Apply column map
            if (target != null)
            {
                log.Debug("Target column mapping for " + context.DataExporter.Id + ":");
                // Each From is looked up through the table's name indexer and its MapTo names are
                // appended to that column.
                if (target.FieldMapByName != null)
                {
                    foreach (var columnMap in target.FieldMapByName)
                    {
                        log.Debug("  Map: " + columnMap.From);
                        TabulatedData.IColumnInfo column = importedTable.Columns[columnMap.From];

                        foreach (var newName in columnMap.MapTo)
                        {
                            log.Debug("   To: " + newName);
                            column.AddName(newName);
                        }
                    }
                }
                else if (target.FieldMapByIndex != null)
                {
                    //Field Index is 0-based 
                    for (int i = 0; i < target.FieldMapByIndex.Count; i++)
                    {
                        log.Debug("  Map: " + $"Column[{i}]");
                        // Entries pair with columns by position: entry 2 adds its names to the
                        // third column.
                        TabulatedData.IColumnInfo column = importedTable.Columns[i];

                        foreach (var newName in target.FieldMapByIndex[i])
                        {
                            log.Debug("   To: " + newName);
                            column.AddName(newName);
                        }
                    }
                }
            }

            // The log says "rows" only when the count exceeds one. The single table is yielded
            // after the whole file has been read and mapped.
            log.Debug($"Successfully imported {importedTable.Rows.Count} {(importedTable.Rows.Count > 1 ? "rows" : "row")}.");
            yield return importedTable;
        }
    }
}
