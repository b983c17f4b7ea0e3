/*
 * Stores one named option with a display title and a value. A string value is HTML-decoded once at
 * construction, and values of any other type are kept unchanged.
 */
using System.Web;

namespace PluginBase
{
    public class BlogOption
    {
        private readonly string _title;
        #region properties

        public string Name { get; private set; }

        public object Value
        {
            get { return _value; }
        }


        public string Title
        {
            get { return _title; }
        }

        #endregion

        private readonly object _value;

        public BlogOption(string name, string title, object value)
        {
            Name = name;
            _value = value;
            // The is-check also fails for null, so a null value is stored as null and is not
            // decoded.
            if (_value is string)
                _value = HttpUtility.HtmlDecode((string) _value);
            _title = title;
        }
    }
}
