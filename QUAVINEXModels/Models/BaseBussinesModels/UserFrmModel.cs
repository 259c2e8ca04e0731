namespace QUAVINEXModels.Models.BaseBussinesModels;

/// <summary>
/// The signed-in user's form rights and defaults, sent with the token.
/// </summary>
public class UserFrmModel
{
    public string KullaniciAdi { get; set; }
    public string KullaniciKodu { get; set; }
    public int? SubeId { get; set; }
    public int? DepoId { get; set; }
    public DateTime Peryot_Star { get; set; }
    public DateTime Peryot_Btar { get; set; }
    public int Silme { get; set; }
    public int? KasaId { get; set; }
    public int? BankaId { get; set; }
    public int DegDevir { get; set; }
    public int DegKasa { get; set; }
    public int DegTari { get; set; }
}
