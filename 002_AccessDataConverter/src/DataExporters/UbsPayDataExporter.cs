/*
 * Turns one source table of employee, allowance-code and amount rows into a fixed-width payroll
 * text file with one line per employee. Settings come from the configuration with defaults. An
 * output table is built with a text employee column and then one decimal column per configured
 * allowance code, and source amounts are summed into it by employee and code. Each output row is
 * then written as padded fields, with progress logged to a sub-log tagged EXP.UBSPAY.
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
    public class UbsPayDataExporter : IDataExporter
    {
        private const string PARAM_OUT_FILE = "OutFile";
        private const string PARAM_SRC_EMPLOYEE_CODE = "EXP.UBSPAY.SrcEmployeeCode";
        private const string PARAM_SRC_ALLOWANCE_CODE = "EXP.UBSPAY.SrcAllowanceCode";
        private const string PARAM_SRC_AMOUNT = "EXP.UBSPAY.SrcAmount";
        private const string PARAM_UBS_ALLOWANCE_CODES = "EXP.UBSPAY.UbsAllowanceCodes";
        private const string PARAM_UBS_EMPLOYEE_CODE_LENGTH = "EXP.UBSPAY.UbsEmployeeCodeFixLength";
        private const string PARAM_UBS_AMOUNT_LENGTH = "EXP.UBSPAY.UbsAmountFixLength";

        public string Id { get { return "UBSPAY"; } }
        public string Name { get { return "UBS Payroll Fix Length File"; } }

        /// <summary>
        /// Only the output path is asked of the user; the other EXP.UBSPAY settings come from the
        /// configuration alone.
        /// </summary>
        public IEnumerable<IParameter> GetRequiredParameters()
        {
            yield return new SaveFileParameter(PARAM_OUT_FILE)
            {
                Name = "UBS Payroll File (output)",
                FileFilters = "Text files (*.txt)|*.txt|All files (*.*)|*.*",
                DefaultFileName = "payroll.txt",
                OverwritePrompt = true
            };
        }

        public void ExporData(ConversionContext context, IEnumerable<TabulatedData> sourceData)
        {
            // Messages logged here reach the root loggers with EXP.UBSPAY as their first tag.
            var log = context.RootLog.CreateSubLog("EXP." + Id);
            log.Debug("Exporter: " + Id + " (" + Name + ")");
            log.Debug("Export to: " + context.Configs[PARAM_OUT_FILE]);

            var srcEmployeeCodeColumn = context.Configs[PARAM_SRC_EMPLOYEE_CODE].IfNothingDefaultTo("EMPNO");
            var srcAllowanceCodeColumn = context.Configs[PARAM_SRC_ALLOWANCE_CODE].IfNothingDefaultTo("AWCODE");
            var srcAmountColumn = context.Configs[PARAM_SRC_AMOUNT].IfNothingDefaultTo("AMOUNT");
            var ubsEmployeeCodeColumn = "EMPNO";
            var ubsAllowanceCodes = context.Configs[PARAM_UBS_ALLOWANCE_CODES].IfNothingDefaultTo("AW101;AW102;AW103;AW104;AW105;AW106;AW107;AW108;AW109;AW110");
            var employeeCodeLength = Convert.ToInt32(context.Configs[PARAM_UBS_EMPLOYEE_CODE_LENGTH].IfNothingDefaultTo("6"));
            var amountLength = Convert.ToInt32(context.Configs[PARAM_UBS_AMOUNT_LENGTH].IfNothingDefaultTo("12"));

            log.Debug("Expected source data columns:");
            log.Debug("  " + srcEmployeeCodeColumn);
            log.Debug("  " + srcAllowanceCodeColumn);
            log.Debug("  " + srcAmountColumn);
            log.Debug("UBS fix length sizes:");
            log.Debug(string.Format("  Employee Code: {0}", employeeCodeLength));
            log.Debug(string.Format("  Amount: {0}", amountLength));

            // Only the first table is used; First throws InvalidOperationException when sourceData
            // is empty.
            var source = sourceData.First();
            source.EnsureColumnExist(new[] { srcEmployeeCodeColumn, srcAllowanceCodeColumn, srcAmountColumn });

            var output = new TabulatedData(Path.GetFileName(context.Configs[PARAM_OUT_FILE]), typeof(string));
            output.Columns[0].AddName(ubsEmployeeCodeColumn);

            // Each code becomes a column name, and a code listed twice makes AddName throw
            // ArgumentException.
            var allowanceCodes = ubsAllowanceCodes.Split(';');
            for (var i = 0; i < allowanceCodes.Length; i++)
            {
                output.Columns.AddColumn(typeof(decimal)).AddName(allowanceCodes[i]);
            }
            for (var i = 0; i < output.Columns.Count; i++)
            {
                log.Debug(string.Format("Column[{0}].Names: {1}", i, output.Columns[i].Names.Join(";")));
            }

            var rowsByEmployee = new Dictionary<string, TabulatedData.IRowInfo>();
            foreach (var sourceRow in source.Rows)
            {
                // Codes are trimmed so that padding in the source does not split one employee or
                // allowance into several keys.
                var employeeCode = sourceRow.GetString(srcEmployeeCodeColumn).Trim();
                var allowanceCode = sourceRow.GetString(srcAllowanceCodeColumn).Trim();
                var amount = sourceRow.GetDecimal(srcAmountColumn);

                TabulatedData.IRowInfo outputRow;
                if (!rowsByEmployee.TryGetValue(employeeCode, out outputRow))
                {
                    // A row is created the first time an employee code appears, so output order
                    // follows first appearance in the source.
                    rowsByEmployee[employeeCode] = outputRow = output.Rows.AddRow(employeeCode);
                }
                // An unset allowance cell reads as 0 because its decimal column turns a stored
                // null into 0m, so two E1 rows for AW101 with amounts 100 and 50 leave 150. An
                // allowance code with no matching column makes the named indexer throw, which ends
                // the export.
                outputRow[allowanceCode] = outputRow.GetDecimal(allowanceCode) + amount;
            }

            // Overwrites any existing file and writes UTF-8 without a byte-order mark.
            using (var writer = new StreamWriter(context.Configs[PARAM_OUT_FILE], false, new UTF8Encoding(false)))
            {
                foreach (var outputRow in output.Rows)
                {
                    // PadRight only pads, so a code longer than employeeCodeLength is written in
                    // full and shifts the rest of the line; with the default length 6, E1 is
                    // followed by four spaces.
                    writer.Write(outputRow.GetString(ubsEmployeeCodeColumn).PadRight(employeeCodeLength));
                    for (var i = 0; i < allowanceCodes.Length; i++)
                    {
                        // Amounts have two decimals with the current culture's separator and are
                        // left-aligned in amountLength characters, so 150 becomes 150.00 followed
                        // by six spaces.
                        writer.Write(outputRow.GetDecimal(allowanceCodes[i]).ToString("0.00").PadRight(amountLength));
                    }
                    writer.WriteLine();
                }
            }

            log.Debug(string.Format("Successfully exported {0} {1}.", output.Rows.Count, output.Rows.Count > 1 ? "rows" : "row"));
        }
    }
}
