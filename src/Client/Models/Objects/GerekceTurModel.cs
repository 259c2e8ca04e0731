/*
 * Pairs display text with a URETIM_GEREKCE_SECIM value; ValueShort reads and writes that same
 * value as a short.
 */
using QUAVINEXModels.Enums;

namespace Client.Models.Objects;
public class GerekceTurModel
{
    public GerekceTurModel() { }
    public GerekceTurModel(string text, short value) : this(text, (URETIM_GEREKCE_SECIM)value) { }
    public GerekceTurModel(string text, URETIM_GEREKCE_SECIM value)
    {
        Text = text;
        Value = value;
    }

    public string Text { get; set; }
    public URETIM_GEREKCE_SECIM Value { get; set; }
    public short ValueShort { get => (short)Value; set => Value = (URETIM_GEREKCE_SECIM)value; }
}
