/*
 * Event handlers for a purchase request form copy edited header values (code, document number,
 * date, warehouse, branch, need date, currency and rate) into the Talep model, and the grid gets a
 * row context menu. Key presses on the transaction number and document number fields regenerate
 * those numbers, and warehouse or branch selection also triggers BelgeNoGetir. Right-clicking a
 * row first makes it the only selected row, then offers stock card editing and a submenu for
 * spreading one field's value.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace Client.Pages.SatinAlma.Talep
{
    public partial class TalepKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Ödeme Kayıt

        /// <summary>
        /// Any key press, whatever the key, replaces a_kod with a code fetched for the current
        /// a_tur.
        /// </summary>
        void IslemNo_KeyDown(KeyboardEventArgs e)
        {
            Talep.a_kod = ApiManager.GetFaturaKod(Api, Talep.a_tur);
        }

        void Kod_Changed(string value)
        {
            Talep.a_kod = value;
        }

        System.Threading.Tasks.Task BelgeNo_KeyDown(KeyboardEventArgs e)
        {
            return BelgeNoGetir();
        }

        void BelgeNo_Changed(string value)
        {
            Talep.a_bno = value;
        }

        void Tarih_Changed(DateTime? value)
        {
            Talep.a_tarih = value;
        }

        /// <summary>
        /// A warehouse with id 0 leaves everything unchanged, but a null argument passes the check
        /// (null?.id is null, not 0) and ends up as an empty AmbarModel whose id is stored. A
        /// warehouse with cikis equal to 0 shows an error and clears both the id and TalepAmbar.
        /// </summary>
        void Ambar_Selected(AmbarModel ambar)
        {
            if (ambar?.id != 0)
            {
                if (ambar != null && ambar.cikis == 0)
                {
                    Toast?.ShowError(Localizer["seciloendepodancikisyapilamaz"]);
                    Talep.a_ambar_id = default;
                    TalepAmbar = new AmbarModel();
                    return;
                }
                TalepAmbar = ambar ?? new AmbarModel();
                Talep.a_ambar_id = TalepAmbar.id;
            }
        }

        /// <summary>
        /// Requests a new document number as soon as a warehouse selection starts.
        /// </summary>
        void Ambar_Selecting(SelectBoxSelectingEventArgs<AmbarModel> ambar)
        {
            BelgeNoGetir();
        }

        void Ambar_Changed(int? value)
        {
            Talep.a_ambar_id = value;
        }

        /// <summary>
        /// A null model stores an empty SubeModel in TalepSube, while a_sube_id becomes null.
        /// </summary>
        void Sube_Selecting(SelectBoxSelectingEventArgs<SubeModel> sube)
        {
            TalepSube = sube.Model ?? new SubeModel();
            Talep.a_sube_id = sube.Model?.id;
            BelgeNoGetir();
        }

        void Sube_Changed(int? value)
        {
            Talep.a_sube_id = value;
        }

        void IhtiyacTarihi_Changed(DateTime? value)
        {
            Talep.a_ihtiyactarihi = value;
        }

        /// <summary>
        /// The exchange rate defaults to the currency's mbsatis value, and DovizKur_Changed can
        /// override it later.
        /// </summary>
        void Doviz_Selected(DovizResultModel e)
        {
            Doviz = e;
            Talep.a_did = e.id;
            Talep.a_dkur = e.mbsatis;
        }

        void DovizId_Changed(int? value)
        {
            Talep.a_did = value;
        }

        void DovizKur_Changed(double? value)
        {
            Talep.a_dkur = value;
        }
        #endregion



        #region GridContextMenu

        /// <summary>
        /// Clearing the selection before selecting the clicked row leaves exactly one row selected
        /// for the menu actions.
        /// </summary>
        async System.Threading.Tasks.Task Grid_RowContextMenuShown(RowContextMenuItemTemplateContext context)
        {
            await TalepGrid?.DeselectAllAsync();
            TalepGrid?.SelectRow(context.VisibleIndex);
        }

        RenderFragment GridRowContextMenuItemTemplate(RowContextMenuItemTemplateContext context) => __builder =>
        {
            __builder.OpenComponent<QuavinexRowContextMenuItem>(0);
            __builder.AddComponentParameter(1, "Text", (string)Localizer["stokkartduzenle"]);
            __builder.AddComponentParameter(2, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, Grid_ContextMenu_StokKartDuzenleClick));
            __builder.CloseComponent();

            __builder.OpenComponent<QuavinexRowContextMenuItem>(3);
            __builder.AddComponentParameter(4, "Text", (string)Localizer["degeriyay"]);
            __builder.AddComponentParameter(5, "BeginGroup", true);
            __builder.AddAttribute(6, "Items", (RenderFragment)(itemsBuilder =>
            {
                // Each pair holds a localizer key for the label and the field name passed to
                // Grid_ContextMenu_DegeriYay. For example, the "birimfiyat" label targets
                // "brmfiy".
                var alanlar = new (string Metin, string Alan)[]
                {
                    ("miktar", "miktar"),
                    ("birimfiyat", "brmfiy"),
                    ("kdv", "kdv"),
                    ("iskonto", "isk"),
                    ("satiraciklama", "ack"),
                    ("kdvekle", "kdvekle"),
                    ("kdvcikar", "kdvcikar"),
                    ("dovizbirimfiyat", "dbrmfiy"),
                    ("dovizkur", "dkur")
                };

                foreach (var alan in alanlar)
                {
                    itemsBuilder.OpenComponent<DxContextMenuItem>(7);
                    itemsBuilder.AddComponentParameter(8, "Text", (string)Localizer[alan.Metin]);
                    // The lambda captures this iteration's field name and the clicked row's
                    // visible index, so each submenu item spreads its own field from that row.
                    itemsBuilder.AddComponentParameter(9, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => Grid_ContextMenu_DegeriYay(alan.Alan, context.VisibleIndex)));
                    itemsBuilder.CloseComponent();
                }
            }));
            __builder.CloseComponent();
        };

        #endregion
    }
}
