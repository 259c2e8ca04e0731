/*
 * Builds the column layout for an editable order-line grid, where each row is an
 * AlinanSiparisDetayResultModel and each column is bound to one of its properties by nameof.
 * Columns are added in sequence to a GridColumnsBuilder, and the result is stored in
 * FaturaGridColumns. Editable columns send their edits back into the page in one of two ways:
 * rate, quantity and price changes call KalemHesapla on the row, while unit and some amount
 * changes call ChangeRowField with the property name. The two stock pickers hand chosen items to
 * KalemEkle for a single pick or to StokSelected for several. FaturaGridConfig supplies the
 * grid-level settings, and the injected services the page relies on are declared at the end.
 */
using System.Text.Json;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Teams;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using QUAVINEXModels.Interfaces;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Microsoft.AspNetCore.Components;
using Client.Pages.Stok;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using DevExpress.Data.NetCompatibility.Extensions;
using DevExpress.Utils;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using DevExpress.Diagram.Core.Native.Layout.SugiyamaInternal;
using Starterkit._keenthemes.libs;
using System.IO.Compression;
using DevExpress.Entity.Model.Metadata;
using Fleck;
using DevExpress.CodeParser;

namespace Client.Pages.SatinAlma.Siparis
{
    public partial class VerilenSiparislerYeni : IDisposable
    {
        /// <summary>
        /// Adds every column to a local builder and assigns FaturaGridColumns once, only after the
        /// last column is added, so the field never holds a half-built list from this method.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var columns = new GridColumnsBuilder();
            // Each column takes order++ as its position, so positions run 0, 1, 2 and so on in the
            // order of the calls: sira is 0, stokkodu 1, stokadi 2, imiktar 3. Inserting or
            // removing a column shifts the position of every column after it.
            var order = 0;

            // Format "D" is the .NET integer specifier, so the row number shows as whole digits
            // with no decimals.
            columns
                .AddReadOnlyColumn(Localizer["sira"], nameof(AlinanSiparisDetayResultModel.Sira), order++)
                .MinWidth(60).Width("60px").Format("D");

            // Stock-code picker. A single pick goes to KalemEkle, and a multi-pick goes to
            // StokSelected. The box shows the kod of the chosen StokModel and writes its key into
            // StokId. Typed text reaches StokGet as val, while a key lookup reaches StokGet with
            // val null and the text passed as key.
            columns
                .AddPageSelectBoxColumn<StokModel, StokAra>(Localizer["stokkodu"], nameof(AlinanSiparisDetayResultModel.SKod), order++)
                .MinWidth(120)
                .OnKeyDown(async (model, args) => await Grid_Stok_OnKeyUp(args))
                .OnSelected((objRow, objModel) =>
                {
                    // Both type checks must pass; if the row or the chosen item has another type,
                    // the selection is dropped without any message.
                    if (objRow is AlinanSiparisDetayResultModel cariFIs && objModel is StokModel fat)
                    {
                        // A zero or negative quantity becomes 1 before the item is added. For
                        // example, a quantity of 0 passes 1, -3 passes 1, and 2.5 passes 2.5
                        // unchanged.
                        KalemEkle(cariFIs, fat, cariFIs.SatirBirimMiktar <= 0 ? 1 : cariFIs.SatirBirimMiktar);
                    }
                })
                .CustomTextGetAction(val => StokGet(val))
                .ModernPageSelectBoxCustomGet(val => StokGet(val: null, key: val))
                .ModernPageSelectBoxTextField<StokModel>(val => val.kod)
                .ValueField(nameof(AlinanSiparisDetayResultModel.StokId))
                .MultiSelect()
                .OnMultipleSelected((row, selectedList) =>
                {
                    // The list is handed over only when it is exactly a List<StokModel>. Any other
                    // collection type, such as an array, is ignored.
                    if (row is AlinanSiparisDetayResultModel row1 && selectedList is List<StokModel> models)
                        StokSelected(models, row1);
                })
                .ModernPageSelectBoxGridColumns(ModernSelectBoxGridColumns.Stok())
                .ModernPageSelectBoxDevExtremeDataSource(modernSelectBoxGridDataSources.Stok());

            // Same picker as the stock-code column, except that it is bound to StokAdi and shows
            // the item's adi. Both pickers write the same StokId value field and call the same
            // KalemEkle and StokSelected handlers, so choosing through either column updates the
            // row the same way.
            columns
                .AddPageSelectBoxColumn<StokModel, StokAra>(Localizer["stokadi"], nameof(AlinanSiparisDetayResultModel.StokAdi), order++)
                .MinWidth(120)
                .OnKeyDown(async (model, args) => await Grid_Stok_OnKeyUp(args))
                .OnSelected((objRow, objModel) =>
                {
                    if (objRow is AlinanSiparisDetayResultModel cariFIs && objModel is StokModel fat)
                    {
                        KalemEkle(cariFIs, fat, cariFIs.SatirBirimMiktar <= 0 ? 1 : cariFIs.SatirBirimMiktar);
                    }
                })
                .CustomTextGetAction(val => StokGet(val))
                .ModernPageSelectBoxCustomGet(val => StokGet(val: null, key: val))
                .ModernPageSelectBoxTextField<StokModel>(val => val.adi)
                .ValueField(nameof(AlinanSiparisDetayResultModel.StokId))
                .MultiSelect()
                .OnMultipleSelected((row, selectedList) =>
                {
                    if (row is AlinanSiparisDetayResultModel row1 && selectedList is List<StokModel> models)
                        StokSelected(models, row1);
                })
                .ModernPageSelectBoxGridColumns(ModernSelectBoxGridColumns.Stok())
                .ModernPageSelectBoxDevExtremeDataSource(modernSelectBoxGridDataSources.Stok());

            // Quantity column shown with two decimals. Every committed change calls KalemHesapla
            // for that row.
            columns
                .AddDoubleColumn(Localizer["imiktar"], nameof(AlinanSiparisDetayResultModel.SatirBirimMiktar), order++)
                .MinWidth(100).NumberFormat(2)
                .OnChange(objRow =>
                {
                    if (objRow is AlinanSiparisDetayResultModel cariFIs && cariFIs is not null)
                        KalemHesapla(cariFIs);
                });

            // Unit combo box whose choices are built per row from the row's stock, so two rows
            // with different stock show different unit lists.
            columns
                .AddComboBoxColumn(Localizer["ibirim"], nameof(AlinanSiparisDetayResultModel.SatirBirim), order++)
                .MinWidth(80)
                .DataSourceAsync(async t =>
                {
                    // The callback receives a tuple, and only its second element, the row being
                    // edited, is used.
                    var (_, obj) = t;
                    if (obj is AlinanSiparisDetayResultModel dt)
                    {
                        // A StokId of 0 or less means no stock has been chosen yet, so no units
                        // are looked up.
                        if (dt.StokId > 0)
                        {
                            // The unit names come from a_1birim of each entry GetBirimler returns
                            // for this stock. They are cast to object because the combo source is
                            // a List<object>.
                            return GetBirimler(dt.StokId).Select(l => l.a_1birim).Cast<object>().ToList();
                        }
                    }

                    // An empty list is also returned when the row is not an
                    // AlinanSiparisDetayResultModel, which leaves the combo with no choices.
                    return new List<object>();
                })
                .OnChange(async objRow =>
                {
                    // A unit change goes through ChangeRowField with the SatirBirim name rather
                    // than through KalemHesapla.
                    if (objRow is AlinanSiparisDetayResultModel de)
                        await ChangeRowField(de, nameof(AlinanSiparisDetayResultModel.SatirBirim));
                });

            // Unit price column. Key presses are forwarded to Grid_BrFiyat_OnKeyUp, and committed
            // changes call KalemHesapla, the same as quantity.
            columns
                .AddDoubleColumn(Localizer["ibirimfiyat"], nameof(AlinanSiparisDetayResultModel.SatirBirimFiyat), order++)
                .MinWidth(120).NumberFormat(2)
                .OnKeyDown(async (model, args) => await Grid_BrFiyat_OnKeyUp(args))
                .OnChange(objRow =>
                {
                    if (objRow is AlinanSiparisDetayResultModel dt && dt is not null)
                        KalemHesapla(dt);
                });

            // KDV rate column, capped by MaxValue(100). A change calls KalemHesapla for the row.
            columns
                .AddIntColumn(Localizer["kdv"], nameof(AlinanSiparisDetayResultModel.Kdv), order++)
                .MinWidth(80)
                .OnChange(objRow =>
                {
                    if (objRow is AlinanSiparisDetayResultModel de)
                    {
                        if (de is not null)
                        {
                            KalemHesapla(de);
                        }
                    }
                })
                .MaxValue(100);

            // Discount rate column with the same cap of 100, and the same KalemHesapla call on
            // change as the KDV column.
            columns
                .AddIntColumn(Localizer["isk"], nameof(AlinanSiparisDetayResultModel.Isk), order++)
                .MinWidth(80)
                .OnChange(objRow =>
                {
                    if (objRow is AlinanSiparisDetayResultModel dt)
                        if (dt is not null)
                        {
                            KalemHesapla(dt);
                        }
                })
                .MaxValue(100);

            // Kapamik, Kalan and _statu are display-only, right-aligned columns, so their values
            // cannot be edited through the grid.
            columns.AddDoubleColumn(Localizer["kapanan"], nameof(AlinanSiparisDetayResultModel.Kapamik), order++).DisplayOnly().AlignRight().MinWidth(120);

            columns.AddDoubleColumn(Localizer["kalan"], nameof(AlinanSiparisDetayResultModel.Kalan), order++).DisplayOnly().AlignRight().MinWidth(120);

            columns.AddDoubleColumn(Localizer["kapanmadurumu"], nameof(AlinanSiparisDetayResultModel._statu), order++).DisplayOnly().AlignRight().MinWidth(120);

            // Tutar, TutKdv and TutTop take their decimal count from KBS. KBS is read when this
            // method runs, so a later change to it does not reach columns that are already built.
            columns.AddDoubleColumn(Localizer["tutar"], nameof(AlinanSiparisDetayResultModel.Tutar), order++).NumberFormat(KBS).DisplayOnly().AlignRight().MinWidth(120);

            columns.AddDoubleColumn(Localizer["kdvtutari"], nameof(AlinanSiparisDetayResultModel.TutKdv), order++).NumberFormat(KBS).DisplayOnly().AlignRight().MinWidth(120);

            columns.AddDoubleColumn(Localizer["satirtutari"], nameof(AlinanSiparisDetayResultModel.TutTop), order++).NumberFormat(KBS).DisplayOnly().AlignRight().MinWidth(130);

            // Sirano and StokId start hidden and display-only. StokId is also the value field the
            // stock pickers write into.
            columns.AddIntColumn(Localizer["siranumarasi"], nameof(AlinanSiparisDetayResultModel.Sirano), order++).Hidden().DisplayOnly().Format("D");
            columns.AddIntColumn(Localizer["stokid"], nameof(AlinanSiparisDetayResultModel.StokId), order++).Hidden().DisplayOnly();

            // Five hidden discount-rate columns, Isk1 to Isk5. Each caption is the localized "isk"
            // text plus " 1" to " 5", so all five share one translation. Any edit to one of them
            // calls KalemHesapla.
            columns.AddDoubleColumn(Localizer["isk"] + " 1", nameof(AlinanSiparisDetayResultModel.Isk1), order++).Hidden().OnChange(o =>
            {
                if (o is AlinanSiparisDetayResultModel val)
                {
                    KalemHesapla(val);
                }
            });

            columns.AddDoubleColumn(Localizer["isk"] + " 2", nameof(AlinanSiparisDetayResultModel.Isk2), order++).Hidden().OnChange(o =>
            {
                if (o is AlinanSiparisDetayResultModel val)
                {
                    KalemHesapla(val);
                }
            });

            columns.AddDoubleColumn(Localizer["isk"] + " 3", nameof(AlinanSiparisDetayResultModel.Isk3), order++).Hidden().OnChange(o =>
            {
                if (o is AlinanSiparisDetayResultModel val)
                {
                    KalemHesapla(val);
                }
            });

            columns.AddDoubleColumn(Localizer["isk"] + " 4", nameof(AlinanSiparisDetayResultModel.Isk4), order++).Hidden().OnChange(o =>
            {
                if (o is AlinanSiparisDetayResultModel val)
                {
                    KalemHesapla(val);
                }
            });

            columns.AddDoubleColumn(Localizer["isk"] + " 5", nameof(AlinanSiparisDetayResultModel.Isk5), order++).Hidden().OnChange(o =>
            {
                if (o is AlinanSiparisDetayResultModel val)
                {
                    KalemHesapla(val);
                }
            });
            // Unlike the discount rates, an edit to the discount amount IskTut goes to
            // ChangeRowField with the IskTut name rather than to KalemHesapla.
            columns.AddDoubleColumn(Localizer["iskontotutari"], nameof(AlinanSiparisDetayResultModel.IskTut), order++).Hidden().OnChange(async o =>
            {
                if (o is AlinanSiparisDetayResultModel val)
                {
                    await ChangeRowField(val, nameof(AlinanSiparisDetayResultModel.IskTut));
                }
            });

            // DovTur and DovTut are hidden, display-only currency columns.
            columns.AddTextColumn(Localizer["dovizid"], nameof(AlinanSiparisDetayResultModel.DovTur), order++).Hidden().DisplayOnly();

            columns.AddDoubleColumn(Localizer["doviztutar"], nameof(AlinanSiparisDetayResultModel.DovTut), order++).Hidden().DisplayOnly();
            // The exchange rate DovKur is editable, and any change to it calls KalemHesapla like
            // the other rate fields.
            columns.AddDoubleColumn(Localizer["dovizkuru"], nameof(AlinanSiparisDetayResultModel.DovKur), order++).Hidden().OnChange(o =>
            {
                if (o is AlinanSiparisDetayResultModel val)
                {
                    KalemHesapla(val);
                }
            });

            // SatirAciklama has no DisplayOnly call, so it stays editable once shown. It has no
            // change handler, so an edit here triggers no recalculation.
            columns.AddTextColumn(Localizer["satiraciklamasi"], nameof(AlinanSiparisDetayResultModel.SatirAciklama), order++).Hidden();
            // From here to Grup6, most columns are hidden and display-only. They carry row data
            // the user can reveal but not edit, and each has its own position from order++.
            columns.AddTextColumn(Localizer["personelid"], nameof(AlinanSiparisDetayResultModel.PersonelId), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["personeladi"], nameof(AlinanSiparisDetayResultModel.PersonelAdi), order++).Hidden().DisplayOnly();
            columns.AddDoubleColumn(Localizer["indirim"], nameof(AlinanSiparisDetayResultModel.Indirim), order++).Hidden().DisplayOnly();
            columns.AddDoubleColumn(Localizer["anamiktar"], nameof(AlinanSiparisDetayResultModel.Mik), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["anabirim"], nameof(AlinanSiparisDetayResultModel.AnaBirim), order++).Hidden().DisplayOnly();
            columns.AddDoubleColumn(Localizer["anabirimfiyat"], nameof(AlinanSiparisDetayResultModel.BrmFiy), order++).Hidden().DisplayOnly();
            columns.AddDoubleColumn(Localizer["carpan"], nameof(AlinanSiparisDetayResultModel.SatirBirimCarpan), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["gtip"], nameof(AlinanSiparisDetayResultModel.GonderimTip), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["teslimyeri"], nameof(AlinanSiparisDetayResultModel.TeslimYeri), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["gumruktakipno"], nameof(AlinanSiparisDetayResultModel.GumrukTakipNo), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["aratoplam"], nameof(AlinanSiparisDetayResultModel.Sataratop), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["aratoplam"], nameof(AlinanSiparisDetayResultModel.Sataratop), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["depoid"], nameof(AlinanSiparisDetayResultModel.DepoId), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["masraf"], nameof(AlinanSiparisDetayResultModel.Masraf), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["telefon"], nameof(AlinanSiparisDetayResultModel.Tel), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["islemtarihi"], nameof(AlinanSiparisDetayResultModel.Atar), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["islemdurumu"], nameof(AlinanSiparisDetayResultModel.Durum), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["receteid"], nameof(AlinanSiparisDetayResultModel.ReceteId), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["recetekodu"], nameof(AlinanSiparisDetayResultModel.ReceteKod), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["receteadi"], nameof(AlinanSiparisDetayResultModel.ReceteAdi), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["teklif"], nameof(AlinanSiparisDetayResultModel.TeklifDurum), order++).Hidden().DisplayOnly();
            columns.AddDoubleColumn(Localizer["giskyuzde"], nameof(AlinanSiparisDetayResultModel.GsIsko), order++).Hidden().DisplayOnly();
            columns.AddDoubleColumn(Localizer["gisktutari"], nameof(AlinanSiparisDetayResultModel.GsIskt), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["dovizturu"], nameof(AlinanSiparisDetayResultModel.DovAdi), order++).Hidden().DisplayOnly();
            // An edit to the foreign-currency unit price DovTutHarcik goes to ChangeRowField with
            // its name.
            columns.AddDoubleColumn(Localizer["dovizbirimfiyat"], nameof(AlinanSiparisDetayResultModel.DovTutHarcik), order++).Hidden().OnChange(async o =>
            {
                if (o is AlinanSiparisDetayResultModel val)
                {
                    await ChangeRowField(val, nameof(AlinanSiparisDetayResultModel.DovTutHarcik));
                }
            });
            columns.AddTextColumn(Localizer["stoktipi"], nameof(AlinanSiparisDetayResultModel.RefTip), order++).Hidden().DisplayOnly();
            columns.AddIntColumn(Localizer["tur"], nameof(AlinanSiparisDetayResultModel.Tur), order++).Hidden().DisplayOnly();
            columns.AddIntColumn(Localizer["id"], nameof(AlinanSiparisDetayResultModel.Id), order++).Hidden().DisplayOnly();
            columns.AddIntColumn(Localizer["siparistur"], nameof(AlinanSiparisDetayResultModel.Itur), order++).Hidden().DisplayOnly();
            columns.AddIntColumn(Localizer["siparisid"], nameof(AlinanSiparisDetayResultModel.Ino), order++).Hidden().DisplayOnly();
            // An edit to the KDV-inclusive unit price SbrmFykdv also goes to ChangeRowField with
            // its name, not to KalemHesapla.
            columns.AddDoubleColumn(Localizer["birimfiyatkdvli"], nameof(AlinanSiparisDetayResultModel.SbrmFykdv), order++).Hidden().OnChange(async o =>
            {
                if (o is AlinanSiparisDetayResultModel val)
                {
                    await ChangeRowField(val, nameof(AlinanSiparisDetayResultModel.SbrmFykdv));
                }
            });
            // GonderimSekil and GonderimDetay are hidden but editable text columns with no change
            // handler.
            columns.AddTextColumn(Localizer["gonderimsekli"], nameof(AlinanSiparisDetayResultModel.GonderimSekil), order++).Hidden();
            columns.AddTextColumn(Localizer["gonderimdetayi"], nameof(AlinanSiparisDetayResultModel.GonderimDetay), order++).Hidden();
            columns.AddTextColumn(Localizer["barkod"], nameof(AlinanSiparisDetayResultModel.Barkod), order++).Hidden().DisplayOnly();
            // An edit to the withholding rate KdvTevora calls KalemHesapla, the same as the other
            // rate columns.
            columns.AddDoubleColumn(Localizer["tevkifatorani"], nameof(AlinanSiparisDetayResultModel.KdvTevora), order++).Hidden().OnChange(o =>
            {
                if (o is AlinanSiparisDetayResultModel val)
                {
                    KalemHesapla(val);
                }
            });
            // KdvTevtut is a hidden, editable text column without a handler, so changing it does
            // not start a recalculation.
            columns.AddTextColumn(Localizer["tevkifattutari"], nameof(AlinanSiparisDetayResultModel.KdvTevtut), order++).Hidden();
            columns.AddDoubleColumn(Localizer["birimnetfiyatvh"], nameof(AlinanSiparisDetayResultModel.NetBrmFiyat), order++).Hidden().DisplayOnly();
            // Six hidden stock-group columns, captioned as the localized "stokgrup" text plus " 1"
            // to " 6".
            columns.AddTextColumn(Localizer["stokgrup"] + " 1", nameof(AlinanSiparisDetayResultModel.Grup1), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["stokgrup"] + " 2", nameof(AlinanSiparisDetayResultModel.Grup2), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["stokgrup"] + " 3", nameof(AlinanSiparisDetayResultModel.Grup3), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["stokgrup"] + " 4", nameof(AlinanSiparisDetayResultModel.Grup4), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["stokgrup"] + " 5", nameof(AlinanSiparisDetayResultModel.Grup5), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["stokgrup"] + " 6", nameof(AlinanSiparisDetayResultModel.Grup6), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["yayinevi"], nameof(AlinanSiparisDetayResultModel.YayinEvi), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["yazar"], nameof(AlinanSiparisDetayResultModel.Yazar), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["stokalternatifadi"], nameof(AlinanSiparisDetayResultModel.AAadi), order++).Hidden().DisplayOnly();
            columns.AddTextColumn(Localizer["stokaciklama"], nameof(AlinanSiparisDetayResultModel.AAcik), order++).Hidden().DisplayOnly();
            columns.AddDoubleColumn(Localizer["doviztutarivergiharic"], nameof(AlinanSiparisDetayResultModel.DovTutHarcikTop), order++).Hidden().DisplayOnly();
            columns.AddDoubleColumn(Localizer["topsipmik"], nameof(AlinanSiparisDetayResultModel.SipTopMik), order++).Hidden().DisplayOnly();
            columns.AddDoubleColumn(Localizer["topsipkap"], nameof(AlinanSiparisDetayResultModel.SipTopKap), order++).Hidden().DisplayOnly();
            columns.AddDoubleColumn(Localizer["topsipkal"], nameof(AlinanSiparisDetayResultModel.SipTopKal), order++).Hidden().DisplayOnly();
            // Hidden project picker. It uses OnSelecting instead of OnSelected and reads the
            // chosen item through objModel.Model. It sets no ValueField and adds no multi-select.
            columns
                .AddPageSelectBoxColumn<ProjeModel, Client.Pages.ProjeYonetimi.List>(Localizer["proje"], nameof(AlinanSiparisDetayResultModel.proje), order++)
                .MinWidth(120)
                .OnSelecting((objRow, objModel) =>
                {
                    // When the picked model is not a ProjeModel, proje_aciklama and proje_kod keep
                    // their previous values.
                    if (objRow is AlinanSiparisDetayResultModel fat && objModel.Model is ProjeModel fat1)
                    {
                        // The project's description and code are copied onto the row. The
                        // description is what the proje_aciklama column below displays.
                        fat.proje_aciklama = fat1.aciklama;
                        fat.proje_kod = fat1.kod;
                    }
                }).Hidden();
            // Shows the description copied in by the project picker above.
            columns.AddTextColumn(Localizer["projeaciklamasi"], nameof(AlinanSiparisDetayResultModel.proje_aciklama), order++).Hidden().DisplayOnly();

            // Build turns the collected definitions into the list the grid reads. Every column
            // above must be added before this call to be part of it.
            FaturaGridColumns = columns.Build();
        }

        #region Properties

        /// <summary>
        /// Expression-bodied property, so each read creates a new GridConfig and changes made to a
        /// returned instance are not kept. Paging and sorting are off, several rows can be selected
        /// at once, new-row editing starts in the SKod column, and the page passes itself as Page.
        /// </summary>
        private GridConfig FaturaGridConfig =>
            new()
            {
                Id = "grid-verilen-siparisler",
                Height = "34vh",
                EnablePaging = false,
                EnableSorting = false,
                ShowCommandColumn = true,
                ShowSelectionColumn = true,
                ShowRowContextMenu = true,
                EditNewColumnName = nameof(AlinanSiparisDetayResultModel.SKod),
                SelectBoxPageFunctions = PageSelectBox_PopupSelectFunctions,
                Page = this,
                InsertKey = false,
                SelectionMode = GridSelectionMode.Multiple
            };

        /// <summary>
        /// Blazor sets the [Inject] properties before the component's lifecycle methods run. Every
        /// column caption above is read through this localizer when InitializeColumnConfigs runs,
        /// so the captions follow the culture active at that moment.
        /// </summary>
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }

        [Inject] private PermissionManager permissionManager { get; set; }

        /// <summary>
        /// Supplies the Stok data source that both stock pickers use.
        /// </summary>
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject] private MessageBoxManager messageBoxManager { get; set; }

        [Inject] private AuthenticationStateProvider authProvider { get; set; }

        [Inject] private HttpClient HttpClient { get; set; }

        [Inject] private TabLayoutManager TabPageManager { get; set; }

        [Inject] private EnumService EnumService { get; set; }

        [Inject] private DateTimeService DateTimeService { get; set; }

        [Inject] private IJSRuntime JsRuntime { get; set; }

        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }

        [Inject] private ParametreService parametreler { get; set; }

        [Inject] private NavigationManager Navigation { get; set; }

        [Inject] private ShortcutManager ShortcutManager { get; set; }

        [Inject] private ApiService Api { get; set; }

        [Inject] private LoadingManager LoadingManager { get; set; }


        [Inject] private IKTTheme KTTheme { get; set; }

        #endregion
    }
}
