namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Identifies one linked document by an int id and an int type.
/// </summary>
public class SiparisBagliBelgeList
{
    public int belge_id { get; set; }
    public int belge_tur { get; set; }
}
