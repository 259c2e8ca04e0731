/*
 * Builds a one-row report for a single production process form on first render and opens it in a
 * RaporAc tab. The form's text, number, decimal, boolean and date fields become properties of a
 * type created at runtime, next to fixed report columns. One instance of that type is filled from
 * the form's stored values and from the linked production order. `fieldMappings` links each
 * generated property name to its field definition id. It must be complete before values are
 * copied, because the copy step walks it.
 */
using BYMModels.Models.Api;
using BYMModels.Models.Rapor;
using BYMModels.Utilities;
using Client.Comps;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Models.Results;
using Client.Pages.Rapor;
using Client.Pages.Stok;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Client.Pages.TestPages;

public partial class RaporTestDynamicModel : ComponentBase, ITabLayoutPage, IDisposable
{
    [Inject] IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }

    [Inject] Client.Components.Utilities.PermissionManager permissionManager { get; set; }

    [Inject] Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

    [Inject] Client.Services.MessageBoxManager messageBoxManager { get; set; }

    [Inject] Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }

    [Inject] System.Net.Http.HttpClient HttpClient { get; set; }

    [Inject] Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }

    [Inject] EnumService EnumService { get; set; }

    [Inject] DateTimeService DateTimeService { get; set; }

    [Inject] Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }

    [Inject] Client.Services.AuthStateMonitorService AuthMonitor { get; set; }

    [Inject] Client.Services.ParametreService parametreler { get; set; }

    [Inject] Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; }

    [Inject] Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }

    [Inject] Client.Services.ApiService Api { get; set; }

    [Inject] Client.Services.LoadingManager LoadingManager { get; set; }

    [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

    /// <summary>
    /// Runtime-generated report row type. It is set on first render and is passed to RaporAc as
    /// "Type", so the report can bind to its properties.
    /// </summary>
    Type dynamicType { get; set; }

    RaporSelectComponent raporSelectComponent { get; set; }

    public string Title { get; set; } = "Test";

    public string Id { get; set; } = "testpage";

    public ITabLayoutPage Parent { get; set; }

    public Guid GUID { get; set; }

    public bool SinglePage => true;

    public Client.Components.Models.TabPageFooterType FooterType { get; set; }

    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

    public Dictionary<string, object> PageParameters { get; set; }

    RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get => _footerFragment;
        set => _footerFragment = value;
    }

    public bool FromPopup { get; set; }

    /// <summary>
    /// Starts as an empty model. It is replaced only when the form fetch returns OK and its DURUM
    /// equals the NUMARATOR.KAS message.
    /// </summary>
    UretimProsesFormModel form { get; set; } = new UretimProsesFormModel();

    public void Dispose()
    {
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Form id 3 is fixed. `Send` is called without await, so its `Status` and `Response`
            // are read at once.
            var prosesFormGet = Api.Send<UretimProsesFormModel>(EndPoints.UretimProsesFormGet, ("id", 3.ToString()));
            if(prosesFormGet.Status == System.Net.HttpStatusCode.OK)
            {
                if(prosesFormGet.Response?.DURUM == EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.KAS))
                {
                   if(prosesFormGet.Response is not null)
                    {
                        form = prosesFormGet.Response.ICERIK ?? new UretimProsesFormModel();
                    }
                }
            }
            // Keeps only field kinds 1–5. A null `tur` becomes 0 and is dropped, so every field
            // reaching the loop maps to one of the five typed branches.
            List<UretimProsesFormAlanModel> ffAlanlari = form.alan_list
                .Where(l => new List<int> { 1 /* METIN */, 2 /* SAYI */, 3 /* ONDALIK_SAYI */, 4 /* BOOLEAN */, 5 /* TARIH */ }.Contains(l.tanim.tur.GetValueOrDefault()))
                .ToList();

            Dictionary<string, int> fieldMappings = new();
            // The fixed report columns are placed here first so generated names avoid them. All
            // eleven are removed again before the type is built.
            var properties = new Dictionary<string, Type>
            {
                { "siparis_no", typeof(string) },
                { "firma", typeof(string) },
                { "satis_temsilcisi", typeof(string) },
                { "grafiker", typeof(string) },
                { "malzeme", typeof(string) },
                { "malzeme_kod", typeof(string) },
                { "malzeme_adet", typeof(double) },
                { "bolum", typeof(string) },
                { "proses_baslangic_tarih", typeof(DateTime) },
                { "proses_bitis_tarih", typeof(DateTime) },
                { "operator_", typeof(string) }
            };

            foreach (var item in ffAlanlari)
            {
                // The counter restarts for each field, so suffixes count per name rather than
                // across the whole form.
                int counter = 0;
                string tanim = item.tanim.aciklama;
                if (tanim == null)
                    continue;
                // Turns a label into a property name. For example "Ürün Ağırlığı" becomes
                // "ürün_ağırlığı", and the replacements below make it "urun_agirligi".
                tanim = tanim.ToLower().Replace(" ", "_");
                tanim = tanim.Replace('ç', 'c')
                             .Replace('ğ', 'g')
                             .Replace('ı', 'i')
                             .Replace('ş', 's')
                             .Replace('ü', 'u')
                             .Replace('ö', 'o')
                             .Replace('Ç', 'c')
                             .Replace('Ğ', 'g')
                             .Replace('İ', 'i')
                             .Replace('Ş', 's')
                             .Replace('Ü', 'u')
                             .Replace('Ö', 'o');

                // Suffixes are appended, not swapped. If "firma" exists, the name becomes
                // "firma_1". If that exists too, it becomes "firma_1_2". The resulting name is
                // unique among fixed and generated names.
                while (properties.ContainsKey(tanim))
                {
                    counter++;
                    tanim = tanim + "_" + counter;
                }

                if (item.tanim.tur == (int)DevEnums.ALAN_TURU.METIN)
                    properties.Add(tanim, typeof(string));

                if (item.tanim.tur == (int)DevEnums.ALAN_TURU.SAYI)
                    properties.Add(tanim, typeof(int?));

                if (item.tanim.tur == (int)DevEnums.ALAN_TURU.ONDALIK_SAYI)
                    properties.Add(tanim, typeof(double?));

                if (item.tanim.tur == (int)DevEnums.ALAN_TURU.BOOLEAN)
                    properties.Add(tanim, typeof(bool?));

                if (item.tanim.tur == (int)DevEnums.ALAN_TURU.TARIH)
                    properties.Add(tanim, typeof(DateTime?));

                // Records name to definition id for the value-copy loop. Keys are unique because
                // the name was just made unique in `properties`.
                fieldMappings.Add(tanim, item.tanim.id);
            }

            // Removing the fixed columns leaves only the form-derived properties for the builder.
            // The fixed names stay reserved, since generated names were already chosen around
            // them.
            properties.Remove("siparis_no");
            properties.Remove("firma");
            properties.Remove("satis_temsilcisi");
            properties.Remove("grafiker");
            properties.Remove("malzeme");
            properties.Remove("malzeme_kod");
            properties.Remove("malzeme_adet");
            properties.Remove("bolum");
            properties.Remove("proses_baslangic_tarih");
            properties.Remove("proses_bitis_tarih");
            properties.Remove("operator_");

            // Builds the row type from the remaining properties, with KaliteKontrolRaporu passed
            // as its base type.
            dynamicType = DynamicTypeBuilder.CreateDynamicType("KaliteKontrol", properties, typeof(KaliteKontrolRaporu));
            // Registers the generated assembly with DevExpress as trusted for deserialization of
            // report data that uses the runtime type.
            DevExpress.Utils.DeserializationSettings.RegisterTrustedAssembly(dynamicType.Assembly);

            // Report 7 is loaded into the selector, and the result is handed to RaporAc as
            // "SelectResult".
            var res = await raporSelectComponent?.Init(7);

            var result = res;

            var selectResult = result;
            var type = dynamicType;
            // The element type is known only at runtime, so both the list and the row are created
            // by reflection.
            var listType = typeof(List<>).MakeGenericType(type);
            var reportArray = Activator.CreateInstance(listType);
            var report = Activator.CreateInstance(type);


            foreach (var item1 in fieldMappings)
            {
                // Looks up the form field whose `alan_id` equals the mapped definition id. Fields
                // with null or empty values leave the property at its default.
                var siparisAlanDeger = ffAlanlari.FirstOrDefault(l => l.alan_id == item1.Value);
                if (siparisAlanDeger != null)
                {
                    if (siparisAlanDeger.deger is not null && !string.IsNullOrEmpty(siparisAlanDeger.deger))
                    {
                        if (siparisAlanDeger.tanim.tur == (int)DevEnums.ALAN_TURU.METIN)
                            dynamicType.GetProperty(item1.Key)?.SetValue(report, siparisAlanDeger.deger.ToString());
                        if (siparisAlanDeger.tanim.tur == (int)DevEnums.ALAN_TURU.SAYI)
                            dynamicType.GetProperty(item1.Key)?.SetValue(report, Convert.ToInt32(siparisAlanDeger.deger));
                        if (siparisAlanDeger.tanim.tur == (int)DevEnums.ALAN_TURU.ONDALIK_SAYI)
                            dynamicType.GetProperty(item1.Key)?.SetValue(report, double.Parse(siparisAlanDeger.deger));
                        if (siparisAlanDeger.tanim.tur == (int)DevEnums.ALAN_TURU.BOOLEAN)
                            dynamicType.GetProperty(item1.Key)?.SetValue(report, siparisAlanDeger.deger == "1" ? true : false);
                        if (siparisAlanDeger.tanim.tur == (int)DevEnums.ALAN_TURU.TARIH)
                            dynamicType.GetProperty(item1.Key)?.SetValue(report, DateTime.Parse(siparisAlanDeger.deger));
                    }
                }
            }

            // The production order is fetched with the form's `uretim_id` to fill the fixed
            // columns. Any non-OK or non-KAS response leaves those columns at their defaults.
            var uretimEmri = Api.Send<UretimEmriModel>(EndPoints.UretimEmriGet, ("id", form.uretim_id));
            if (uretimEmri.Status == System.Net.HttpStatusCode.OK)
            {
                if (uretimEmri.Response?.DURUM == EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.KAS))
                {
                    if (uretimEmri.Response is not null)
                    {
                        // Each setter uses `GetProperty(...)?`, so a column the generated type
                        // does not expose is skipped silently.
                        dynamicType.GetProperty("siparis_no")?.SetValue(report, uretimEmri.Response.ICERIK?.siparis_no);
                        dynamicType.GetProperty("firma")?.SetValue(report, uretimEmri.Response.ICERIK?.cari_id);
                        dynamicType.GetProperty("malzeme")?.SetValue(report, uretimEmri.Response.ICERIK?.uretimemri_mamul.FirstOrDefault()?.stok_adi);
                        dynamicType.GetProperty("malzeme_kod")?.SetValue(report, uretimEmri.Response.ICERIK?.uretimemri_mamul.FirstOrDefault()?.stok_kod);
                        // Quantity is the sum of `miktar` over all product lines. Name and code
                        // come from the first line only.
                        dynamicType.GetProperty("malzeme_adet")?.SetValue(report, uretimEmri.Response.ICERIK?.uretimemri_mamul.Sum(l => l.miktar));
                        // Start is the earliest `baslangic_tarih` across operations. The next line
                        // takes the latest `bitis_tarih`.
                        dynamicType.GetProperty("proses_baslangic_tarih")?.SetValue(report, uretimEmri.Response.ICERIK?.uretimemri_operasyon.OrderBy(l => l.baslangic_tarih).FirstOrDefault()?.baslangic_tarih);
                        dynamicType.GetProperty("proses_bitis_tarih")?.SetValue(report, uretimEmri.Response.ICERIK?.uretimemri_operasyon.OrderByDescending(l => l.bitis_tarih).FirstOrDefault()?.bitis_tarih);
                        // Joins the operator names of the first operation with ", ". When there is
                        // no operation, the empty sequence yields an empty string.
                        dynamicType.GetProperty("operator_")?.SetValue(report, String.Join(", ", uretimEmri.Response.ICERIK?.uretimemri_operasyon.FirstOrDefault()?.operatorler.Select(l=> l.operator_adi) ?? Enumerable.Empty<string>()));
                    }
                }
            }

            // `Add` is called by reflection because the `List<T>` type is only known at runtime.
            listType.GetMethod("Add").Invoke(reportArray, new object[] { report });

            // `IList` gives RaporAc a non-generic view of the one-row list.
            var rows = reportArray as IList;


            // Without a tab layout, nothing is opened and the built report is discarded.
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.OpenPage<RaporAc>(
                    ("DataSource", rows),
                    ("SelectResult", selectResult),
                    ("Type", dynamicType)
                    );

            // Clears the local references once the page has been opened.
            ffAlanlari = null;
            fieldMappings = null;
        }
        // Runs on every render. Everything above runs on the first render only.
        await base.OnAfterRenderAsync(firstRender);
    }
}
