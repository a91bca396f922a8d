/*
 * Holds string settings under upper-cased keys, on both write and read, so lookups ignore case. A
 * missing key reads as null through the indexer, or as the caller's default through GetValue.
 */
using System;
using System.Collections.Generic;

namespace AccessDataConverter.Core
{
    public class Configurations
    {
        public IEnumerable<String> ArgKeys { get { return _args.Keys; } }

        public String this[String argKey] { get { return GetValue(argKey, null); } }

        public void SetValue(String argKey, String argValue)
        {
            _args[argKey.ToUpper()] = argValue;
        }

        public String GetValue(String argKey, String defaultValue)
        {
            String stored;
            return _args.TryGetValue(argKey.ToUpper(), out stored) ? stored : defaultValue;
        }

        /// <summary>
        /// Entries from precedent overwrite entries here with the same key. Its keys are already
        /// upper-cased, so they are copied as stored.
        /// </summary>
        public void MergeFrom(Configurations precedent)
        {
            foreach (var pair in precedent._args)
            {
                _args[pair.Key] = pair.Value;
            }
        }

        private Dictionary<String, String> _args = new Dictionary<String, String>();
    }
}
