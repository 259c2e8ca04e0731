using Microsoft.AspNetCore.Components;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public partial class Cari_HareketBilgileri : ComponentBase
    {
    }
}
