/*
 * Builds the column sets for the DevExpress grids on the work-order page as Blazor render
 * fragments, each emitting one DxGridDataColumn per localized caption. Order and production
 * columns go through SabitKolonlarEkle, which binds captions to positional fields f1, f2 and so on
 * at a fixed 160px width. Receipt columns pair captions with named fields instead and size
 * themselves automatically.
 */
using Client.Components.General;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriKayit
    {

        /// <summary>
        /// Caption order decides binding. These 17 captions map to f1 through f17, so siparisno,
        /// the sixth, binds to f6, and inserting a caption shifts every later field.
        /// </summary>
        private RenderFragment SiparisKolonlari => builder =>
        {
            string[] basliklar =
            {
                Localizer["tur"],
                Localizer["siparistarihi"],
                Localizer["belgeno"],
                Localizer["carikod"],
                Localizer["cariunvan"],
                Localizer["siparisno"],
                Localizer["siparistermintarihi"],
                Localizer["dokumanizlemeno"],
                Localizer["miktar"],
                Localizer["musterisiparisno"],
                Localizer["aciklama"] + " 1",
                Localizer["aciklama"] + " 2",
                Localizer["aciklama"] + " 3",
                Localizer["aciklama"] + " 4",
                Localizer["aciklama"] + " 5",
                Localizer["aciklama"] + " 6",
                Localizer["satiraciklamasi"]
            };
            SabitKolonlarEkle(builder, basliklar);
        };

        /// <summary>
        /// These ten captions bind to f1 through f10, with tarih on f1 and vardiya on f10.
        /// </summary>
        private RenderFragment UretimKolonlari => builder =>
        {
            string[] basliklar =
            {
                Localizer["tarih"],
                Localizer["saat"],
                Localizer["uretimmiktari"],
                Localizer["aciklama"],
                Localizer["mamul"],
                Localizer["operasyon"],
                Localizer["operasyonsira"],
                Localizer["istasyon"],
                Localizer["sevkedilenmiktar"],
                Localizer["vardiya"]
            };
            SabitKolonlarEkle(builder, basliklar);
        };

        private RenderFragment FisKolonlari => builder =>
        {
            string[] basliklar =
            {
                Localizer["tarih"],
                Localizer["belgeno"],
                Localizer["aciklama"],
                Localizer["tutar"]
            };
            // Paired by index with basliklar. The loop runs over alanlar, so a shorter basliklar
            // would throw IndexOutOfRangeException.
            string[] alanlar = { "a_tarih", "a_bno", "a_ack", "a_tuttop" };
            for (int i = 0; i < alanlar.Length; i++)
            {
                builder.OpenComponent<DxGridDataColumn>(0);
                builder.AddComponentParameter(1, "Caption", basliklar[i]);
                builder.AddComponentParameter(2, "FieldName", alanlar[i]);
                // Unlike the fixed 160px columns, these widen with content but never narrow below
                // 160.
                builder.AddComponentParameter(3, "MinWidth", 160);
                builder.AddComponentParameter(4, "Width", "auto");
                builder.CloseComponent();
            }
        };

        /// <summary>
        /// Index i becomes field "f" + (i + 1). An empty array adds no columns, and a null one
        /// throws NullReferenceException on Length.
        /// </summary>
        private static void SabitKolonlarEkle(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, string[] basliklar)
        {
            for (int i = 0; i < basliklar.Length; i++)
            {
                builder.OpenComponent<DxGridDataColumn>(0);
                builder.AddComponentParameter(1, "Caption", basliklar[i]);
                builder.AddComponentParameter(2, "FieldName", "f" + (i + 1));
                builder.AddComponentParameter(3, "Width", "160px");
                builder.CloseComponent();
            }
        }
    }
}
