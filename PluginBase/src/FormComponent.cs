/*
 * Describes one field of a provider-defined form: the kind of control, a key, an initial value and
 * a label. The frontend renders these from the collections that the form methods return. The
 * default struct value has ControlType.TextBox (0) and null key, label and value.
 */
namespace PluginBase
{
    public struct FormComponent
    {
        readonly ControlType _type;
        #region Privates
        readonly string _key,_label;
        readonly object _value;
        #endregion

        public FormComponent(ControlType controlType, string key, object value, string label)
        {
            _type = controlType;
            _key = key;
            _value = value;
            _label = label;
        }


        #region Properties

        public string Label
        {
            get
            {
                return _label;
            }
        }
        public ControlType Type
        {
            get { return _type; }
        }

        public string Key
        {
            get { return _key; }
        }

        public object Value
        {
            get { return _value; }
        }
        #endregion



    }
}
