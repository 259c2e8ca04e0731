namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Describes one service operation as written, with a code, a status, one note field and string
/// dates.
/// </summary>
public class ServisIslemModel
{
    public int a_cid { get; set; }
    /// <summary>
    /// a_sira is non-nullable here but nullable in ServisIslemGetModel, so a null order value read
    /// there must be replaced before copying it here.
    /// </summary>
    public int a_sira { get; set; }
    public string a_kod { get; set; }
    public string a_girtar { get; set; }
    public string a_ciktar { get; set; }
    public string a_durum { get; set; }
    public string a_not3 { get; set; }
}
