/*
 * Builds the column layout and grid settings for an editable grid of received-offer lines, where
 * each row is a VerilenTeklifDetayResultModel and each column is bound to one of its fields
 * through nameof. Edits to quantity, unit price, VAT rate, discount rates, exchange rate and
 * withholding rate call KalemHesapla on the edited row. Edits to unit, discount amount,
 * foreign-currency unit price and VAT-inclusive unit price instead call ChangeRowField with the
 * name of the changed field. The two stock pickers add or replace lines through KalemEkle for a
 * single pick and StokSelected for a multi-pick. InitializeColumnConfigs reads injected services
 * and KBS while it runs, so it has to run after injection and after KBS is set, and it leaves its
 * result in FaturaGridColumns.
 */
using QUAVINEXModels;
using QUAVINEXModels.Api;
using QUAVINEXModels.Interfaces;
using QUAVINEXModels.Models.Api;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.ProjeYonetimi;
using Client.Pages.Stok;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.DataAccess;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using Client.Components.Models;
using Microsoft.Extensions.Configuration;
using System.Data;

namespace Client.Pages.SatinAlma.Teklifler
{
        public partial class AlinanTekliflerYeni : ComponentBase, ITabLayoutPage, IDisposable
        {
            /// <summary>
            /// Decimal digit count passed to NumberFormat for the amount, VAT amount and line total
            /// columns. The int is copied into each column when InitializeColumnConfigs runs, so a
            /// later change to KBS does not reach columns that are already built.
            /// </summary>
            protected int KBS;

            protected double aratoplam { get; set; }
            protected double tevkifattutari { get; set; }

            #region Grid Columns Configuration

            /// <summary>
            /// Adds columns in a fixed order and builds them into FaturaGridColumns. Each column's
            /// index is its position in this sequence of Add calls, so inserting or moving a call
            /// shifts the index of every column after it. Most columns are hidden or display-only.
            /// Only the editable ones carry change handlers.
            /// </summary>
            protected void InitializeColumnConfigs()
            {
                // Fluent builder; each Add call returns a column object whose chained calls
                // configure that column only.
                var fb = new GridColumnsBuilder();
                // Post-incremented after each Add, so the first column (sira) gets 0, the stock
                // code picker 1, the stock name picker 2, and so on.
                int colIndex = 0;

                // Sıra Numarası
                fb.AddReadOnlyColumn(Localizer["sira"], nameof(VerilenTeklifDetayResultModel.sira), colIndex++)
                    .MinWidth(60)
                    .Width("60px")
                    .Format("D");

                // Stok Kodu (SelectBox)
                fb.AddPageSelectBoxColumn<StokModel, StokAra>(
                    caption: Localizer["stokkodu"],
                    fieldName: nameof(VerilenTeklifDetayResultModel.skod),
                    colIndex: colIndex++)
                    .MinWidth(120)
                    .OnKeyDown(async (model, args) => await Grid_Stok_OnKeyUp(args))
                    .OnSelected((objRow, objModel) =>
                    {
                        // A null, zero or negative quantity is replaced with 1.
                        if (objRow is VerilenTeklifDetayResultModel row &&
                            objModel is StokModel stok)
                            this.KalemEkle(row, stok, row.sbrmmik <= 0 ? 1 : row.sbrmmik.GetValueOrDefault(1));
                    })
                    .CustomTextGetAction(val => StokGet(val, null))
                    .ModernPageSelectBoxCustomGet(val => StokGet(null, val))
                    .ModernPageSelectBoxTextField<StokModel>(val => val.kod)
                    .ValueField("sid")
                    .MultiSelect()
                    .OnMultipleSelected((row, selectedList) =>
                    {
                        // Multi-select on the stock code picker is passed on only when the row has
                        // the line model type and the selection is exactly a List<StokModel>. Any
                        // other collection type is ignored without a message.
                        if (row is VerilenTeklifDetayResultModel crow)
                        {
                            if (selectedList is List<StokModel> newStok)
                                this.StokSelected(newStok, crow);
                        }
                    })
                    .ModernPageSelectBoxGridColumns(ModernSelectBoxGridColumns.Stok())
                    .ModernPageSelectBoxDevExtremeDataSource(this.modernSelectBoxGridDataSources.Stok());

                // Stok Adı (SelectBox)
                fb.AddPageSelectBoxColumn<StokModel, StokAra>(
                    caption: Localizer["stokadi"],
                    fieldName: nameof(VerilenTeklifDetayResultModel.sadi),
                    colIndex: colIndex++)
                    .MinWidth(120)
                    .OnKeyDown(async (model, args) => await Grid_Stok_OnKeyUp(args))
                    .OnSelected((objRow, objModel) =>
                    {
                        // Same rule as the stock code picker. A null, zero or negative quantity
                        // becomes 1, so choosing by name or by code gives the same line.
                        if (objRow is VerilenTeklifDetayResultModel row &&
                            objModel is StokModel stok)
                            this.KalemEkle(row, stok, row.sbrmmik <= 0 ? 1 : row.sbrmmik.GetValueOrDefault(1));
                    })
                    .CustomTextGetAction(val => StokGet(val, null))
                    .ModernPageSelectBoxCustomGet(val => StokGet(null, val))
                    .ModernPageSelectBoxTextField<StokModel>(val => val.adi)
                    .ValueField("sid")
                    .MultiSelect()
                    .OnMultipleSelected((row, selectedList) =>
                    {
                        // Same type checks as the stock code picker's multi-select, so both
                        // pickers hand the same list and row to StokSelected.
                        if (row is VerilenTeklifDetayResultModel crow)
                        {
                            if (selectedList is List<StokModel> newStok)
                                this.StokSelected(newStok, crow);
                        }
                    })
                    .ModernPageSelectBoxGridColumns(ModernSelectBoxGridColumns.Stok())
                    .ModernPageSelectBoxDevExtremeDataSource(this.modernSelectBoxGridDataSources.Stok());

                // Miktar
                fb.AddDoubleColumn(Localizer["imiktar"], nameof(VerilenTeklifDetayResultModel.sbrmmik), colIndex++)
                    .MinWidth(100)
                    .NumberFormat(2)
                    .OnChange(objRow =>
                    {
                        // A quantity change recomputes the row's derived amounts through
                        // KalemHesapla.
                        if (objRow is VerilenTeklifDetayResultModel crow)
                        {
                            this.KalemHesapla(crow);
                        }
                    });

                // Birim (Combobox)
                fb.AddComboBoxColumn(Localizer["ibirim"], nameof(VerilenTeklifDetayResultModel.sabirim), colIndex++)
                    .MinWidth(80)
                    .DataSourceAsync<object>(
                        async t =>
                        {
                            // The data source receives a tuple of cancellation token and row. Only
                            // the row decides which unit list is offered.
                            var (CancellationToken, Model) = t;
                            if (Model is VerilenTeklifDetayResultModel crow)
                            {
                                // Units are fetched only for rows that already have a positive
                                // stock id. For example, a fresh row with sid null, or a row with
                                // sid 0, gets an empty list, so the unit combo offers nothing
                                // until a stock is chosen. GetBirimler is called synchronously
                                // here, and only each unit's a_1birim text becomes a combo item.
                                if (crow.sid != null && crow.sid > 0)
                                    return GetBirimler(crow.sid).Select(l => l.a_1birim).Cast<object>().ToList();
                            }

                            // Fallback for rows of another type or without a stock id. It is an
                            // empty list rather than null.
                            return new List<object>();
                        })
                    .OnChange(async objRow =>
                        {
                            if (objRow is VerilenTeklifDetayResultModel crow)
                            {
                                if (crow == null) return;

                                // The field name is passed so that ChangeRowField can tell that
                                // the unit changed, not some other field.
                                await ChangeRowField(crow, nameof(VerilenTeklifDetayResultModel.sabirim));
                            }
                        }
                    );

                // Birim Fiyat
                fb.AddDoubleColumn(Localizer["ibirimfiyat"], nameof(VerilenTeklifDetayResultModel.sbrmfiy), colIndex++)
                    .MinWidth(120)
                    .NumberFormat(2)
                    .OnKeyDown(async (model, args) => await Grid_BrFiyat_OnKeyUp(args))
                    .OnChange(objRow =>
                    {
                        // A unit price change recomputes the row in the same way as a quantity
                        // change.
                        if (objRow is VerilenTeklifDetayResultModel crow)
                        {
                            this.KalemHesapla(crow);
                        }
                    });

                // KDV Oranı
                fb.AddIntColumn(Localizer["kdv"], nameof(VerilenTeklifDetayResultModel.skdvo), colIndex++)
                    .MinWidth(80)
                    .OnChange(objRow =>
                    {
                        // The VAT rate column is an integer column capped at 100 by MaxValue. Each
                        // change recomputes the row.
                        if (objRow is VerilenTeklifDetayResultModel crow)
                            KalemHesapla(crow);
                    })
                    .MaxValue(100);

                // İskonto Oranı
                fb.AddDoubleColumn(Localizer["isk"], nameof(VerilenTeklifDetayResultModel.sisko), colIndex++)
                    .MinWidth(80)
                    .OnChange(objRow =>
                    {
                        // The main discount rate is capped at 100 like VAT and recomputes the row
                        // on change.
                        if (objRow is VerilenTeklifDetayResultModel crow)
                        {
                            KalemHesapla(crow);
                        }
                    })
                    .MaxValue(100);

                // Kapanan Miktar
                fb.AddDoubleColumn(Localizer["kapanan"], nameof(VerilenTeklifDetayResultModel.skar), colIndex++)
                    .MinWidth(120)
                    .DisplayOnly()
                    .AlignRight()
                    .Hidden();

                // Kalan Miktar
                fb.AddDoubleColumn(Localizer["kalan"], nameof(VerilenTeklifDetayResultModel.skalan), colIndex++)
                    .MinWidth(120)
                    .DisplayOnly()
                    .AlignRight()
                    .Hidden();

                // Tutar
                fb.AddDoubleColumn(Localizer["tutar"], nameof(VerilenTeklifDetayResultModel.stutar), colIndex++)
                    .MinWidth(120)
                    .NumberFormat(KBS)
                    .DisplayOnly().AlignRight();

                // KDV Tutarı
                fb.AddDoubleColumn(Localizer["kdvtutari"], nameof(VerilenTeklifDetayResultModel.tut_kdv), colIndex++)
                    .MinWidth(120)
                    .NumberFormat(KBS)
                    .DisplayOnly().AlignRight();

                // Satır Tutarı
                fb.AddDoubleColumn(Localizer["satirtutari"], nameof(VerilenTeklifDetayResultModel.tut_top), colIndex++)
                    .MinWidth(130)
                    .NumberFormat(KBS)
                    .DisplayOnly().AlignRight();

                // Sıra No (Gizli)
                fb.AddIntColumn(Localizer["siranumarasi"], nameof(VerilenTeklifDetayResultModel.sirano), colIndex++)
                   .DisplayOnly()
                    .Hidden()
                    .Format("D");

                // Stok ID (Gizli)
                fb.AddIntColumn(Localizer["stokid"], nameof(VerilenTeklifDetayResultModel.sid), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // İskonto 1-5
                fb.AddDoubleColumn(Localizer["isk"] + " 1", nameof(VerilenTeklifDetayResultModel.sisko1), colIndex++)
                    .Hidden()
                    .OnChange(obj => { if (obj is VerilenTeklifDetayResultModel crow) KalemHesapla(crow); });

                // Discount rates 1 to 5 are hidden, but they are not display-only. If they are
                // shown and edited, each change recomputes the row like the main discount rate.
                fb.AddDoubleColumn(Localizer["isk"] + " 2", nameof(VerilenTeklifDetayResultModel.sisko2), colIndex++)
                    .Hidden()
                    .OnChange(obj => { if (obj is VerilenTeklifDetayResultModel crow) KalemHesapla(crow); });

                fb.AddDoubleColumn(Localizer["isk"] + " 3", nameof(VerilenTeklifDetayResultModel.sisko3), colIndex++)
                    .Hidden()
                    .OnChange(obj => { if (obj is VerilenTeklifDetayResultModel crow) KalemHesapla(crow); });

                fb.AddDoubleColumn(Localizer["isk"] + " 4", nameof(VerilenTeklifDetayResultModel.sisko4), colIndex++)
                    .Hidden()
                    .OnChange(obj => { if (obj is VerilenTeklifDetayResultModel crow) KalemHesapla(crow); });

                fb.AddDoubleColumn(Localizer["isk"] + " 5", nameof(VerilenTeklifDetayResultModel.sisko5), colIndex++)
                    .Hidden()
                    .OnChange(obj => { if (obj is VerilenTeklifDetayResultModel crow) KalemHesapla(crow); });

                // İskonto Tutarı
                fb.AddDoubleColumn(Localizer["iskontotutari"], nameof(VerilenTeklifDetayResultModel.tut_isk), colIndex++)
                    .Hidden()
                    .OnChange(async obj => 
                    {
                        // The discount amount is entered as an amount, not a rate. It goes through
                        // ChangeRowField with its field name instead of through KalemHesapla.
                        if (obj is VerilenTeklifDetayResultModel crow) {
                            await ChangeRowField(crow, nameof(VerilenTeklifDetayResultModel.tut_isk));
                        }
                    });

                // Döviz Bilgileri
                fb.AddTextColumn(Localizer["dovizid"], nameof(VerilenTeklifDetayResultModel.sdovtur), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // The foreign-currency amount is display-only. Its value comes from the row, not
                // from input in this column.
                fb.AddDoubleColumn(Localizer["doviztutar"], nameof(VerilenTeklifDetayResultModel.sdovtut), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // The exchange rate is hidden but editable. A change recomputes the row so that
                // amounts follow the new rate.
                fb.AddDoubleColumn(Localizer["dovizkuru"], nameof(VerilenTeklifDetayResultModel.sdovkur), colIndex++)
                    .Hidden()
                    .OnChange(obj => { if (obj is VerilenTeklifDetayResultModel crow) KalemHesapla(crow); });

                // Satır Açıklaması
                fb.AddTextColumn(Localizer["satiraciklamasi"], nameof(VerilenTeklifDetayResultModel.sack), colIndex++)
                    .Hidden();

                // Personel Bilgileri
                fb.AddTextColumn(Localizer["personelid"], nameof(VerilenTeklifDetayResultModel.perid), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // The staff id and name columns above are display-only, so a row's staff data can
                // only be set outside the grid.
                fb.AddTextColumn(Localizer["personeladi"], nameof(VerilenTeklifDetayResultModel.perad), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // İndirim
                fb.AddDoubleColumn(Localizer["indirim"], nameof(VerilenTeklifDetayResultModel.a_indirim), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // Ana Miktar ve Birim
                fb.AddDoubleColumn(Localizer["anamiktar"], nameof(VerilenTeklifDetayResultModel.smik), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // Main unit and its price and multiplier sit alongside the entered unit (sabirim)
                // and quantity (sbrmmik). All four are display-only here.
                fb.AddTextColumn(Localizer["anabirim"], nameof(VerilenTeklifDetayResultModel.sbrm), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // Main-unit price column, display-only like the main unit and quantity.
                fb.AddDoubleColumn(Localizer["anabirimfiyat"], nameof(VerilenTeklifDetayResultModel.sfiyat), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // Unit multiplier column, also display-only.
                fb.AddDoubleColumn(Localizer["carpan"], nameof(VerilenTeklifDetayResultModel.sbrmcarp), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // GTİP ve Teslim Yeri
                fb.AddTextColumn(Localizer["gtip"], nameof(VerilenTeklifDetayResultModel.a_gtip), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // Delivery place and the customs tracking number below are hidden, display-only
                // text columns.
                fb.AddTextColumn(Localizer["teslimyeri"], nameof(VerilenTeklifDetayResultModel.a_tesyer), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // Customs tracking number column, hidden and display-only.
                fb.AddTextColumn(Localizer["gumruktakipno"], nameof(VerilenTeklifDetayResultModel.a_gtno), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // Ara Toplam
                fb.AddTextColumn(Localizer["aratoplam"], nameof(VerilenTeklifDetayResultModel.sataratop), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // Teklif Grup Bilgileri
                fb.AddTextColumn(Localizer["teklifgrupid"], nameof(VerilenTeklifDetayResultModel.tekgrupid), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // Offer group id and name are both display-only text columns.
                fb.AddTextColumn(Localizer["teklifgrup"], nameof(VerilenTeklifDetayResultModel.tekgrupadi), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // Genel İskonto
                fb.AddDoubleColumn(Localizer["giskyuzde"], nameof(VerilenTeklifDetayResultModel.a_gsisko), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // General discount percentage and amount are shown only. Their values are not
                // recomputed by any handler in this grid.
                fb.AddDoubleColumn(Localizer["gisktutari"], nameof(VerilenTeklifDetayResultModel.a_gsiskt), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // Döviz Türü
                fb.AddTextColumn(Localizer["dovizturu"], nameof(VerilenTeklifDetayResultModel.sdovadi), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // Döviz Birim Fiyat
                fb.AddDoubleColumn(Localizer["dovizbirimfiyat"], nameof(VerilenTeklifDetayResultModel.sdovtutharic), colIndex++)
                    .Hidden()
                    .OnChange(async obj =>
                    {
                        // Foreign-currency unit price excluding tax is routed to ChangeRowField
                        // with its field name rather than to KalemHesapla.
                        if (obj is VerilenTeklifDetayResultModel crow)
                        {
                            // The field name lets ChangeRowField recompute from this price as the
                            // changed input.
                            await ChangeRowField(crow, nameof(VerilenTeklifDetayResultModel.sdovtutharic));
                        }
                    });

                // Stok Tipi
                fb.AddTextColumn(Localizer["stoktipi"], nameof(VerilenTeklifDetayResultModel.a_reftip), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // Tur ve ID
                fb.AddIntColumn(Localizer["tur"], nameof(VerilenTeklifDetayResultModel.a_tur), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // Type and id columns are integer, display-only and hidden.
                fb.AddIntColumn(Localizer["id"], nameof(VerilenTeklifDetayResultModel.a_id), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // KDV'li Birim Fiyat
                fb.AddDoubleColumn(Localizer["birimfiyatkdvli"], nameof(VerilenTeklifDetayResultModel.sbrmfykdv), colIndex++)
                    .Hidden()
                    .OnChange(async obj =>
                    {
                        // The VAT-inclusive unit price also goes through ChangeRowField, named by
                        // its field so the row can be derived from a gross price.
                        if (obj is VerilenTeklifDetayResultModel crow)
                        {
                            // Passing sbrmfykdv tells ChangeRowField that the VAT-inclusive price
                            // is the changed input.
                            await ChangeRowField(crow, nameof(VerilenTeklifDetayResultModel.sbrmfykdv));
                        }
                    });

                // Gönderim Bilgileri
                fb.AddTextColumn(Localizer["gonderimsekli"], nameof(VerilenTeklifDetayResultModel.a_gnsekil), colIndex++)
                    .Hidden();
                // Shipping method and detail are hidden but editable text columns with no change
                // handler, so editing them changes no totals.
                fb.AddTextColumn(Localizer["gonderimdetayi"], nameof(VerilenTeklifDetayResultModel.a_gndetay), colIndex++)
                    .Hidden();

                // Barkod
                fb.AddTextColumn(Localizer["barkod"], nameof(VerilenTeklifDetayResultModel.sbarkod), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // KDV Tevkifatı
                fb.AddDoubleColumn(Localizer["tevkifatorani"], nameof(VerilenTeklifDetayResultModel.a_kdvtevora), colIndex++)
                    .Hidden()
                    .OnChange(obj =>
                    {
                        // A withholding rate change recomputes the row through KalemHesapla.
                        if (obj is VerilenTeklifDetayResultModel crow)
                            KalemHesapla(crow);
                    });
                
                // The withholding amount is an editable text column with no change handler. Values
                // typed here trigger no recomputation.
                fb.AddTextColumn(Localizer["tevkifattutari"], nameof(VerilenTeklifDetayResultModel.a_kdvtevtut), colIndex++)
                    .Hidden();

                // Net Fiyat ve KDV Sız Tutar
                fb.AddDoubleColumn(Localizer["birimnetfiyatvh"], nameof(VerilenTeklifDetayResultModel.netbrmfiyat), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // Net unit price and tax-excluded amount are display-only results.
                fb.AddDoubleColumn(Localizer["kdvsiztutar"], nameof(VerilenTeklifDetayResultModel.a_kdvsiztut), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // Stok Grupları
                fb.AddTextColumn(Localizer["stokgrup"] + " 1", nameof(VerilenTeklifDetayResultModel.a_grup1), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // Stock group columns 1 to 6 are all hidden and display-only. Their captions add
                // the group number to the same localized label.
                fb.AddTextColumn(Localizer["stokgrup"] + " 2", nameof(VerilenTeklifDetayResultModel.a_grup2), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // Stock group 3, same pattern as the other group columns.
                fb.AddTextColumn(Localizer["stokgrup"] + " 3", nameof(VerilenTeklifDetayResultModel.a_grup3), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // Stock group 4, same pattern as the other group columns.
                fb.AddTextColumn(Localizer["stokgrup"] + " 4", nameof(VerilenTeklifDetayResultModel.a_grup4), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // Stock group 5, same pattern as the other group columns.
                fb.AddTextColumn(Localizer["stokgrup"] + " 5", nameof(VerilenTeklifDetayResultModel.a_grup5), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // Stock group 6, same pattern as the other group columns.
                fb.AddTextColumn(Localizer["stokgrup"] + " 6", nameof(VerilenTeklifDetayResultModel.a_grup6), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // Alternatif Stok Bilgileri
                fb.AddTextColumn(Localizer["stokalternatifadi"], nameof(VerilenTeklifDetayResultModel.a_aadi), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // Bound to sack, the same field as the editable line description column. Both
                // columns show one value, but only the other one allows editing.
                fb.AddTextColumn(Localizer["stokaciklama"], nameof(VerilenTeklifDetayResultModel.sack), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // Brüt Fiyat ve Döviz Tutarları
                fb.AddDoubleColumn(Localizer["brnetfiyatvergidahil"], nameof(VerilenTeklifDetayResultModel.a_brmnetfiy), colIndex++)
                    .DisplayOnly()
                    .Hidden();
                // Gross unit price and the foreign total excluding tax are display-only.
                fb.AddDoubleColumn(Localizer["doviztutarivergiharic"], nameof(VerilenTeklifDetayResultModel.dovtutharic_top), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // Proje Bilgileri
                fb.AddPageSelectBoxColumn<ProjeModel, ProjeYonetimi.List>(
                    Localizer["proje"], nameof(VerilenTeklifDetayResultModel.proje), colIndex++)
                    .MinWidth(120)
                    .OnSelecting((objRow, objModel) =>
                    {
                        // Runs while a project is being chosen. It copies the project's
                        // description and code onto the row, so the description column below shows
                        // the chosen project without another lookup.
                        if (objRow is VerilenTeklifDetayResultModel row &&
                       objModel.Model is ProjeModel crow)
                        {
                            // The description copied here is what the proje_aciklama column
                            // displays.
                            row.proje_aciklama = crow.aciklama;
                            // proje_kod gets no column in this grid but is still set on the row.
                            row.proje_kod = crow.kod;
                        }
                    })
                    .Hidden();

                // Display-only, because its value comes only from the project picker above.
                fb.AddTextColumn(Localizer["projeaciklamasi"], nameof(VerilenTeklifDetayResultModel.proje_aciklama), colIndex++)
                    .DisplayOnly()
                    .Hidden();

                // The built column set is kept here for the grid. Calling the method again
                // replaces it with a freshly built set.
                FaturaGridColumns = fb.Build();
            }
            #endregion Grid Columns Configuration


            /// <summary>
            /// Expression-bodied property, so every read creates a new GridConfig. Changes made to
            /// a returned instance are lost on the next read. Paging and sorting are off, one row
            /// can be selected at a time, and the skod field is named for editing new rows. Page
            /// passes this component to the grid.
            /// </summary>
            private GridConfig FaturaGridConfig => new GridConfig()
            {
                Id = "grid-alinan-teklifler",
                Height = "34vh",
                EnablePaging = false,
                EnableSorting = false,
                ShowCommandColumn = true,
                ShowSelectionColumn = true,
                ShowRowContextMenu = true,
                EditNewColumnName = "skod",
                SelectBoxPageFunctions = PageSelectBox_PopupSelectFunctions,
                Page = this,
                InsertKey = false,
                SelectionMode = GridSelectionMode.Single,
            };

            /// <summary>
            /// Injected properties are set by the framework after construction.
            /// InitializeColumnConfigs reads Localizer for every caption, so it must not run from
            /// the constructor.
            /// </summary>
            [Inject]
            private IStringLocalizer<Resource> Localizer { get; set; }

            [Inject]
            private PermissionManager permissionManager { get; set; }

            /// <summary>
            /// Supplies the Stok data source used by both the stock code and the stock name
            /// pickers.
            /// </summary>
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
            private IKTTheme KTTheme { get; set; }


        }
    }
