/*
 * Holds one saved login: the provider's data dictionary, a plugin identifier and name, a remember
 * flag and an id. It is serialized under the five names "data", "pluginid", "pluginname",
 * "remember" and "id". The serialization constructor reads these names and passes the values on to
 * the public constructor. The indexer looks keys up in Data.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Controls;

namespace PluginBase
{
    [System.Serializable]
    public class LoginInfo : ISerializable
    {
        #region Constructors/ToString

        public LoginInfo(Dictionary<string, object> data, string pluginId, string pluginName, bool remember, string id)
        {
            Data = data;
            PluginIdentifier = pluginId;
            PluginName = pluginName;
            Remember = remember;
            Id = id;
        }

        /// <summary>
        /// Chaining to the public constructor keeps one assignment path. Each name read here must
        /// match one written in GetObjectData, or GetValue throws a SerializationException.
        /// </summary>
        protected LoginInfo(SerializationInfo info, StreamingContext ctxt):this((Dictionary<string, object>)info.GetValue("data", typeof(Dictionary<string, object>)),(string)info.GetValue("pluginid", typeof(string)),(string)info.GetValue("pluginname", typeof(string)),(bool)info.GetValue("remember", typeof(bool)),(string)info.GetValue("id", typeof(string)))
        {
           } 

        public override string ToString()
        {
            // The text includes only the plugin name and identifier, for example
            // "LoginInfo(PluginName: X, PluginId: Y)". Data, Id and Remember are not shown.
            return string.Format("LoginInfo(PluginName: {0}, PluginId: {1})", PluginName, PluginIdentifier);
        }
        #endregion

        #region Properties

        public string PluginIdentifier { get; private set; }
        public string Id{get;private set;}

        /// <summary>
        /// The internal setter lets code in this assembly rename the plugin after construction.
        /// GetObjectData writes whatever name is current at that time.
        /// </summary>
        public string PluginName { get; internal set; }

        public bool Remember { get; private set; }
        public Dictionary<string,object> Data{get;private set;}
        public object this[string key]
        {
            get
            {
                object ret;
                // A missing key returns null.
                Data.TryGetValue(key, out ret);
                return ret;
            }
        }
        #endregion


        #region Serializable
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("data", Data);
            info.AddValue("id", Id);
            info.AddValue("remember", Remember);
            info.AddValue("pluginname", PluginName);
            info.AddValue("pluginid", PluginIdentifier);
        }


        #endregion
    }
}
