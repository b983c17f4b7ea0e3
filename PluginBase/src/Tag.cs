/*
 * Holds a named tag with provider-specific values. A null or empty name throws, and a null values
 * dictionary becomes an empty one.
 */
using System;
using System.Collections.Generic;

namespace PluginBase
{
    public class Tag
    {
        private readonly string _name;
        private readonly Dictionary<string, object> _values;

        public Tag(string name, Dictionary<string, object> values)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            // Replacing null with an empty dictionary means the indexer always has a dictionary to
            // query.
            _values = values ?? new Dictionary<string, object>();
            _name = name;
        }

        public string Name
        {
            get { return _name; }
        }

        public object this[string key]
        {
            get
            {
                // A missing key returns null instead of throwing a KeyNotFoundException.
                if (!_values.ContainsKey(key))
                    return null;
                return _values[key];
            }
        }
    }
}
