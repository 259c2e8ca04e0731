/*
 * Three ribbon actions share one pattern. Each prompts to build an automatic dispatch note, order
 * or invoice list, calls TeklifleriSec, and opens the resulting document in a new tab.
 */
namespace Client.Pages.SatisDagitim.Teklifler;

using Client.Components.Utilities;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;

public partial class VerilenTeklifYeni
{
    private async Task Ribbon_Irsaliye()
    {
        var item = await MessageBox!.ShowPrompt(Localizer["OtomatikSevkIrsaliyesiListesiOlustur"]);
        // Only an int answer continues. TeklifleriSec runs for any int, including 0 or a negative
        // value, but the document opens only for a positive id.
        if (item is int id)
        {
            await TeklifleriSec();
            if (id > 0)
            {
                var layout = TabPageManager.GetTabLayout();
                if (layout is not null)
                    await layout.OpenPage<SatisIrsaliyesi>(("id", id));
            }
        }
    }

    private async Task Ribbon_SiparisFisi()
    {
        var item = await MessageBox!.ShowPrompt(Localizer["OtomatikSiparisFisiListesiOlustur"]);
        if (item is int id)
        {
            await TeklifleriSec();
            if (id > 0)
            {
                var layout = TabPageManager.GetTabLayout();
                if (layout is not null)
                    await layout.OpenPage<SiparisFisi>(("id", id));
            }
        }
    }

    private async Task Ribbon_Fatura()
    {
        var item = await MessageBox!.ShowPrompt(Localizer["OtomatikFaturaListesiOlustur"]);
        if (item is int id)
        {
            await TeklifleriSec();
            if (id > 0)
            {
                var layout = TabPageManager.GetTabLayout();
                if (layout is not null)
                    await layout.OpenPage<Faturalar>(("id", id));
            }
        }
    }
}
