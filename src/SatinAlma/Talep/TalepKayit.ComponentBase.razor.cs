using Microsoft.AspNetCore.Components;

namespace Client.Pages.SatinAlma.Talep
{
    public partial class TalepKayit : ComponentBase
    {
    }
}
