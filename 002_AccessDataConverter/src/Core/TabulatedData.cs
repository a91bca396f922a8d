/*
 * Stores a table as a list of typed columns and a list of rows, each row holding one object slot
 * per column. Every cell read and write goes through its column: the value is first converted to
 * the column's type, with null becoming that type's default, then passed through the column's
 * getter or setter converter. A column can have several names, all kept in one name-to-index
 * dictionary owned by the column collection. Adding a column later grows every existing row, so
 * each row always has one slot per column.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace AccessDataConverter.Core
{
    public class TabulatedData
    {
        public string Id { get; }
        public IColumnCollection Columns { get; }
        public IRowCollection Rows { get; }

        public object this[int rowIndex, int columnIndex]
        {
            get { return Rows[rowIndex][columnIndex]; }
            set { Rows[rowIndex][columnIndex] = value; }
        }

        public object this[int rowIndex, string columnName]
        {
            get { return Rows[rowIndex][columnName]; }
            set { Rows[rowIndex][columnName] = value; }
        }

        /// <summary>
        /// Columns are numbered in the order of columnTypes and start without names; names are
        /// added through IColumnInfo.AddName.
        /// </summary>
        public TabulatedData(string id, params Type[] columnTypes)
        {
            Id = id;
            Columns = new ColumnCollection(this, columnTypes);
            Rows = new RowCollection(Columns);
        }

        /// <summary>
        /// These four converters match the signature used by SetSetterValueConverter and
        /// SetGetterValueConverter; none of them uses the row or column index it is given.
        /// </summary>
        public static object ValueCoverterBypass(IRowInfo row, int columnIndex, object value)
        {
            return value;
        }

        /// <summary>
        /// Null becomes an empty string; any other value uses its ToString.
        /// </summary>
        public static object ValueConvererToNonNullString(IRowInfo row, int columnIndex, object value)
        {
            return value?.ToString() ?? String.Empty;
        }

        public static object ValueConvererToNonNullDecimal(IRowInfo row, int columnIndex, object value)
        {
            return value == null ? Decimal.Zero : Convert.ToDecimal(value);
        }

        public static object ValueConvererToNonNullBoolean(IRowInfo row, int columnIndex, object value)
        {
            return value == null ? false : Convert.ToBoolean(value);
        }

        public interface IColumnCollection : IEnumerable<IColumnInfo>
        {
            Int32 Count { get; }
            IColumnInfo this[Int32 columnIndex] { get; }
            IColumnInfo this[String columnName] { get; }

            /// <summary>
            /// Returns -1 for an unknown name, whereas the name indexer throws.
            /// </summary>
            Int32 GetColumnIndexByName(String columnName);
            IColumnInfo AddColumn(Type columnType);
        }

        public interface IColumnInfo
        {
            Int32 Index { get; }
            Type DataType { get; }

            IEnumerable<String> Names { get; }
            void AddName(String columnName);
            void SetSetterValueConverter(Func<IRowInfo, Int32, Object, Object> converter);
            void SetGetterValueConverter(Func<IRowInfo, Int32, Object, Object> converter);
        }

        public interface IRowCollection : IEnumerable<IRowInfo>
        {
            Int32 Count { get; }
            IRowInfo this[Int32 rowIndex] { get; }

            IRowInfo AddRow(params object[] values);
        }

        public interface IRowInfo
        {
            Object this[Int32 columnIndex] { get; set; }
            Object this[String columnName] { get; set; }
        }

        private class ColumnCollection : IColumnCollection
        {
            private readonly List<ColumnInfo> _columnInfoList;
            private readonly TabulatedData _parent;
            /// <summary>
            /// Shared by all columns in this collection; lookups are case-sensitive and each name
            /// maps to exactly one index.
            /// </summary>
            private readonly Dictionary<String, Int32> _colNameToIdxLut = new Dictionary<String, Int32>();

            public Int32 Count { get { return _columnInfoList.Count; } }

            public IColumnInfo this[Int32 columnIndex]
            {
                get
                {
                    // An index at or past Count raises UnknownColumnException, with the table Id
                    // in the message.
                    if (columnIndex >= _columnInfoList.Count)
                    {
                        throw new UnknownColumnException(_parent, columnIndex);
                    }
                    return _columnInfoList[columnIndex];
                }
            }

            public IColumnInfo this[String columnName]
            {
                get
                {
                    Int32 columnIndex;
                    if (!_colNameToIdxLut.TryGetValue(columnName, out columnIndex))
                    {
                        throw new UnknownColumnException(_parent, columnName);
                    }
                    return _columnInfoList[columnIndex];
                }
            }

            public ColumnCollection(TabulatedData parent, Type[] columnTypeArr)
            {
                // Each column's index is its position in columnTypeArr.
                _columnInfoList = columnTypeArr.Select((t, i) => new ColumnInfo(this, i, t)).ToList();
                _parent = parent;
            }

            public Int32 GetColumnIndexByName(String columnName)
            {
                Int32 result;
                return _colNameToIdxLut.TryGetValue(columnName, out result) ? result : -1;
            }

            /// <summary>
            /// The new column takes the next index. Every existing row is then padded with a null
            /// slot so later index access stays inside its value list; the cast relies on Rows
            /// holding RowInfo objects, as every row created through this table's RowCollection
            /// does.
            /// </summary>
            public IColumnInfo AddColumn(Type columnType)
            {
                var columnInfo = new ColumnInfo(this, _columnInfoList.Count, columnType);
                _columnInfoList.Add(columnInfo);
                foreach (RowCollection.RowInfo rowInfo in _parent.Rows)
                {
                    rowInfo.OnColumnAdded();
                }
                return columnInfo;
            }

            public void AddColumnName(Int32 columnIndex, String columnName)
            {
                // Dictionary.Add throws ArgumentException if any column already uses the name.
                _colNameToIdxLut.Add(columnName, columnIndex);
            }

            public IEnumerator<IColumnInfo> GetEnumerator()
            {
                return _columnInfoList.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return _columnInfoList.GetEnumerator();
            }

            public class ColumnInfo : IColumnInfo
            {
                private readonly ColumnCollection _parent;
                /// <summary>
                /// Both converters pass values through unchanged until replaced.
                /// </summary>
                private Func<IRowInfo, Int32, Object, Object> _setterValueConverter = ValueCoverterBypass;
                private Func<IRowInfo, Int32, Object, Object> _getterValueConverter = ValueCoverterBypass;

                public Int32 Index { get; }
                public Type DataType { get; }
                /// <summary>
                /// Found by scanning the shared dictionary for entries that point at this column,
                /// so the order follows the dictionary.
                /// </summary>
                public IEnumerable<String> Names { get { return _parent._colNameToIdxLut.Where(kv => kv.Value == Index).Select(kv => kv.Key); } }

                public ColumnInfo(ColumnCollection parent, Int32 index, Type dataType)
                {
                    _parent = parent;
                    Index = index;
                    DataType = dataType;
                }

                public void AddName(String columnName)
                {
                    _parent.AddColumnName(Index, columnName);
                }

                public void SetSetterValueConverter(Func<IRowInfo, Int32, Object, Object> converter)
                {
                    _setterValueConverter = converter;
                }

                public void SetGetterValueConverter(Func<IRowInfo, Int32, Object, Object> converter)
                {
                    _getterValueConverter = converter;
                }

                /// <summary>
                /// Type conversion runs before the custom converter, so the converter always sees a
                /// value of DataType or that type's default. For a decimal column, writing the int
                /// 5 stores 5m and writing null stores 0m.
                /// </summary>
                internal Object SetterValueConvert(IRowInfo row, Int32 columnIndex, Object value)
                {
                    return _setterValueConverter(row, columnIndex, ValueConverterToColumnType(value));
                }

                /// <summary>
                /// Stored values are converted again on read, so an untouched null slot in a
                /// decimal column reads as 0m.
                /// </summary>
                internal Object GetterValueConvert(IRowInfo row, Int32 columnIndex, Object value)
                {
                    return _getterValueConverter(row, columnIndex, ValueConverterToColumnType(value));
                }

                private Object ValueConverterToColumnType(Object value)
                {
                    // Convert.ChangeType throws for a value that cannot become DataType; the
                    // setter then never assigns, and the slot keeps its old value.
                    return value == null ? GetDefaultValue(DataType) : Convert.ChangeType(value, DataType);
                }

                private static Object GetDefaultValue(Type type)
                {
                    return type.IsValueType ? Activator.CreateInstance(type) : null;
                }
            }
        }

        private class RowCollection : IRowCollection
        {
            private List<RowInfo> _rows = new List<RowInfo>();

            public Int32 Count { get { return _rows.Count; } }
            public IColumnCollection Columns { get; }

            public IRowInfo this[Int32 rowIndex] { get { return _rows[rowIndex]; } }

            public RowCollection(IColumnCollection columns)
            {
                Columns = columns;
            }

            /// <summary>
            /// Values fill columns from the left through the row's setter, so converters apply.
            /// Extra values are ignored and missing ones stay null: AddRow("E1") on an
            /// eleven-column table sets only the first column.
            /// </summary>
            public IRowInfo AddRow(params object[] values)
            {
                var rowInfo = new RowInfo(Columns);

                var count = Math.Min(Columns.Count, values.Length);
                for (var i = 0; i < count; ++i)
                {
                    rowInfo[i] = values[i];
                }

                _rows.Add(rowInfo);
                return rowInfo;
            }

            public IEnumerator<IRowInfo> GetEnumerator()
            {
                return _rows.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return _rows.GetEnumerator();
            }

            public class RowInfo : IRowInfo
            {
                private List<Object> _values;

                public IColumnCollection Columns { get; }

                public Object this[Int32 columnIndex]
                {
                    get
                    {
                        // Columns[columnIndex] throws UnknownColumnException for an index past the
                        // last column before _values is read.
                        return ((ColumnCollection.ColumnInfo)Columns[columnIndex]).GetterValueConvert(this, columnIndex, _values[columnIndex]);
                    }
                    set
                    {
                        _values[columnIndex] = ((ColumnCollection.ColumnInfo)Columns[columnIndex]).SetterValueConvert(this, columnIndex, value);
                    }
                }

                public Object this[String columnName]
                {
                    get
                    {
                        var colInfo = (ColumnCollection.ColumnInfo)Columns[columnName];
                        return colInfo.GetterValueConvert(this, colInfo.Index, _values[colInfo.Index]);
                    }
                    set
                    {
                        var colInfo = (ColumnCollection.ColumnInfo)Columns[columnName];
                        _values[colInfo.Index] = colInfo.SetterValueConvert(this, colInfo.Index, value);
                    }
                }

                public RowInfo(IColumnCollection columns)
                {
                    Columns = columns;
                    // One null slot for each column that exists when the row is created.
                    _values = Columns.Select(c => (object)null).ToList();
                }

                /// <summary>
                /// Adds null slots until the slot count equals the current column count.
                /// </summary>
                internal void OnColumnAdded()
                {
                    while (_values.Count < Columns.Count)
                    {
                        _values.Add(null);
                    }
                }
            }
        }

        /// <summary>
        /// Both messages include the table Id; the index form also gives the column count.
        /// </summary>
        public class UnknownColumnException : Exception
        {
            public UnknownColumnException(TabulatedData data, Int32 columnIndex) : base(String.Format("Column index out of range for data '{0}': Column Count ({1}), Index({2})", data.Id, data.Columns.Count, columnIndex)) { }
            public UnknownColumnException(TabulatedData data, String columnName) : base("Unknown column name '" + columnName + "' in data '" + data.Id + "'") { }
        }
    }
}
