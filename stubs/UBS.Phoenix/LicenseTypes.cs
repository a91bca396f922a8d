// STAND-IN for the licence service contract: the types and members the plug-in's License class uses.
using System;
using System.Collections.Generic;

namespace UBS.Phoenix.Services
{
    public interface ILicenseService
    {
        List<string> GetProductCodeList(UBS.Phoenix.License.ProductSku.Family family);
        UBS.Phoenix.License.LicenseServiceMessage GetLicenseItem(string productCode, string key);
    }
}

namespace UBS.Phoenix.License
{
    public static class ProductSku
    {
        public enum Family
        {
            SAGE300ERP,
        }
    }

    [Serializable]
    public class LicenseItem
    {
        public string ProductCode { get; set; }
        public string SNO { get; set; }
        public string ExtraProperties { get; set; }
        public string GeneralProperties { get; set; }
        public bool Demo { get; set; }

        public bool IsDemoLicense()
        {
            return Demo;
        }
    }

    [Serializable]
    public class LicenseServiceMessage
    {
        public bool BoolValue { get; set; }
        public LicenseItem License { get; set; }
    }
}

namespace UBS.Phoenix.Infrastructure.Common.Utils
{
    /// <summary>Named subsets of "name=value;..." properties; a lookup searches them in order.</summary>
    public class PropertySetVer1
    {
        readonly List<Dictionary<string, string>> _subsets = new List<Dictionary<string, string>>();

        public void AddSubSet(string name, string properties)
        {
            Dictionary<string, string> subset = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in (properties ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    subset[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
            }
            _subsets.Add(subset);
        }

        public string this[string propertyName]
        {
            get
            {
                foreach (Dictionary<string, string> subset in _subsets)
                {
                    string value;
                    if (subset.TryGetValue(propertyName, out value))
                        return value;
                }
                return null;
            }
        }
    }
}
