/*
 * Tests how VfpObjectMapper.MapVfpObject fills a typed result from an automation-style object.
 * Plain C# classes use IndexerName to act as parameterised VFP properties. The cases cover a table
 * read by 1-based row and column, a one-dimensional array with no length, and a two-dimensional
 * array mapped to nested lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using global::SisPremiseAppHRMS.Core;
using Xunit;

namespace Program.Tests.SisPremiseAppHRMS
{
    public class VfpObjectMapperTests
    {
        public class Row
        {
            [VfpIndexedColumnTableField(1)] public string Name { get; set; }
            [VfpIndexedColumnTableField(2)] public int Age { get; set; }
            [VfpIndexedColumnTableField(3)] public string Beyond { get; set; }
        }

        public class TableResult
        {
            /// <summary>
            /// The column count of 2 limits each row to columns 1 and 2, so column 3 ("x", "y") is
            /// never read and Beyond stays null.
            /// </summary>
            [VfpIndexedColumnTable(2)]
            public List<Row> People { get; set; }
            public string Title { get; set; }
        }

        /// <summary>A table as the automation server hands it: 1-based (row, column), with a Length.</summary>
        public class VfpTable
        {
            public string[][] Rows;
            public string Title { get { return "staff"; } }
            [IndexerName("People")]
            public string this[int row, int column] { get { return Rows[row - 1][column - 1]; } }
            /// <summary>
            /// This is the row count, named after the People indexer with Length appended. Its two
            /// rows give People.Count of 2.
            /// </summary>
            public int PeopleLength { get { return Rows.Length; } }
        }

        [Fact]
        public void IndexedTableMapsRowsByColumnWithinColumnCount()
        {
            VfpTable vfp = new VfpTable { Rows = new[] { new[] { "Ann", "31", "x" }, new[] { "Bob", "42", "y" } } };

            TableResult result = VfpObjectMapper.MapVfpObject<TableResult>(vfp);

            Assert.Equal("staff", result.Title);
            Assert.Equal(2, result.People.Count);
            Assert.Equal("Bob", result.People[1].Name);
            Assert.Equal(42, result.People[1].Age);
            Assert.Null(result.People[0].Beyond);
        }

        public class ListResult
        {
            public List<string> Codes { get; set; }
        }

        /// <summary>A one-dimensional array with no Length member: reading past its end throws.</summary>
        public class VfpArray
        {
            public object[] Items;
            [IndexerName("Codes")]
            public object this[int i] { get { return Items[i - 1]; } }
        }

        [Fact]
        public void ListWithoutLengthReadsUntilGetterFailsAndDropsNulls()
        {
            // The mapper reads Codes(1), Codes(2) and Codes(3). Codes(4) then throws, which ends
            // the list, and the null is dropped, leaving "A" and "C".
            VfpArray vfp = new VfpArray { Items = new object[] { "A", null, "C" } };

            ListResult result = VfpObjectMapper.MapVfpObject<ListResult>(vfp);

            Assert.Equal(new[] { "A", "C" }, result.Codes);
        }

        public class NestedResult
        {
            public List<List<int>> Grid { get; set; }
        }

        public class VfpGridValues
        {
            public int[][] Cells;
            [IndexerName("Grid")]
            public int this[int i, int j] { get { return Cells[i - 1][j - 1]; } }
        }

        /// <summary>Grid(i, j) and GridLength(dimension), as a VFP two-dimensional array gives them.</summary>
        public class VfpGrid : VfpGridValues
        {
            /// <summary>
            /// GridLength(1) gives the row count and GridLength(2) the column count, so this 2x2
            /// grid reports 2 for both.
            /// </summary>
            [IndexerName("GridLength")]
            public int this[int dimension] { get { return dimension == 1 ? Cells.Length : Cells[0].Length; } }
        }

        [Fact]
        public void NestedListsWalkEachDimension()
        {
            VfpGrid vfp = new VfpGrid { Cells = new[] { new[] { 1, 2 }, new[] { 3, 4 } } };

            NestedResult result = VfpObjectMapper.MapVfpObject<NestedResult>(vfp);

            Assert.Equal(2, result.Grid.Count);
            // Grid[1] is the second row, built from Grid(2,1) and Grid(2,2), which are 3 and 4.
            Assert.Equal(new[] { 3, 4 }, result.Grid[1]);
        }
    }
}
