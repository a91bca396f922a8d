/*
 * Typed readers for TabulatedData cells, plus a guard that required columns exist. Each getter
 * fetches a cell as an object by row and column index or by column name, from either a table or a
 * single row. It then converts the cell with Convert.ChangeType, so the result follows
 * IConvertible rules and the current culture. EnsureColumnExist lets callers fail early with one
 * MissingColumnException that names every absent column.
 */
using AccessDataConverter.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AccessDataConverter.Helpers
{
    public static class TabulatedDataExtension
    {
        /// <summary>
        /// Convert.ChangeType parses string cells, so "True" gives true but "1" throws
        /// FormatException. A null cell passed to any value-type getter throws
        /// InvalidCastException.
        /// </summary>
        public static bool GetBoolean(this TabulatedData data, int rowIndex, int columnIndex) => (bool)Convert.ChangeType(data[rowIndex, columnIndex], typeof(bool));
        public static bool GetBoolean(this TabulatedData data, int rowIndex, string columnName) => (bool)Convert.ChangeType(data[rowIndex, columnName], typeof(bool));

        /// <summary>
        /// Decimal parsing uses the current culture, so "1,5" can read as 1.5 or as 15 depending on
        /// that culture.
        /// </summary>
        public static decimal GetDecimal(this TabulatedData data, int rowIndex, int columnIndex) => (decimal)Convert.ChangeType(data[rowIndex, columnIndex], typeof(decimal));
        public static decimal GetDecimal(this TabulatedData data, int rowIndex, string columnName) => (decimal)Convert.ChangeType(data[rowIndex, columnName], typeof(decimal));

        /// <summary>
        /// A null cell yields null here rather than an exception.
        /// </summary>
        public static string GetString(this TabulatedData data, int rowIndex, int columnIndex) => (string)Convert.ChangeType(data[rowIndex, columnIndex], typeof(string));
        public static string GetString(this TabulatedData data, int rowIndex, string columnName) => (string)Convert.ChangeType(data[rowIndex, columnName], typeof(string));

        /// <summary>
        /// Int32 parsing rejects fractions: "12" gives 12, while "12.5" throws FormatException.
        /// </summary>
        public static int GetInt(this TabulatedData data, int rowIndex, int columnIndex) => (int)Convert.ChangeType(data[rowIndex, columnIndex], typeof(int));
        public static int GetInt(this TabulatedData data, int rowIndex, string columnName) => (int)Convert.ChangeType(data[rowIndex, columnName], typeof(int));

        public static DateTime GetDateTime(this TabulatedData data, int rowIndex, int columnIndex) => (DateTime)Convert.ChangeType(data[rowIndex, columnIndex], typeof(DateTime));
        public static DateTime GetDateTime(this TabulatedData data, int rowIndex, string columnName) => (DateTime)Convert.ChangeType(data[rowIndex, columnName], typeof(DateTime));

        /// <summary>
        /// These row overloads mirror the table overloads and convert in the same way.
        /// </summary>
        public static bool GetBoolean(this TabulatedData.IRowInfo rowInfo, int columnIndex) => (bool)Convert.ChangeType(rowInfo[columnIndex], typeof(bool));
        public static bool GetBoolean(this TabulatedData.IRowInfo rowInfo, string columnName) => (bool)Convert.ChangeType(rowInfo[columnName], typeof(bool));

        public static decimal GetDecimal(this TabulatedData.IRowInfo rowInfo, int columnIndex) => (decimal)Convert.ChangeType(rowInfo[columnIndex], typeof(decimal));
        public static decimal GetDecimal(this TabulatedData.IRowInfo rowInfo, string columnName) => (decimal)Convert.ChangeType(rowInfo[columnName], typeof(decimal));

        public static string GetString(this TabulatedData.IRowInfo rowInfo, int columnIndex) => (string)Convert.ChangeType(rowInfo[columnIndex], typeof(string));
        public static string GetString(this TabulatedData.IRowInfo rowInfo, string columnName) => (string)Convert.ChangeType(rowInfo[columnName], typeof(string));

        public static int GetInt(this TabulatedData.IRowInfo rowInfo, int columnIndex) => (int)Convert.ChangeType(rowInfo[columnIndex], typeof(int));
        public static int GetInt(this TabulatedData.IRowInfo rowInfo, string columnName) => (int)Convert.ChangeType(rowInfo[columnName], typeof(int));

        public static DateTime GetDateTime(this TabulatedData.IRowInfo rowInfo, int columnIndex) => (DateTime)Convert.ChangeType(rowInfo[columnIndex], typeof(DateTime));
        public static DateTime GetDateTime(this TabulatedData.IRowInfo rowInfo, string columnName) => (DateTime)Convert.ChangeType(rowInfo[columnName], typeof(DateTime));

        /// <summary>
        /// Every name is checked before anything is thrown, so a table missing both A and B reports
        /// both at once. Passing no names means no check and no exception.
        /// </summary>
        public static void EnsureColumnExist(this TabulatedData data, params string[] columnNames)
        {
            List<string> missingColumnNames = new List<string>();

            foreach (string columnName in columnNames)
            {
                // A negative index means no column answers to that name.
                int columnIndex = data.Columns.GetColumnIndexByName(columnName);
                if (columnIndex < 0)
                    missingColumnNames.Add(columnName);
            }

            if (missingColumnNames.Count > 0)
            {
                throw new MissingColumnException(data, missingColumnNames);
            }
        }
    }

    /// <summary>
    /// Carries the table and a copied array of the missing names, so later changes to the caller's
    /// list do not alter it.
    /// </summary>
    public class MissingColumnException : Exception
    {
        public TabulatedData TableData { get; }
        public IEnumerable<string> MissingColumnNames { get; }

        /// <summary>
        /// The Id is quoted only when it has a value. A table "Staff.csv" missing A and B gives "
        /// Data 'Staff.csv' is missing required columns: A, B", and with no Id the message is "
        /// Data is missing required columns: A, B".
        /// </summary>
        public MissingColumnException(TabulatedData data, IEnumerable<string> missingColumnNames) :
            base($" Data { (data.Id.HasValue() ? $"'{data.Id}' " : string.Empty) }is missing required columns: { missingColumnNames.Join(", ") }")
        {
            TableData = data;
            MissingColumnNames = missingColumnNames.ToArray();
        }
    }
}
