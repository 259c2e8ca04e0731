/*
 * Holds a value and its display text, both set by the constructor.
 */
namespace Client.Pages.Uretim;

public class ComboBoxDataItem
{
    public ComboBoxDataItem(object value, string text)
    {
        Value = value;
        Text = text;
    }

    public object Value { get; set; }
    public string Text { get; set; }
}
