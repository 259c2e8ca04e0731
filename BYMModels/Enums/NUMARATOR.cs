using System.ComponentModel;

namespace BYMModels.Enums;

/// <summary>
/// Status codes of the DURUM field. Every name that reports success carries 1 (BASARILI); SORU asks for approval, HATA reports an error, PostaKutusuVar asks for the receiver mailbox to be picked. BelgeKilit is the type of a document lock record.
/// </summary>
public enum NUMARATOR
{
    [Description("BASARILI")] BASARILI = 1,
    [Description("BASARILI")] Basarili = 1,
    [Description("BASARILI")] BasariliSonuc = 1,
    [Description("BASARILI")] Bunlar_hizlandirilan_kayit = 1,
    [Description("BASARILI")] CariHesap = 1,
    [Description("BASARILI")] ISLEM_BASARILI = 1,
    [Description("BASARILI")] ISLEM_YAPILDI = 1,
    [Description("BASARILI")] KAS = 1,
    [Description("BASARILI")] OKEY = 1,
    [Description("BASARILI")] SUCCESS = 1,
    [Description("BASARILI")] Siparis_No = 1,
    [Description("BASARILI")] Success = 1,
    [Description("BASARILI")] basarili = 1,
    [Description("BASARILI")] islemBasarili = 1,
    [Description("SORU")] SORU = 2,
    [Description("HATA")] HATA = 3,
    [Description("BELGE_KILIT")] BelgeKilit = 5,
}
