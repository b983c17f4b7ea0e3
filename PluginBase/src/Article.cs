/*
 * Holds one blog article: its title, body, link and a metadata dictionary. The constructor
 * HTML-decodes the title and checks the link with Uri.TryCreate. ISerializable support writes four
 * named entries in GetObjectData, and the protected constructor reads them back. The metadata
 * dictionary is the caller's own instance, stored by reference. Writes through the indexer
 * therefore show up in Metadata and in the dictionary the caller passed in.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Web;

namespace PluginBase
{

    /// <summary>
    /// Returns the interesting data of a blog article, including the key metadata fields
    /// </summary>
    [Serializable]
    public class Article : ISerializable
    {
        private readonly string _title;
        private readonly string _body;
        private readonly string _link;
        private readonly Dictionary<string, object> _values;

        #region constructors

        public Article(string title, string body, string link,Dictionary<string,object> postAttributes)
        {
            _values = postAttributes;
            

            // A null or empty title becomes string.Empty before decoding, so Title is never null
            // for a constructed article. For example, "Tom &amp; Jerry" is stored as "Tom &
            // Jerry". The body is kept as given, without decoding.
            _title = HttpUtility.HtmlDecode(string.IsNullOrEmpty(title) ? string.Empty : title);
            _body = body;

            if (!string.IsNullOrEmpty(link))
            {
                Uri t;
                // RelativeOrAbsolute lets relative strings such as "posts/1" pass as well as
                // absolute URLs. Only a string that parses as neither throws
                // ArgumentOutOfRangeException, and the link is then stored unchanged.
                if (Uri.TryCreate(link, UriKind.RelativeOrAbsolute, out t))
                    _link = link;
                else
                    throw new ArgumentOutOfRangeException("link");
            }
            else
            {
                // A null or empty link is stored as string.Empty, so constructed articles always
                // have a non-null Link.
                _link = string.Empty;
            }
        }
        /// <summary>
        /// Restores what GetObjectData wrote, the link included; data written without a link, as
        /// files saved before it was kept, gives a null Link.
        /// </summary>
        protected Article(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            _title = (string)info.GetValue("title", typeof(string));
            _body = (string)info.GetValue("text", typeof(string));
            _values = (Dictionary<string, object>)info.GetValue("values", typeof(Dictionary<string, object>));
            // Scanning the entries, instead of calling GetValue("link"), avoids the
            // SerializationException that GetValue throws when a name is absent.
            foreach (SerializationEntry entry in info)
                if (entry.Name == "link")
                    _link = (string)entry.Value;
        }

        #endregion

        #region properties

        public string Body
        {
            get { return _body; }
        }


        public string Title
        {
            get { return _title; }

        }

        public string Link
        {
            get { return _link; }
        }

        public Dictionary<string, object> Metadata
        {
            get { return _values; }
        }

        public object this[string key]
        {
            get
            {
                object ret;
                // A key that is not present leaves ret at its default, so the getter returns null
                // instead of throwing.
                _values.TryGetValue(key, out ret);
                return ret;
            }
            set
            {
                // Adds the key or overwrites it in the shared dictionary that Metadata also
                // exposes.
                if (_values.ContainsKey(key))
                    _values[key] = value;
                else
                    _values.Add(key,value);
            }
        }
        #endregion
        /// <summary>
        /// The demand requires callers to hold the serialization-formatter permission before the
        /// article's state is written out.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            info.AddValue("title", _title);
            info.AddValue("text", _body);
            // Keys title, text, values and link must match the deserialization constructor.
            info.AddValue("values", _values);
            info.AddValue("link", _link);

        }
    }

}
