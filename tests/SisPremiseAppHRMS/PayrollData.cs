using System;
using System.IO;
using System.Linq;
using global::SisPremiseAppHRMS.Core;
using UBS.SIS.Premise;
using Xunit;
using HRMS = global::SisPremiseAppHRMS.SisPremiseAppHRMS;

namespace Program.Tests.SisPremiseAppHRMS
{
    /// <summary>
    /// A data folder of the automation stand-in (also the current folder, for calls without
    /// tcDataLoc) and the plug-in, started as the host does: Init is refused by the licence
    /// stand-in, after which the calls reach the automation object.
    /// </summary>
    public class PayrollData
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "payroll-" + Guid.NewGuid().ToString("N"));
        public readonly HRMS App = new HRMS();

        public PayrollData()
        {
            Directory.CreateDirectory(Folder);
            Environment.CurrentDirectory = Folder;
            Assert.Equal(-1, Assert.Throws<MethodErrorException>(() => App.Init(new PremiseAppInitConfig())).Code);
        }

        public void Csv(string vfpName, params string[] lines)
        {
            File.WriteAllLines(Path.Combine(Folder, vfpName + ".csv"), lines);
        }

        public string[] Log(string vfpName)
        {
            return File.ReadAllLines(Path.Combine(Folder, vfpName + ".log"));
        }

        /// <summary>A row of cells prefix1..prefixN.</summary>
        public static string Row(int columns, string prefix)
        {
            return string.Join(",", Enumerable.Range(1, columns).Select(i => prefix + i));
        }

        /// <summary>The value of the property that reads the given 1-based column.</summary>
        public static object Col(object row, int column)
        {
            return row.GetType().GetProperties().Single(p => p.GetCustomAttributes(typeof(VfpIndexedColumnTableFieldAttribute), true)
                .Cast<VfpIndexedColumnTableFieldAttribute>().Any(a => a.ColumnIndex == column)).GetValue(row);
        }
    }
}
