using System.Text.Json;

namespace BYMModels.Models.BaseBussinesModels;

/// <summary>
/// The same record as QUAVINEXModels' UserFrmModel; the two convert into each other, so a session
/// filled from either library can be handed to the other.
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

    public static implicit operator UserFrmModel(QUAVINEXModels.Models.BaseBussinesModels.UserFrmModel model)
        => model is null ? null : JsonSerializer.Deserialize<UserFrmModel>(JsonSerializer.Serialize(model));

    public static implicit operator QUAVINEXModels.Models.BaseBussinesModels.UserFrmModel(UserFrmModel model)
        => model is null ? null : JsonSerializer.Deserialize<QUAVINEXModels.Models.BaseBussinesModels.UserFrmModel>(JsonSerializer.Serialize(model));
}
