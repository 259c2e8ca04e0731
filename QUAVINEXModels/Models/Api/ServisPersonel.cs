namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Describes one staff line of a service record: who, what was done, and when.
/// </summary>
public class ServisPersonel
{
    public int a_aid { get; set; }
    /// <summary>
    /// a_aid and a_sira are non-nullable ints, while a_id can be null.
    /// </summary>
    public int? a_id { get; set; }
    public int a_sira { get; set; }
    public string a_adi { get; set; }
    public string a_yapilan { get; set; }
    /// <summary>
    /// a_yaptar and a_yapsat are strings, so time handling is left to the reader.
    /// </summary>
    public string a_yaptar { get; set; }
    public string a_yapsat { get; set; }
}
