namespace PluginBase
{
    /// <summary>
    /// The kind of control a <see cref="FormComponent"/> is displayed with.
    /// </summary>
    public enum ControlType
    {
        TextBox = 0,
        PasswordBox = 1,
        CheckBox = 2,
        Label = 3,
        MultilineTextBox = 4,
        MultilineLabel = 5,
        CategoryDisplayTree = 6,
        CategorySelectTree = 7,
        LinkLabel = 8,
        DateSelector = 9,
        TimeSelector = 10,
        SelectionBox = 11,
        IntegerBox = 12
    }
}
