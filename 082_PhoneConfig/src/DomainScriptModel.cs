/*
 * Keeps a company number and an ordered list of key/value pairs. A string indexer reads and writes
 * the pairs, and keys match ordinally without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PhoneConfig
{
    public class DomainScriptModel
    {
        public int Company { get; set; }
        
        public List<QueryKeyValue> QueryStringList { get { return hquery; } set { hquery = value; } }
        /// <summary>
        /// Reading a missing key gives null. Writing updates the first pair whose key matches
        /// regardless of case, or appends a new pair, so "Lang" and "lang" share one entry.
        /// </summary>
        public string this[string key]
        {
            set { SetValue(key, value); }
            get { return GetValue(key); }
        }
        private List<QueryKeyValue> hquery = new List<QueryKeyValue>();
        private bool IsEquals(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }
        /// <summary>
        /// Scans the list in order and returns the first match, or null when none matches.
        /// </summary>
        private QueryKeyValue GetKeyByValue(string key) { return hquery.Where(k => IsEquals(key, k.Key)).FirstOrDefault(); }
        private string GetValue(string key)
        {
            var find = GetKeyByValue(key);
            if (find != null)
                return find.Value;

            return null;
        }
        private void SetValue(string key, string value)
        {
            var find = GetKeyByValue(key);
            if (find != null)
                find.Value = value;
            else
                hquery.Add(new QueryKeyValue() { Key = key, Value = value });
        }
    }
    public class QueryKeyValue
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
