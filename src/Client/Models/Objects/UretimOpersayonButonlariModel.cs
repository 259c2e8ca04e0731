/*
 * Pairs display text with an OPERASYON_BUTTONS value; ValueInt reads and writes it as an int, and
 * the int constructor casts directly to the enum.
 */
using QUAVINEXModels.Enums;

namespace Client.Models.Objects;
public class UretimOpersayonButonlariModel
{
    public UretimOpersayonButonlariModel() { }
    public UretimOpersayonButonlariModel(string text, int value) : this(text, (OPERASYON_BUTTONS)value) { }
    public UretimOpersayonButonlariModel(string text, OPERASYON_BUTTONS value)
    {
        Text = text;
        Value = value;
    }

    public string Text { get; set; }
    public OPERASYON_BUTTONS Value { get; set; }

    public int ValueInt { get => (int)Value; set => Value = (OPERASYON_BUTTONS)value; }
}
