/*
 * Builds the column set of a DevExpress Blazor grid in code rather than in markup, as part of the
 * SiparisRevizyonDetay page. OzelSutunlar emits one DxGridDataColumn per call to KolonEkle, in the
 * order the columns appear. KolonEkle passes only the parameters a caller sets, so any setting
 * left out keeps the grid column's own default. Both methods write into the RenderTreeBuilder they
 * are given and keep no state of their own, so the same column list is produced on every render.
 */
using QUAVINEXModels.Response;
using QUAVINEXModels.Response.SatisDagitim.Siparis;
using DevExpress.Blazor;
using DevExpress.XtraReports.Parameters;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

#nullable enable

namespace Client.Pages.SatisDagitim.Siparis;
public partial class SiparisRevizyonDetay : IDisposable
{


    /// <summary>
    /// Its signature, void taking a RenderTreeBuilder, matches Blazor's RenderFragment delegate, so
    /// the method group can be handed to the grid as column content. Each call below adds one
    /// column in sequence, so moving a line reorders the grid. The second argument is the FieldName
    /// the grid reads from each row, so renaming a property on the row model needs the matching
    /// string here changed as well.
    /// </summary>
    void OzelSutunlar(RenderTreeBuilder builder)
    {
        #region Revizyonlu Detay sorgusu
        // The first twelve columns, through the closing-status column, are left with Visible at
        // its default and show on first render. Every column after them passes Visible: false.
        KolonEkle(builder, Localizer["stokkodu"], "SKod", Width: "auto", MinWidth: 100);
        KolonEkle(builder, Localizer["stokadi"], "StokAdi", Width: "auto", MinWidth: 160);
        KolonEkle(builder, Localizer["imiktar"], "SatirBirimMiktar", Width: "auto", MinWidth: 90);
        // Of the twelve shown columns, six keep the data-row editor: stock code, stock name, line
        // quantity, line unit price, VAT and discount. The other six, starting here, pass
        // DataRowEditorVisible: false, which hides their editor.
        KolonEkle(builder, Localizer["ibirim"], "AnaBirim", Width: "auto", MinWidth: 90, DataRowEditorVisible: false);
        // The "N2" format shows a number with two decimals and group separators from the current
        // culture: in en-US, 1234.5 reads as 1,234.50. Right alignment is passed only where a
        // caller gives it, so the amount columns line up on the right.
        KolonEkle(builder, Localizer["ibirimfiyat"], "SatirBirimFiyat", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, DisplayFormat: "N2");
        KolonEkle(builder, Localizer["kdv"], "Kdv", Width: "auto", MinWidth: 90);
        KolonEkle(builder, Localizer["iskonto"], "Isk", Width: "auto", MinWidth: 90);
        KolonEkle(builder, Localizer["tutari"], "Tutar", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, DisplayFormat: "N2", DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["kdvtutari"], "KdvTut", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, DisplayFormat: "N2", DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["kapanan"], "Kapamik", Width: "auto", MinWidth: 90, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["kalan"], "Kalan", Width: "auto", MinWidth: 100, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["kapanmadurumu"], "_statu", Width: "auto", MinWidth: 90, DataRowEditorVisible: false);
        // From here on, every column starts hidden. The hidden columns that omit
        // DataRowEditorVisible, such as the discount steps, line note, currency rate and project
        // code, still keep their data-row editor. Hiding a column and hiding its editor are
        // separate settings.
        KolonEkle(builder, Localizer["siranono"], "Sirano", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["stokid"], "StokId", Width: "auto", MinWidth: 100, Visible: false, DataRowEditorVisible: false);
        // The five discount-step captions reuse one localized word with a number appended: the
        // "iskonto" text, then a space and 1, gives the caption for Isk1. The same pattern runs
        // through Isk5.
        KolonEkle(builder, $"{Localizer["iskonto"]} 1", "Isk1", Width: "auto", MinWidth: 90, Visible: false);
        KolonEkle(builder, $"{Localizer["iskonto"]} 2", "Isk2", Width: "auto", MinWidth: 90, Visible: false);
        KolonEkle(builder, $"{Localizer["iskonto"]} 3", "Isk3", Width: "auto", MinWidth: 90, Visible: false);
        KolonEkle(builder, $"{Localizer["iskonto"]} 4", "Isk4", Width: "auto", MinWidth: 90, Visible: false);
        KolonEkle(builder, $"{Localizer["iskonto"]} 5", "Isk5", Width: "auto", MinWidth: 90, Visible: false);
        KolonEkle(builder, Localizer["iskontotutari"], "IskTut", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, Visible: false, DisplayFormat: "N2", DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["siparistur"], "Itur", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["siparisid"], "Ino", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["iskontotutari"], "TutIsk", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, Visible: false, DisplayFormat: "N2", DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["satirtutari"], "TutTop", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, Visible: false, DisplayFormat: "N2", DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["stokidyeni"], "SidNew", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["satiraciklamasi"], "SatirAciklama", Width: "auto", MinWidth: 90, Visible: false);
        KolonEkle(builder, Localizer["masraf"], "Masraf", Width: "auto", MinWidth: 90, Visible: false, DisplayFormat: "N2", DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["anamiktar"], "Mik", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["anabirim"], "SatirBirim", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["anabirimfiyat"], "BrmFiy", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, Visible: false, DisplayFormat: "N2", DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["carpan"], "SatirBirimCarpan", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["satirindirimi"], "Indirim", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, Visible: false, DisplayFormat: "N2", DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["gisk"], "GsIsko", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["gisktutar"], "GsIskt", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, Visible: false, DisplayFormat: "N2", DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["stoktipi"], "RefTip", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["tur"], "Tur", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["id"], "Id", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["telefon"], "Tel", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["islemtarihi"], "Atar", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["dovizid"], "DovTur", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["doviztutar"], "DovTut", Width: "auto", MinWidth: 90, Visible: false, DisplayFormat: "N2", DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["dovizkuru"], "DovKur", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, Visible: false, DisplayFormat: "N2");
        KolonEkle(builder, Localizer["dovizturu"], "DovAdi", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, Visible: false);
        KolonEkle(builder, Localizer["islemdurumu"], "Durum", Width: "auto", MinWidth: 90, Visible: false);
        KolonEkle(builder, Localizer["personeladi"], "PersonelId", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["receteid"], "ReceteId", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["recetekodu"], "ReceteKod", Width: "auto", MinWidth: 90, Visible: false);
        KolonEkle(builder, Localizer["receteadi"], "ReceteAdi", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["teklif"], "TeklifDurum", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["dovizbirimfiyat"], "DovTutHarcik", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, Visible: false, DisplayFormat: "N2");
        KolonEkle(builder, Localizer["yayinevi"], "YayinEvi", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["yazar"], "Yazar", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["topsipmik"], "SipTopMik", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["topsipkap"], "SipTopKap", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["topsipkal"], "SipTopKal", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["depoadi"], "DepoId", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["gtip"], "GonderimTip", Width: "auto", MinWidth: 90, Visible: false);
        KolonEkle(builder, Localizer["gonderimsekli"], "GonderimSekil", Width: "auto", MinWidth: 90, Visible: false);
        KolonEkle(builder, Localizer["gonderimdetayi"], "GonderimDetay", Width: "auto", MinWidth: 90, Visible: false);
        KolonEkle(builder, Localizer["teslimyeri"], "TeslimYeri", Width: "auto", MinWidth: 90, Visible: false);
        KolonEkle(builder, Localizer["gumruktakipno"], "GumrukTakipNo", Width: "auto", MinWidth: 90, Visible: false);
        KolonEkle(builder, Localizer["barkod"], "Barkod", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["birimnetfiyatvh"], "NetBrmFiyat", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, Visible: false, DisplayFormat: "N2", DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["aratoplam"], "Sataratop", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        // The six stock-group columns follow the same caption pattern, the localized "stokgrup"
        // text plus a number. Each maps to its own field, from Grup1 up to Grup6.
        KolonEkle(builder, $"{Localizer["stokgrup"]} 1", "Grup1", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, $"{Localizer["stokgrup"]} 2", "Grup2", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, $"{Localizer["stokgrup"]} 3", "Grup3", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, $"{Localizer["stokgrup"]} 4", "Grup4", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, $"{Localizer["stokgrup"]} 5", "Grup5", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, $"{Localizer["stokgrup"]} 6", "Grup6", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["tevkifatorani"], "KdvTevora", Width: "auto", MinWidth: 90, Visible: false);
        KolonEkle(builder, Localizer["tevkifattutari"], "KdvTevtut", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, Visible: false, DisplayFormat: "N2", DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["birimfiyatkdvli"], "SbrmFykdv", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, Visible: false, DisplayFormat: "N2");
        KolonEkle(builder, Localizer["stokalternatifadi"], "AAadi", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["stokaciklama"], "AAcik", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        KolonEkle(builder, Localizer["doviztutarivh"], "DovTutHarcikTop", Width: "auto", TextAlignment: GridTextAlignment.Right, MinWidth: 90, Visible: false, DisplayFormat: "N2");
        // The last two columns bind to fields named in snake case, proje_kod and proje_aciklama.
        // Field names are matched exactly as written here, whatever the naming of the other
        // fields.
        KolonEkle(builder, Localizer["proje"], "proje_kod", Width: "auto", MinWidth: 90, Visible: false);
        KolonEkle(builder, Localizer["projeaciklamasi"], "proje_aciklama", Width: "auto", MinWidth: 90, Visible: false, DataRowEditorVisible: false);
        #endregion

    }

    /// <summary>
    /// Required arguments cover caption, field name, width and minimum width. Each optional
    /// argument carries a neutral value (null, or true for the two visibility flags) that means
    /// "leave the grid's default". MinWidth is passed as an int, and every call in this file gives
    /// 90, 100 or 160.
    /// </summary>
    static void KolonEkle(RenderTreeBuilder builder, string caption, string fieldName, string Width, int MinWidth,
        GridTextAlignment? TextAlignment = null, bool Visible = true, string? DisplayFormat = null, bool DataRowEditorVisible = true)
    {
        // The component frame uses sequence 0 and its parameters use 1 to 8. Every column repeats
        // these same numbers, which works because each call opens its own component frame. The
        // numbers stay fixed even when a parameter is skipped, so Blazor's diff can match a
        // parameter to the same one on the previous render.
        builder.OpenComponent<DxGridDataColumn>(0);
        builder.AddComponentParameter(1, "Caption", caption);
        builder.AddComponentParameter(2, "FieldName", fieldName);
        builder.AddComponentParameter(3, "Width", Width);
        // TextAlignment is nullable so that leaving it out adds no attribute at all, instead of
        // forcing some alignment value onto the column.
        if (TextAlignment.HasValue)
            builder.AddComponentParameter(4, "TextAlignment", TextAlignment.Value);
        builder.AddComponentParameter(5, "MinWidth", MinWidth);
        // Visible is written only when false. An omitted Visible parameter leaves the column at
        // the component's default, so passing true here has the same effect as leaving it out.
        if (!Visible)
            builder.AddComponentParameter(6, "Visible", false);
        // A null DisplayFormat adds nothing, so non-numeric columns such as codes and names keep
        // their raw text.
        if (DisplayFormat != null)
            builder.AddComponentParameter(7, "DisplayFormat", DisplayFormat);
        // Like Visible, this flag is sent only when false. A caller passing true and one omitting
        // it produce the same render tree.
        if (!DataRowEditorVisible)
            builder.AddComponentParameter(8, "DataRowEditorVisible", false);
        // Closing the component after all parameters is required. Parameters must be added while
        // the component frame is open, and a missing close would nest the next column inside this
        // one.
        builder.CloseComponent();
    }

}
