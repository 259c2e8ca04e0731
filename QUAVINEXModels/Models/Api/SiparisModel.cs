namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Bundles an order header, two line lists and a numarator_id with an approval flag into one save
/// payload.
/// </summary>
public class SiparisModel
{
    public int numarator_id { get; set; }
    /// <summary>
    /// The property name contains a non-ASCII letter, so any key matched to it by name must spell
    /// it the same way; when unset it is false.
    /// </summary>
    public bool onaylı { get; set; }
    public SiparisMasterModel siparisBaslik { get; set; }
    /// <summary>
    /// Both line lists start empty, so they can be added to without a null check.
    /// </summary>
    public List<FaturaDetayModel> siparisDetay { get; set; } = new();
    public List<SiparisDetaySatirModel> siparisSatir { get; set; } = new();
}
