/*
 * Builds the columns of a DevExpress Blazor grid for the stock list by writing render tree frames
 * directly. StokGridKolonlari adds a selection column, then a fixed set of data columns, then
 * columns driven by two static key arrays, with seven numbered group columns between the two
 * arrays. Every data column goes through KolonEkle, and the grid shows columns in the order they
 * are added.
 */
using Client.Components.Interface;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.Extensions.Configuration;
using System.IdentityModel.Tokens.Jwt;

namespace Client.Pages.Stok
{
    public partial class HizliFiyatBilgiDegisikligi : ComponentBase, ITabLayoutPage, IDisposable
    {

        #region Elementler

        /// <summary>
        /// Localizer keys for hidden columns placed before the group columns. Moving a key between
        /// the two arrays moves its column to the other side of the group block.
        /// </summary>
        private static readonly string[] GizliKolonAnahtarlariOnce =
        {
            "alimlarhesabi", "alinanfiyatfarki", "baskiadeti", "baskitarihi", "birim",
            "digergirisler", "eklenmesaati", "eklenmetarihi", "ekleyenid", "ekleyenkullanici",
            "envanter"
        };

        /// <summary>
        /// Localizer keys for hidden columns placed after the seven group columns.
        /// </summary>
        private static readonly string[] GizliKolonAnahtarlariSonra =
        {
            "guncellenmesaati", "guncellemetarihi", "guncelleyenid", "guncelleyenkullanici",
            "intiskperakende", "intisktoptan", "intyayin", "intpiyasifiyperakende", "intpiyasifiytoptan",
            "intsatisfiyperakende", "intsatisfiytoptan", "kdvdepartmani", "marka", "model", "okod",
            "ozelfiyat1fiyati", "ozelfiyat1fiyatisk", "ozelfiyat2fiyati", "ozelfiyat2fiyatisk",
            "ozelfiyat3fiyati", "ozelfiyat3fiyatisk", "ozelfiyat4fiyati", "ozelfiyat4fiyatisk",
            "ozelfiyat5fiyati", "ozelfiyat5fiyatisk", "ozelfiyat6fiyati", "ozelfiyat6fiyatisk",
            "puan", "rafyeri", "s", "sisk", "sarflar", "satisiadeleri", "satislarhesabi", "sira",
            "stokdipfiyat", "stokid", "tarzipulu", "uretimdurumu", "uretimdengiris",
            "verilenfiyatfarki", "webaktif", "yayinci", "yazar", "yazarkasafiyatdegisimi"
        };

        private void StokGridKolonlari(RenderTreeBuilder builder)
        {
            // Added first so the checkbox column sits at the far left of the grid.
            builder.OpenComponent<DxGridSelectionColumn>(0);
            builder.CloseComponent();

            // Only these first eight columns pass true and show on first render. Every column
            // added after them starts hidden.
            KolonEkle(builder, Localizer["stokkodu"], "kod", true);
            KolonEkle(builder, Localizer["stokadi"], "adi", true);
            KolonEkle(builder, Localizer["stokbarkodu"], "a_barkod", true);
            KolonEkle(builder, Localizer["aliskdv"], "a_alkdvor", true);
            KolonEkle(builder, Localizer["satiskdv"], "a_sakdvor", true);
            KolonEkle(builder, Localizer["alisfiyati"], "a_afiyat", true);
            KolonEkle(builder, Localizer["satisfiyati"], "a_sfiyat", true);
            KolonEkle(builder, Localizer["alternatifadi"], "a_aadi", true);
            KolonEkle(builder, Localizer["birimbarkod1"], "a_1birim", false);
            KolonEkle(builder, Localizer["birimbarkod2"], "a_2birim", false);
            KolonEkle(builder, Localizer["aisk"], "a_aisk", false);
            KolonEkle(builder, Localizer["alimiaadeleri"], "a_malim_iade", false);

            foreach (var anahtar in GizliKolonAnahtarlariOnce)
            {
                KolonEkle(builder, Localizer[anahtar], "adi", false);
            }

            // Captions combine the localized word for group, a space, the number and the localized
            // word for name. For group 3 this gives the "grup" text, then " 3", then the "adi"
            // text, joined with no space between the number and the last word.
            for (var grup = 1; grup <= 7; grup++)
            {
                KolonEkle(builder, (string)Localizer["grup"] + " " + grup + (string)Localizer["adi"], "adi", false);
            }

            foreach (var anahtar in GizliKolonAnahtarlariSonra)
            {
                KolonEkle(builder, Localizer[anahtar], "adi", false);
            }
        }

        /// <summary>
        /// Reusing the constant sequence numbers 1 to 6 on every call is valid because all the
        /// frames come from this one code location. Visible is written only when false, so visible
        /// columns keep the grid's default.
        /// </summary>
        private static void KolonEkle(RenderTreeBuilder builder, string caption, string fieldName, bool visible)
        {
            builder.OpenComponent<DxGridDataColumn>(1);
            builder.AddComponentParameter(2, "Caption", caption);
            builder.AddComponentParameter(3, "FieldName", fieldName);
            builder.AddComponentParameter(4, "Width", "auto");
            // Lets "auto" widths shrink to fit the content, but never below 90 pixels.
            builder.AddComponentParameter(5, "MinWidth", 90);
            if (!visible)
            {
                builder.AddComponentParameter(6, "Visible", false);
            }
            builder.CloseComponent();
        }

        #endregion

        #region JS Methods

        private async Task OpenModal(string modalId)
        {
        }

        private async Task CloseModalDetayEkle()
        {
        }

        #endregion
    }
}
