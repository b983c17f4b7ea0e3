/*
 * Holds an immutable id, key and value string triple that can be serialized. GetObjectData writes
 * the entries "id", "key" and "value", and the serialization constructor reads them back with
 * GetString. Renaming one side alone breaks round-tripping.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace PluginBase
{
    [Serializable]
    public class CustomField : ISerializable
    {
        readonly string _id, _key, _value;


        public CustomField(string fieldId, string fieldKey, string fieldValue)
        {
            _id = fieldId;
            _key = fieldKey;
            _value = fieldValue;
        }


        public CustomField(SerializationInfo info, StreamingContext context)
        {
            // GetString throws a SerializationException if an entry name is missing from the data.
            _id = info.GetString("id");
            _key = info.GetString("key");
            _value = info.GetString("value");
        }

        public string Id
        {
            get { return _id; }
        }

        public string Key
        {
            get { return _key; }
        }

        public string Value
        {
            get { return _value; }
        }


        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("id", _id);
            info.AddValue("key", _key);
            info.AddValue("value", _value);
        }
    }
}
