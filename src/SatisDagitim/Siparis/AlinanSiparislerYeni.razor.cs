/*
 * Sets up the line grid of this page: a grid settings object and the full column list, with each
 * column bound by name to a property of AlinanSiparisDetayResultModel rows.
 * InitializeColumnConfigs is the only code in this file that assigns FaturaGridColumns, so it has
 * to have run before that list is read. Columns are numbered in the order they are added, through
 * one shared colIndex counter. Edits flow from the grid back into the page: quantity, price, tax,
 * discount and rate changes call KalemHesapla on the row, unit and some amount fields go through
 * ChangeRowField, and stock picks call KalemEkle or StokSelected. Only the stock, quantity, unit,
 * price, tax, discount, closing and total columns are visible; every other column is hidden.
 */
using QUAVINEXModels.Interfaces;
using QUAVINEXModels.Models.Api;
using Client.Components.Interface;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.Stok;
using Client.Services;
using DevExpress.Blazor;
using DevExpress.Blazor.Menu;
using DevExpress.Blazor.Toast;
using DevExpress.Data;
using Fleck;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net.Http;
using System.Net.Http.Json;
using QUAVINEXModels.Models.General;
using Client.Utilities;
using Client.Components.General.Y_Grid.Services;
using Client.Components.General.Y_Grid;
using Client.Pages.ProjeYonetimi;
using Client.Components.General.Y_Grid.Configuration;
using System.IdentityModel.Tokens.Jwt;
using System.Data.Common;



namespace Client.Pages.SatisDagitim.Siparis
{
    partial class AlinanSiparislerYeni
    {
        #region Variables

        /// <summary>
        /// Expression-bodied, so each read builds a fresh GridConfig, and changes made to one
        /// returned instance are not seen by the next read. Paging and sorting are off and several
        /// rows can be selected at once. The grid gets this page as Page and gets
        /// PageSelectBox_PopupSelectFunctions as SelectBoxPageFunctions. EditNewColumnName names
        /// SKod, the stock code column built in InitializeColumnConfigs.
        /// </summary>
        private GridConfig FaturaGridConfig => new()
        {
            Id = "grid-alinan-siparisler",
            Height = "34vh",
            EnablePaging = false, 
            EnableSorting = false,
            ShowCommandColumn = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            EditNewColumnName = "SKod",
            SelectBoxPageFunctions = PageSelectBox_PopupSelectFunctions,
            Page = this,
            InsertKey = false,
            SelectionMode = global::Client.Components.General.Y_Grid.GridSelectionMode.Multiple
        };

        #endregion

        #region Injects

        /// <summary>
        /// Blazor dependency injection sets these properties after the component is constructed, so
        /// none of them can be used from a constructor or a field initializer.
        /// </summary>
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }

        [Inject]
        private PermissionManager permissionManager { get; set; }

        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }

        [Inject]
        private HttpClient HttpClient { get; set; }

        [Inject]
        private TabLayoutManager TabPageManager { get; set; }

        [Inject]
        private EnumService EnumService { get; set; }

        [Inject]
        private DateTimeService DateTimeService { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }

        [Inject]
        private ParametreService parametreler { get; set; }

        [Inject]
        private NavigationManager Navigation { get; set; }

        [Inject]
        private ShortcutManager ShortcutManager { get; set; }

        [Inject]
        private ApiService Api { get; set; }

        [Inject]
        private LoadingManager LoadingManager { get; set; }

        [Inject]
        private global::Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        #endregion

        #region Kolon Konfigürasyonu
        /// <summary>
        /// Builds every grid column in display order and stores the result in FaturaGridColumns.
        /// colIndex goes up by one after each Add call, so a column inserted anywhere shifts the
        /// index of every column after it, and hidden columns still take an index. Localizer
        /// supplies each caption from a Resource key.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            int colIndex = 0;
            // Row number column: read-only, fixed at 60 px, and formatted as an integer with the D
            // specifier.
            builder.AddReadOnlyColumn(Localizer["sira"], "Sira", colIndex++).MinWidth(60).Width("60px").Format("D");
            // Stock picker shown by code, with StokId as the stored value. A single pick calls
            // KalemEkle with the row's current quantity, or 1 when that quantity is zero or
            // negative: SatirBirimMiktar 0 gives 1, and 3 stays 3. A multi-pick passes the whole
            // list to StokSelected instead. Text typed in the cell is resolved through
            // StokGet(val:), and a stored id through StokGet(id:).
            builder.AddPageSelectBoxColumn<StokModel, StokAra>(Localizer["stokkodu"], "SKod", colIndex++)
                .MinWidth(120)
                .OnKeyDown(async (model, args) => await Grid_Stok_OnKeyUp(args))
                .OnSelected((objRow, objModel) =>
                {
                    // Both pattern checks must succeed; any other row or model type leaves the row
                    // unchanged.
                    if (objRow is AlinanSiparisDetayResultModel row && objModel is StokModel stok)
                    {
                        KalemEkle(row, stok, row.SatirBirimMiktar <= 0 ? 1 : row.SatirBirimMiktar);
                    }
                })
                .CustomTextGetAction((val) => StokGet(val: val))
                .ModernPageSelectBoxCustomGet((val) => StokGet(id: val))
                .ModernPageSelectBoxTextField<StokModel>(val => val.kod)
                .ValueField("StokId")
                .MultiSelect()
                .OnMultipleSelected((row, selectedList) =>
                {
                    // A multi-selection is acted on only when the items arrive as a
                    // List<StokModel>; any other collection type is dropped without effect.
                    if (row is AlinanSiparisDetayResultModel model)
                    {
                        if (selectedList is List<StokModel> selectedStok)
                        {
                            StokSelected(selectedStok, model);
                        }
                    }
                })
                .ModernPageSelectBoxGridColumns(ModernSelectBoxGridColumns.Stok())
                .ModernPageSelectBoxDevExtremeDataSource(modernSelectBoxGridDataSources.Stok());

            // Same picker as the stock code column, but it shows the stock name (adi) instead of
            // the code. Both columns write StokId and feed the same KalemEkle and StokSelected
            // paths, so a change to one usually has to be matched in the other.
            builder.AddPageSelectBoxColumn<StokModel, StokAra>(Localizer["stokadi"], "StokAdi", colIndex++)
                .MinWidth(120)
                .OnKeyDown(async (model, args) => await Grid_Stok_OnKeyUp(args))
                .OnSelected((objRow, objModel) =>
                {
                    if (objRow is AlinanSiparisDetayResultModel row && objModel is StokModel stok)
                    {
                        KalemEkle(row, stok, row.SatirBirimMiktar <= 0 ? 1 : row.SatirBirimMiktar);
                    }
                })
                .CustomTextGetAction((val) => StokGet(val: val))
                .ModernPageSelectBoxCustomGet((val) => StokGet(id: val))
                .ModernPageSelectBoxTextField<StokModel>(val => val.adi)
                .ValueField("StokId")
                .MultiSelect()
                .OnMultipleSelected((row, selectedList) =>
                {
                    if (row is AlinanSiparisDetayResultModel model)
                    {
                        if (selectedList is List<StokModel> selectedStok)
                        {
                            StokSelected(selectedStok, model);
                        }
                    }
                }).ModernPageSelectBoxGridColumns(ModernSelectBoxGridColumns.Stok())
                .ModernPageSelectBoxDevExtremeDataSource(modernSelectBoxGridDataSources.Stok()); ;

            // Quantity in the row's unit, shown with 2 decimals. Each change recomputes the row
            // through KalemHesapla.
            builder.AddDoubleColumn(Localizer["imiktar"], "SatirBirimMiktar", colIndex++)
                .MinWidth(100).NumberFormat(2)
                .OnChange(objRow =>
                {
                    if (objRow is AlinanSiparisDetayResultModel row)
                    {
                        if (row is not null)
                        {
                            KalemHesapla(row);
                        }
                    }
                });
            // Unit choices come from GetBirimler for the row's stock, one entry per a_1birim
            // value. Until a stock with a positive StokId is on the row, the list is empty, so a
            // blank row offers no units.
            builder.AddComboBoxColumn(Localizer["ibirim"], "SatirBirim", colIndex++)
                .MinWidth(80)
                .DataSourceAsync(async (t) =>
                {
                    var objRow = t.Item2;
                    if (objRow is AlinanSiparisDetayResultModel row)
                    {
                        if (row.StokId is not null and > 0)
                        {
                            // Cast<object> makes this branch return the same List<object> type as
                            // the empty fallback below.
                            return GetBirimler(row.StokId).Select(l => l.a_1birim).Cast<object>().ToList();
                        }
                    }
                    return new List<object>();
                }).OnChange(async objRow =>
                {
                    if (objRow is AlinanSiparisDetayResultModel row)
                    {
                        if (row is null)
                            return;

                        // A unit change is passed to ChangeRowField with the field name
                        // "SatirBirim" instead of calling KalemHesapla directly; IskTut,
                        // DovTutHarcik and SbrmFykdv use the same path.
                        await ChangeRowField(row, "SatirBirim");
                    }
                });
            // Unit price with 2 decimals. Key presses go to Grid_BrFiyat_OnKeyUp, and a changed
            // value recomputes the row.
            builder.AddDoubleColumn(Localizer["ibirimfiyat"], "SatirBirimFiyat", colIndex++)
                .MinWidth(120)
                .NumberFormat(2)
                .OnKeyDown(async (model, args) => await Grid_BrFiyat_OnKeyUp(args))
                .OnChange(objRow =>
                {
                    if (objRow is AlinanSiparisDetayResultModel row)
                    {
                        if (row is not null)
                        {
                            KalemHesapla(row);
                        }
                    }
                });
            // Tax rate as an integer, capped at 100 by MaxValue; each change recomputes the row.
            builder.AddIntColumn(Localizer["kdv"], "Kdv", colIndex++).MinWidth(80).OnChange(objRow =>
            {
                if (objRow is AlinanSiparisDetayResultModel row)
                {
                    if (row is not null)
                    {
                        KalemHesapla(row);
                    }
                }
            }).MaxValue(100);
            // Discount as an integer, also capped at 100; each change recomputes the row.
            builder.AddIntColumn(Localizer["isk"], "Isk", colIndex++).MinWidth(80).OnChange(objRow =>
            {
                if (objRow is AlinanSiparisDetayResultModel row)
                {
                    if (row is not null)
                    {
                        KalemHesapla(row);
                    }
                }
            }).MaxValue(100);
            // The closed quantity, remaining quantity and closing status are display-only, so the
            // grid never lets the user edit them.
            builder.AddDoubleColumn(Localizer["kapanan"], "Kapamik", colIndex++).MinWidth(120).DisplayOnly().AlignRight();
            builder.AddDoubleColumn(Localizer["kalan"], "Kalan", colIndex++).MinWidth(120).DisplayOnly().AlignRight();
            builder.AddDoubleColumn(Localizer["kapanmadurumu"], "_statu", colIndex++).MinWidth(120).DisplayOnly().AlignRight();
            // Amount, tax amount and line total are display-only and formatted with KBS, not with
            // the fixed 2 decimals used by the editable amount columns.
            builder.AddDoubleColumn(Localizer["tutar"], "Tutar", colIndex++).MinWidth(120).NumberFormat(KBS).DisplayOnly().AlignRight();
            builder.AddDoubleColumn(Localizer["kdvtutari"], "TutKdv", colIndex++).MinWidth(120).NumberFormat(KBS).DisplayOnly().AlignRight();
            builder.AddDoubleColumn(Localizer["satirtutari"], "TutTop", colIndex++).MinWidth(130).NumberFormat(KBS).DisplayOnly().AlignRight();
            // Every column from here to the end of the method is hidden; each one keeps a row
            // field bound to the grid without showing it.
            builder.AddIntColumn(Localizer["siranumarasi"], "Sirano", colIndex++).DisplayOnly().Hidden().Format("D");
            builder.AddIntColumn(Localizer["stokid"], "StokId", colIndex++).DisplayOnly().Hidden();
            // Isk1 to Isk5 are hidden but not display-only, and a change to any of them recomputes
            // the row through KalemHesapla.
            builder.AddDoubleColumn(Localizer["isk"]+" 1", "Isk1", colIndex++).Hidden().OnChange(obj =>
            {
                if (obj is AlinanSiparisDetayResultModel detay)
                {
                    KalemHesapla(detay);
                }
            });
            builder.AddDoubleColumn(Localizer["isk"]+" 2", "Isk2", colIndex++).Hidden().OnChange(obj =>
            {
                if (obj is AlinanSiparisDetayResultModel detay)
                {
                    KalemHesapla(detay);
                }
            });
            builder.AddDoubleColumn(Localizer["isk"] + " 3", "Isk3", colIndex++).Hidden().OnChange(obj =>
            {
                if (obj is AlinanSiparisDetayResultModel detay)
                {
                    KalemHesapla(detay);
                }
            });
            builder.AddDoubleColumn(Localizer["isk"] + " 4", "Isk4", colIndex++).Hidden().OnChange(obj =>
            {
                if (obj is AlinanSiparisDetayResultModel detay)
                {
                    KalemHesapla(detay);
                }
            });
            builder.AddDoubleColumn(Localizer["isk"] + " 5", "Isk5", colIndex++).Hidden().OnChange(obj =>
            {
                if (obj is AlinanSiparisDetayResultModel detay)
                {
                    KalemHesapla(detay);
                }
            });
            // The discount amount goes to ChangeRowField keyed by "IskTut", not to KalemHesapla.
            builder.AddDoubleColumn(Localizer["iskontotutari"], "IskTut", colIndex++)
                .Hidden()
                .OnChange(async obj =>
                {
                    if (obj is AlinanSiparisDetayResultModel detay)
                    {
                        await ChangeRowField(detay, "IskTut");
                    }
                });
            // DovTur and DovTut are display-only; of the currency columns here, only DovKur below
            // recomputes the row when it changes.
            builder.AddTextColumn(Localizer["dovizid"], "DovTur", colIndex++).DisplayOnly().Hidden();
            builder.AddDoubleColumn(Localizer["doviztutar"], "DovTut", colIndex++).DisplayOnly().Hidden();
            builder.AddDoubleColumn(Localizer["dovizkuru"], "DovKur", colIndex++).Hidden().OnChange(obj =>
            {
                if (obj is AlinanSiparisDetayResultModel detay)
                {
                    KalemHesapla(detay);
                }
            });
            // No change handler is attached, so editing this text recomputes nothing.
            builder.AddTextColumn(Localizer["satiraciklamasi"], "SatirAciklama", colIndex++).Hidden();
            builder.AddTextColumn(Localizer["personelid"], "PersonelId", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["personeladi"], "PersonelAdi", colIndex++).DisplayOnly().Hidden();
            builder.AddDoubleColumn(Localizer["indirim"], "Indirim", colIndex++).DisplayOnly().Hidden();
            builder.AddDoubleColumn(Localizer["anamiktar"], "Mik", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["anabirim"], "AnaBirim", colIndex++).DisplayOnly().Hidden();
            builder.AddDoubleColumn(Localizer["anabirimfiyat"], "BrmFiy", colIndex++).DisplayOnly().Hidden();

            // The unit multiplier is display-only; it can be set on the row but not edited in the
            // grid.
            builder.AddDoubleColumn(Localizer["carpan"], "SatirBirimCarpan", colIndex++).DisplayOnly().Hidden();

            builder.AddTextColumn(Localizer["gtip"], "GonderimTip", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["teslimyeri"], "TeslimYeri", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["gumruktakipno"], "GumrukTakipNo", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["aratoplam"], "Sataratop", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["aratoplam"], "Sataratop", colIndex++).DisplayOnly().Hidden();

            builder.AddTextColumn(Localizer["depoid"], "DepoId", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["masraf"], "Masraf", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["telefon"], "Tel", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["islemtarihi"], "Atar", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["islemdurumu"], "Durum", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["receteid"], "ReceteId", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["recetekodu"], "ReceteKod", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["receteadi"], "ReceteAdi", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["teklif"], "TeklifDurum", colIndex++).DisplayOnly().Hidden();

            builder.AddDoubleColumn(Localizer["giskyuzde"], "GsIsko", colIndex++).DisplayOnly().Hidden();
            builder.AddDoubleColumn(Localizer["gisktutari"], "GsIskt", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["dovizturu"], "DovAdi", colIndex++).DisplayOnly().Hidden();
            // DovTutHarcik goes to ChangeRowField keyed by its own name, like the unit and IskTut
            // columns.
            builder.AddDoubleColumn(Localizer["dovizbirimfiyat"], "DovTutHarcik", colIndex++).Hidden().OnChange(async obj =>
            {
                if (obj is AlinanSiparisDetayResultModel detay)
                {
                    await ChangeRowField(detay, "DovTutHarcik");
                }
            });
            builder.AddTextColumn(Localizer["stoktipi"], "RefTip", colIndex++).DisplayOnly().Hidden();
            builder.AddIntColumn(Localizer["tur"], "Tur", colIndex++).DisplayOnly().Hidden();
            builder.AddIntColumn(Localizer["id"], "Id", colIndex++).DisplayOnly().Hidden();
            builder.AddIntColumn(Localizer["siparistur"], "Itur", colIndex++).DisplayOnly().Hidden();
            builder.AddIntColumn(Localizer["siparisid"], "Ino", colIndex++).DisplayOnly().Hidden();
            // SbrmFykdv also goes to ChangeRowField, keyed by "SbrmFykdv".
            builder.AddDoubleColumn(Localizer["birimfiyatkdvli"], "SbrmFykdv", colIndex++).Hidden().OnChange(async obj =>
            {
                if (obj is AlinanSiparisDetayResultModel detay)
                {
                    await ChangeRowField(detay, "SbrmFykdv");
                }
            });
            // GonderimSekil and GonderimDetay are hidden text columns with no change handler.
            builder.AddTextColumn(Localizer["gonderimsekli"], "GonderimSekil", colIndex++).Hidden();
            builder.AddTextColumn(Localizer["gonderimdetayi"], "GonderimDetay", colIndex++).Hidden();
            builder.AddTextColumn(Localizer["barkod"], "Barkod", colIndex++).DisplayOnly().Hidden();
            // KdvTevora recomputes the row on change, while the KdvTevtut column below has no
            // handler.
            builder.AddDoubleColumn(Localizer["tevkifatorani"], "KdvTevora", colIndex++).Hidden().OnChange(obj =>
            {
                if (obj is AlinanSiparisDetayResultModel detay)
                {
                    KalemHesapla(detay);
                }
            });
            builder.AddTextColumn(Localizer["tevkifattutari"], "KdvTevtut", colIndex++).Hidden();
            builder.AddDoubleColumn(Localizer["birimnetfiyatvh"], "NetBrmFiyat", colIndex++).DisplayOnly().Hidden();

            // Grup1 to Grup6 are display-only text, with captions built from one localized key
            // plus the group number.
            builder.AddTextColumn(Localizer["stokgrup"]+" 1", "Grup1", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["stokgrup"] + " 2", "Grup2", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["stokgrup"] + " 3", "Grup3", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["stokgrup"] + " 4", "Grup4", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["stokgrup"] + " 5", "Grup5", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["stokgrup"] + " 6", "Grup6", colIndex++).DisplayOnly().Hidden();

            builder.AddTextColumn(Localizer["yayinevi"], "YayinEvi", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["yazar"], "Yazar", colIndex++).DisplayOnly().Hidden();

            builder.AddTextColumn(Localizer["stokalternatifadi"], "AAadi", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["stokaciklama"], "AAcik", colIndex++).DisplayOnly().Hidden();


            // DovTutHarcikTop, SipTopMik, SipTopKap and SipTopKal are display-only.
            builder.AddDoubleColumn(Localizer["doviztutarivergiharic"], "DovTutHarcikTop", colIndex++).DisplayOnly().Hidden();
            builder.AddDoubleColumn(Localizer["topsipmik"], "SipTopMik", colIndex++).DisplayOnly().Hidden();
            builder.AddDoubleColumn(Localizer["topsipkap"], "SipTopKap", colIndex++).DisplayOnly().Hidden();
            builder.AddDoubleColumn(Localizer["topsipkal"], "SipTopKal", colIndex++).DisplayOnly().Hidden();

            // Project picker. While a ProjeModel is being selected, its aciklama and kod are
            // copied into the row's proje_aciklama and proje_kod. It reads objModel.Model in
            // OnSelecting, unlike the stock columns, which get the model directly in OnSelected.
            builder.AddPageSelectBoxColumn<ProjeModel, List>(Localizer["proje"], "proje", colIndex++)
                .MinWidth(120)
                .OnSelecting((objRow, objModel) =>
                {
                    if (objRow is AlinanSiparisDetayResultModel detay)
                    {
                        // Both checks must succeed, or the row's project fields keep their old
                        // values.
                        if(objModel.Model is ProjeModel proje)
                        {
                            detay.proje_aciklama = proje.aciklama;
                            detay.proje_kod = proje.kod;
                        }
                    }
                }).Hidden();


            // Shows the project text filled in by the proje picker's OnSelecting handler above.
            builder.AddTextColumn(Localizer["projeaciklamasi"], "proje_aciklama", colIndex++).DisplayOnly().Hidden();

            // Build runs after the last Add, so it includes every column above; assigning the
            // result replaces FaturaGridColumns and does not add to an existing list.
            FaturaGridColumns = builder.Build();
        }

        #endregion
    }
}
