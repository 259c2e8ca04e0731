namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    public partial class Cari_HareketBilgileri
    {
    }
}
