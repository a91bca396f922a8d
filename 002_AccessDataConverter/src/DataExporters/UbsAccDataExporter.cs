/*
 * Exports only the first source table as a UBS accounting CSV in which each source row becomes two
 * lines: a debit line and then a credit line. Rows are first copied into typed intermediate data
 * whose first column answers to both account names, so each line's account lands in one place.
 * Every line carries the same batch reference, built from the importer id and the current time.
 * The rows are then written with fixed date and number formats, with every field quoted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using AccessDataConverter.Core;
using AccessDataConverter.Helpers;

namespace AccessDataConverter.DataExporters
{
    public class UbsAccDataExporter : IDataExporter
    {
        #region Constants

        //Definition of Name of Parameter
        private const string PARAM_OUT_FILE = "OutFile";

        /// <summary>
        /// Source and output column names. REFERENCE is filled by the exporter, so it is not
        /// required from the source.
        /// </summary>
        public const string ColDEBITACC = "DEBITACC";
        public const string ColCREDITACC = "CREDITACC";
        public const string ColFPERIOD = "FPERIOD";
        public const string ColDATE = "DATE";
        public const string ColREFERENCE = "REFERENCE";
        public const string ColREFNO = "REFNO";
        public const string ColDESP = "DESP";
        public const string ColDESPA = "DESPA";
        public const string ColDEBITAMT = "DEBITAMT";
        public const string ColCREDITAMT = "CREDITAMT";

        #endregion Constants

        #region IDataExporter Members

        public string Id
        {
            get { return "UBSACC"; }
        }

        public string Name
        {
            get { return "UBS Accounting GLPOST9 File"; }
        }

        public IEnumerable<IParameter> GetRequiredParameters()
        {
            yield return new SaveFileParameter(PARAM_OUT_FILE)
            {
                Name = "UBS GLPOST9 File (output)",
                FileFilters = "CSV files (*.csv)|*.csv|All files (*.*)|*.*",
                DefaultFileName = "glpost9.csv",
                OverwritePrompt = true,
            };
        }

        public void ExporData(ConversionContext context, IEnumerable<TabulatedData> sourceData)
        {
            ILog log = context.RootLog.CreateSubLog("EXP." + this.Id);
            log.Debug("Exporter: " + this.Id + " (" + this.Name + ")");
            log.Debug("Export to: " + context.Configs[PARAM_OUT_FILE]);

            #region Log Expected Source Data information
            log.Debug("Expected source data columns:");
            log.Debug("  " + ColDEBITACC);
            log.Debug("  " + ColCREDITACC);
            log.Debug("  " + ColFPERIOD);
            log.Debug("  " + ColDATE);
            log.Debug("  " + ColREFNO);
            log.Debug("  " + ColDESP);
            log.Debug("  " + ColDESPA);
            log.Debug("  " + ColDEBITAMT);
            log.Debug("  " + ColCREDITAMT);
            #endregion Log Expected Source Data information

            // First() throws on empty input, and any further tables are ignored.
            TabulatedData accTable = sourceData.First();
            accTable.EnsureColumnExist(
                ColDEBITACC,
                ColCREDITACC,
                ColFPERIOD,
                ColDATE,
                ColREFNO,
                ColDESP,
                ColDESPA,
                ColDEBITAMT,
                ColCREDITAMT);

            // The column types fix how each field is later read: account, period (int), date,
            // reference, ref no, two descriptions, then debit and credit amounts.
            var outData = new TabulatedData(
                Path.GetFileName(context.Configs[PARAM_OUT_FILE]),
                typeof(string), typeof(int), typeof(DateTime), typeof(string), typeof(string), typeof(string), typeof(string), typeof(decimal), typeof(decimal));

            // Column 0 gets both account names, so the debit line's DEBITACC and the credit line's
            // CREDITACC write the same output column.
            outData.Columns[0].AddName(ColDEBITACC);
            outData.Columns[0].AddName(ColCREDITACC);
            outData.Columns[1].AddName(ColFPERIOD);
            outData.Columns[2].AddName(ColDATE);
            outData.Columns[3].AddName(ColREFERENCE);
            outData.Columns[4].AddName(ColREFNO);
            outData.Columns[5].AddName(ColDESP);
            outData.Columns[6].AddName(ColDESPA);
            outData.Columns[7].AddName(ColDEBITAMT);
            outData.Columns[8].AddName(ColCREDITAMT);

            #region Log expected columns in Target file
            for (int i = 0; i < outData.Columns.Count; i++)
            {
                log.Debug(string.Format("Column[{0}].Names: {1}", i, outData.Columns[i].Names.Join(";")));
            }
            #endregion Log expected columns in Target file

            #region Create Batch Reference No
            DateTime timestamp = DateTime.Now;
            // The importer id is followed by 12 digits of yyMMddHHmmss, shared by every line. For
            // example, importer "ACC" gives "ACC" plus 12 digits, and two runs in the same second
            // share a reference.
            string refNo = string.Format("{0}{1:yyMMddHHmmss}", context.DataImporter.Id, timestamp);
            log.Debug("Batch reference: " + refNo);
            #endregion Create Batch Reference No

            #region Transfer Data to Target Format
            foreach (var sr in accTable.Rows)
            {
                //Debit Account
                TabulatedData.IRowInfo or = outData.Rows.AddRow();
                or[ColDEBITACC] = sr[ColDEBITACC];
                or[ColFPERIOD] = sr[ColFPERIOD];
                or[ColDATE] = sr[ColDATE];
                or[ColREFERENCE] = refNo;
                or[ColREFNO] = sr[ColREFNO];
                or[ColDESP] = sr[ColDESP];
                or[ColDESPA] = sr[ColDESPA];
                or[ColDEBITAMT] = sr[ColDEBITAMT];

                //Credit Account
                or = outData.Rows.AddRow();
                or[ColCREDITACC] = sr[ColCREDITACC];
                or[ColFPERIOD] = sr[ColFPERIOD];
                or[ColDATE] = sr[ColDATE];
                or[ColREFERENCE] = refNo;
                or[ColREFNO] = sr[ColREFNO];
                or[ColDESP] = sr[ColDESP];
                or[ColDESPA] = sr[ColDESPA];
                or[ColCREDITAMT] = sr[ColCREDITAMT];
            }
            #endregion Transfer Data to Target Format

            #region Export to csv file
            using (StreamWriter writer = new StreamWriter(
                context.Configs[PARAM_OUT_FILE],
                false,
                new UTF8Encoding(false)))
            {
                foreach (var outRow in outData.Rows)
                {
                    writer.Write(UbsFormatStringField(outRow.GetString(0)));
                    writer.Write(',');
                    // The period is written as an integer with ".00" added, so 7 becomes "7.00".
                    // The date is dd/MM/yyyy, and the amounts use "0.00", so 1234.5 becomes
                    // "1234.50" with no thousands separator.
                    writer.Write(UbsFormatStringField(string.Format("{0}.00", outRow.GetInt(1))));
                    writer.Write(',');
                    writer.Write(UbsFormatStringField(outRow.GetDateTime(2).ToString("dd/MM/yyyy")));
                    writer.Write(',');
                    writer.Write(UbsFormatStringField(outRow.GetString(3)));
                    writer.Write(',');
                    writer.Write(UbsFormatStringField(outRow.GetString(4)));
                    writer.Write(',');
                    writer.Write(UbsFormatStringField(outRow.GetString(5)));
                    writer.Write(',');
                    writer.Write(UbsFormatStringField(outRow.GetString(6)));
                    writer.Write(',');
                    writer.Write(UbsFormatStringField(outRow.GetDecimal(7).ToString("0.00")));
                    writer.Write(',');
                    writer.Write(UbsFormatStringField(outRow.GetDecimal(8).ToString("0.00")));
                    writer.WriteLine();
                }
            }
            #endregion Export to csv file

            // This counts output lines, which is twice the number of source rows.
            log.Debug(string.Format("Successfully exported {0} rows.", outData.Rows.Count));
        }

        /// <summary>
        /// Trims the value and removes embedded quotes rather than escaping them, then wraps it in
        /// quotes, so ` A"B ` becomes "AB".
        /// </summary>
        private static string UbsFormatStringField(string value)
        {
            value = value.Trim();
            return '"' + value.Replace("\"", string.Empty) + '"';
        }


        #endregion IDataExporter Members
    }
}
