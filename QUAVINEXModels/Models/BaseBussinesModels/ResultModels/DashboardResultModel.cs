namespace QUAVINEXModels.Models.BaseBussinesModels.ResultModels;

/// <summary>
/// The signed-in user's session: name, company, role, menu and permissions.
/// </summary>
public class DashboardResultModel
{
    public string kullanici_adi { get; set; }
    public string e_posta { get; set; }
    public string firma_adi { get; set; }
    public short? superuser { get; set; }
    public int? rol_id { get; set; }
    public List<MenuYetki> menu_yetki { get; set; }
    public List<KullaniciYetki> user_yetki { get; set; }
}

/// <summary>
/// A named permission of the user.
/// </summary>
public class KullaniciYetki
{
    public string adi { get; set; }
}
