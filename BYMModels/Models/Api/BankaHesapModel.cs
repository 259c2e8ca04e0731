namespace BYMModels.Models.Api;

/// <summary>
/// The bank account record of QUAVINEXModels with the contact, opening balance and total fields the
/// card's general tab edits; the card and all its tabs hold this one type.
/// </summary>
public class BankaHesapModel : QUAVINEXModels.Models.Api.BankaHesapModel
{
    public string adres { get; set; }
    public string alacak_bakiye { get; set; }
    public string borc_bakiye { get; set; }
    public string devir_alacak { get; set; }
    public int? devir_alacak_doviz { get; set; }
    public string devir_alacak_kur { get; set; }
    public string devir_alacak_tarihi { get; set; }
    public string devir_borc { get; set; }
    public int? devir_borc_doviz { get; set; }
    public string devir_borc_kur { get; set; }
    public string devir_borc_tarihi { get; set; }
    public string fax { get; set; }
    public string gsm { get; set; }
    public string ilgili { get; set; }
    public int? islem_doviz { get; set; }
    public string tel { get; set; }
}
