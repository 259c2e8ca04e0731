/*
 * Builds the right-click menu for the document's line grid, where each entry hands off to a
 * handler method defined elsewhere in the class. Before any entry is added, the selection is
 * reduced to the clicked row. Entries that work on one row capture that row's visible index when
 * the menu opens. Entries that work on the selection use whatever is selected when they run. Two
 * submenus group their choices and pass a string key or a numeric code to one shared handler.
 */
using QUAVINEXModels.FilterParams;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Enums;
using QUAVINEXModels.Models.Genel;
using QUAVINEXModels.Response;
using Client.Components;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.XtraReports.Wizard;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using System.Net.Http.Json;
using static Client.Utilities.GridHelper;


namespace Client.Pages.SatinAlma.İrsaliye
{
    public partial class AlisIrsaliyesiYeni : ComponentBase,ITabLayoutPage, IDisposable
    {
        protected virtual async Task OnGridContextMenu(RowContextMenuArgs e)
        {
            // Clearing the selection and then selecting the clicked row means selection-based
            // entries, such as delete or assign personnel, act on that row alone unless the user
            // selects more rows before choosing.
            await IrsaliyeGrid?.DeselectAllAsync();
            IrsaliyeGrid?.SelectRow(e.VisibleIndex, true);

            // The grid reloads only after StokKartIcerik has completed, so it shows the card's
            // state after editing.
            AddCustomItem(e, Localizer["stokkartduzenle"], async () =>
            {
                await StokKartIcerik(); IrsaliyeGrid?.Reload();
            }, "fas fa-edit", beginGroup: true);


            // This parent item has no action of its own and only holds the entries added to it
            // below.
            IContextMenuItem degeriYayMenu = AddCustomItem(e, Localizer["degeriyay"],"fas fa-list-check");
             // Each child passes a column key and the clicked row's visible index to
             // Grid_ContextMenu_DegeriYay. The keys are "miktar", "brmfiy", "kdv", "isk", "ack",
             // "kdvekle", "kdvcikar", "dbrmfiy" and "dkur".
             AddCustomItem(degeriYayMenu, Localizer["miktar"],async () =>
            {
                await Grid_ContextMenu_DegeriYay("miktar", e.VisibleIndex);
            });

             AddCustomItem(degeriYayMenu, Localizer["brimfiyat"],async () =>
            {
                 await Grid_ContextMenu_DegeriYay("brmfiy", e.VisibleIndex);
             });
            AddCustomItem(degeriYayMenu, Localizer["kdv"],async () =>
            {
                await Grid_ContextMenu_DegeriYay("kdv", e.VisibleIndex);
            });
            AddCustomItem(degeriYayMenu, Localizer["iskonto"],async () =>
            {
                await Grid_ContextMenu_DegeriYay("isk", e.VisibleIndex);
            });
            AddCustomItem(degeriYayMenu, Localizer["satiraciklamasi"],async () =>
            {
                await Grid_ContextMenu_DegeriYay("ack", e.VisibleIndex);
            });
            AddCustomItem(degeriYayMenu, Localizer["kdvekle"],async () =>
            {
                await Grid_ContextMenu_DegeriYay("kdvekle", e.VisibleIndex);
            });
            AddCustomItem(degeriYayMenu, Localizer["kdvcikar"],async () =>
            {
                await Grid_ContextMenu_DegeriYay("kdvcikar", e.VisibleIndex);
            });
            AddCustomItem(degeriYayMenu, Localizer["dovizbrimfiyat"],async () =>
            {
                await Grid_ContextMenu_DegeriYay("dbrmfiy", e.VisibleIndex);
            });
            AddCustomItem(degeriYayMenu, Localizer["dovizkuru"],async () =>
            {
                await Grid_ContextMenu_DegeriYay("dkur", e.VisibleIndex);
            });




            // Selecting and releasing all rows are separate entries, and both use the same icon.
            AddCustomItem(e, Localizer["tumsatirlarisec"], async () =>
            {
                await Grid_ContextMenu_TumSatirlariSec();
            }, "fas fa-check-double");




            AddCustomItem(e, Localizer["tumsatirlaribirak"], async () =>
            {
                await Grid_ContextMenu_TumSatirlariBirak();
            }, "fas fa-check-double");



            // Unlike most entries, this callback and the next run their handler synchronously
            // without awaiting.
            AddCustomItem(e, Localizer["secilenlerisil"], () =>
            {
                Grid_ContextMenu_SecilenleriSil();
            }, "fas fa-trash-can");



            AddCustomItem(e, Localizer["secilisatirlarapersonelata"], () =>
            {
                Grid_ContextMenu_PersonelAtaClick();
            }, "fas fa-user");

            // The insert position comes from the visible index captured when the menu opened, not
            // from the current selection.
            AddCustomItem(e, Localizer["arayasatirekle"], async () =>
            {
                await Grid_ContextMenu_ArayaSatirEkle(e.VisibleIndex);
            },"fas fa-plus");


            // Every child calls Grid_ContextMenu_FiyatGuncelle with a fixed code from 1 to 10.
            // Codes 1 to 3 are last cost, card purchase price and card sale price.
            IContextMenuItem tfgmenu = AddCustomItem(e, Localizer["toplufiyatguncelle"],"fas fa-tags");
            AddCustomItem(tfgmenu, Localizer["sonmaliyet"], () => { Grid_ContextMenu_FiyatGuncelle(1); });
            AddCustomItem(tfgmenu, Localizer["kartalisfiyati"], () => { Grid_ContextMenu_FiyatGuncelle(2); });
            AddCustomItem(tfgmenu, Localizer["kartsatisfiyati"], () => { Grid_ContextMenu_FiyatGuncelle(3); });

            // Custom prices 1 to 6 map to codes 4 to 9, so a code is the custom price number plus
            // 3. For example, custom price 4 sends code 7.
            AddCustomItem(tfgmenu, $"{Localizer["ozelfiyat"]} 1", () => { Grid_ContextMenu_FiyatGuncelle(4); });
            AddCustomItem(tfgmenu, $"{Localizer["ozelfiyat"]} 2", () => { Grid_ContextMenu_FiyatGuncelle(5); });
            AddCustomItem(tfgmenu, $"{Localizer["ozelfiyat"]} 3", () => { Grid_ContextMenu_FiyatGuncelle(6); });
            AddCustomItem(tfgmenu, $"{Localizer["ozelfiyat"]} 4", () => { Grid_ContextMenu_FiyatGuncelle(7); });
            AddCustomItem(tfgmenu, $"{Localizer["ozelfiyat"]} 5", () => { Grid_ContextMenu_FiyatGuncelle(8); });
            AddCustomItem(tfgmenu, $"{Localizer["ozelfiyat"]} 6", () => { Grid_ContextMenu_FiyatGuncelle(9); });

            // The sale-type price takes the last code, 10.
            AddCustomItem(tfgmenu, Localizer["satistipfiyati"], () => { Grid_ContextMenu_FiyatGuncelle(10); });
        }
    }
}
