/*
 * Builds the column layout and settings for the grid of offer detail rows on this page.
 * InitializeColumnConfigs adds each column to a GridColumnsBuilder in display order and stores the
 * built result in FaturaGridColumns. Edits to quantity, price, tax, discount, exchange rate and
 * withholding cells call KalemHesapla on the edited row. Unit, discount amount and foreign or
 * VAT-inclusive price edits go through ChangeRowField with the edited property's name instead. The
 * stock code and stock name select boxes pass chosen stock to stok_func for one item or
 * StokSelected for several, and FaturaGridConfig returns a fresh GridConfig that points the grid
 * back at this page.
 */
using QUAVINEXModels.Interfaces;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
using Client.Pages.ProjeYonetimi;
using Client.Pages.Stok;
using Client.Services;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.DataAccess.Native;
using DevExpress.Xpo.DB;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Collections.Generic;
using System.Linq.Expressions;
using System;
using System.Linq;
using QUAVINEXModels.Models.FaturaModels;
using Client.Utilities;
using QUAVINEXModels.Enums;
using Starterkit._keenthemes.libs;
namespace Client.Pages.SatisDagitim.Teklifler
{
    public partial class VerilenTeklifYeni : IDisposable, ITabLayoutPage
    {
        /// <summary>
        /// Blazor sets these injected properties before the component's lifecycle methods run. In
        /// this part, Localizer supplies every column caption and modernSelectBoxGridDataSources
        /// supplies the stock lookup data.
        /// </summary>
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
     
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }
        /// <summary>
        /// Registers every column of the detail grid in one pass. FaturaGridColumns holds none of
        /// the columns defined here until this method has run and reached the Build call at its
        /// end.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var cfBuilder = new GridColumnsBuilder();
            // Each column takes the current value of i and then increments it, so the order of the
            // Add calls below is the column order. Moving or inserting a call shifts the position
            // of every column after it.
            int i = 0;
            // The row sequence column cannot be edited, and its "D" format shows it as a whole
            // number.
            cfBuilder.AddReadOnlyColumn(Localizer["sira"], nameof(VerilenTeklifDetayResultModel.sira), i++)
             .MinWidth(60)
             .Width("60px")
             .Format("D");
            // Stock lookup by code. The grid row and the picked item arrive as plain objects and
            // are cast back to the detail row and StokModel. The value field is "sid", which is
            // the stock id that the unit column later reads.
            cfBuilder.AddPageSelectBoxColumn<StokModel, StokAra>(Localizer["stokkodu"], nameof(VerilenTeklifDetayResultModel.skod), i++)
            .MinWidth(120)
            .OnKeyDown(async (model, args) => await Grid_Stok_OnKeyUp(args))
            .OnSelected((objRow, objModel) =>
            {
                // The as casts give null instead of throwing, so a selection from an unexpected
                // type is silently ignored by the null check below.
                var row = objRow as VerilenTeklifDetayResultModel;
                var model = objModel as StokModel;

                if (row != null && model != null)
                {
                    // A null, zero or negative quantity is replaced by 1.
                    stok_func(model, row, row.sbrmmik <= 0 ? 1 : row.sbrmmik.GetValueOrDefault(1));
                }
            })
            .CustomTextGetAction(val => StokGet(val))
            .ModernPageSelectBoxCustomGet(id => StokGet(null, id))
            .ModernPageSelectBoxTextField<StokModel>((x => x.kod))
            .ValueField("sid")
            .MultiSelect()
            .OnMultipleSelected((row, selectedList) =>
            {
                // When several stock items are picked at once, the whole list goes to StokSelected
                // with the row the selection started from. The pattern only matches a
                // List<StokModel>, so any other collection type does nothing.
                if (row is VerilenTeklifDetayResultModel VerilenTeklifDetayResultModel && selectedList is List<StokModel> stokModels)
                {
                    StokSelected(stokModels, VerilenTeklifDetayResultModel);
                }
            })
            .ModernPageSelectBoxGridColumns(ModernSelectBoxGridColumns.Stok())
            .ModernPageSelectBoxDevExtremeDataSource(modernSelectBoxGridDataSources.Stok());
            // Same lookup as the stock code column, but it displays and searches by stock name
            // (adi). Both columns share the value field, the handlers and the data source, so a
            // change to one usually needs the same change in the other.
            cfBuilder.AddPageSelectBoxColumn<StokModel, StokAra>(Localizer["stokadi"], nameof(VerilenTeklifDetayResultModel.sadi), i++)
            .MinWidth(120)
            .OnKeyDown(async (model, args) => await Grid_Stok_OnKeyUp(args))
            .OnSelected((objRow, objModel) =>
            {
                var row = objRow as VerilenTeklifDetayResultModel;
                var model = objModel as StokModel;

                if (row != null && model != null)
                {
                    // Worked example of the quantity rule: with sbrmmik null, the lifted
                    // comparison null <= 0 is false, so GetValueOrDefault(1) supplies 1. With 0 or
                    // -3 the comparison is true and 1 is used. With 2.5 the value 2.5 is kept.
                    stok_func(model, row, row.sbrmmik <= 0 ? 1 : row.sbrmmik.GetValueOrDefault(1));
                }
            })
            .CustomTextGetAction(val => StokGet(val))
            .ModernPageSelectBoxCustomGet(id => StokGet(null, id))
            .ModernPageSelectBoxTextField<StokModel>((x => x.adi))
            .ValueField("sid")
            .MultiSelect()
            .OnMultipleSelected((row, selectedList) =>
            {
                if (row is VerilenTeklifDetayResultModel VerilenTeklifDetayResultModel && selectedList is List<StokModel> stokModels)
                {
                    StokSelected(stokModels, VerilenTeklifDetayResultModel);
                }
            })
            .ModernPageSelectBoxGridColumns(ModernSelectBoxGridColumns.Stok())
            .ModernPageSelectBoxDevExtremeDataSource(modernSelectBoxGridDataSources.Stok());
            // Editing the quantity recalculates the row's amounts through KalemHesapla. It is
            // shown with two decimal places.
            cfBuilder.AddDoubleColumn(Localizer["imiktar"], nameof(VerilenTeklifDetayResultModel.sbrmmik), i++)
           .MinWidth(100)
           .NumberFormat(2)
           .OnChange((objRow) =>
           {
               // The recalculation runs only when the edited object is a detail row. Any other
               // object leaves the row untouched.
               if (objRow is VerilenTeklifDetayResultModel model && model is VerilenTeklifDetayResultModel row)
               {
                   KalemHesapla(row);
               }
           });
            // Unit choices depend on the row's stock, so the list is built per row whenever the
            // combo asks for its data.
            cfBuilder.AddComboBoxColumn(Localizer["ibirim"], nameof(VerilenTeklifDetayResultModel.sabirim), i++)
             .MinWidth(80)
             .DataSourceAsync(async t =>
                {
                    // The incoming tuple is split into its two parts; only the second, the edited
                    // row, decides which units are offered.
                    var (ct, obj) = t;

                    // A row with no stock yet has sid null or 0. For example, null becomes 0
                    // through ?? and fails the > 0 test, so the combo gets an empty list instead
                    // of calling GetBirimler.
                    if (obj is VerilenTeklifDetayResultModel row && (row.sid ?? 0) > 0)
                    {
                        // Only the a_1birim name of each unit from GetBirimler is offered. The
                        // names are cast to object because the combo source is a list of objects.
                        return GetBirimler(row.sid).Select(l => l.a_1birim).Cast<object>().ToList();
                    }

                    return new List<object>();
                })
           .OnChange(async (objRow) => { if (objRow is VerilenTeklifDetayResultModel row) { if (row == null) return; await ChangeRowField(row, nameof(row.sabirim)); } });
            // Unit price column. Key presses are forwarded to Grid_BrFiyat_OnKeyUp, and a
            // committed change recalculates the row with KalemHesapla.
            cfBuilder.AddDoubleColumn(Localizer["ibirimfiyat"], nameof(VerilenTeklifDetayResultModel.sbrmfiy), i++)
            .MinWidth(120)
            .NumberFormat(2)
            .OnKeyDown(async (model, args) => await Grid_BrFiyat_OnKeyUp(args))
            .OnChange((objRow) =>
            {
                if (objRow is VerilenTeklifDetayResultModel model && model is VerilenTeklifDetayResultModel row)
                {
                    KalemHesapla(row);
                }
            });
            // VAT rate is entered as a whole number, and the editor caps it at 100.
            cfBuilder.AddIntColumn(Localizer["kdv"], nameof(VerilenTeklifDetayResultModel.skdvo), i++)
           .MinWidth(80)
           .OnChange((objRow) =>
           {
               if (objRow is VerilenTeklifDetayResultModel model && model is VerilenTeklifDetayResultModel row)
               {
                   KalemHesapla(row);
               }
           })
           .MaxValue(100);

            // Line discount rate is also a whole number capped at 100, and each change
            // recalculates the row.
            cfBuilder.AddIntColumn(Localizer["isk"], nameof(VerilenTeklifDetayResultModel.sisko), i++)
                .MinWidth(80)
                .OnChange((objRow) =>
            {
                if (objRow is VerilenTeklifDetayResultModel model && model is VerilenTeklifDetayResultModel row)
                {
                    KalemHesapla(row);
                }
            })
                .MaxValue(100);

            // The closed and remaining quantity columns are hidden, display only and right
            // aligned, so they can be shown through the grid's column options but never edited.
            cfBuilder.AddDoubleColumn(Localizer["kapanan"], nameof(VerilenTeklifDetayResultModel.skar), i++)
            .MinWidth(120)
            .DisplayOnly()
            .AlignRight()
            .Hidden();
            cfBuilder.AddDoubleColumn(Localizer["kalan"], nameof(VerilenTeklifDetayResultModel.skalan), i++)
           .MinWidth(120)
           .DisplayOnly()
           .AlignRight()
           .Hidden();
            // The line amount, VAT amount and line total below are computed values. They use KBS
            // as their number format instead of the fixed two places used by the entry columns.
            cfBuilder.AddDoubleColumn(Localizer["tutar"], nameof(VerilenTeklifDetayResultModel.stutar), i++)
           .MinWidth(120)
           .NumberFormat(KBS)
           .DisplayOnly()
           .AlignRight();


            cfBuilder.AddDoubleColumn(Localizer["kdvtutari"], nameof(VerilenTeklifDetayResultModel.tut_kdv), i++)
               .MinWidth(120)
                   .NumberFormat(KBS)
                   .DisplayOnly()
                   .AlignRight();


            cfBuilder.AddDoubleColumn(Localizer["satirtutari"], nameof(VerilenTeklifDetayResultModel.tut_top), i++)
                .MinWidth(130)
                    .NumberFormat(KBS)
                    .DisplayOnly()
                    .AlignRight();

            // The hidden row number and stock id columns keep these values in the grid's column
            // set without showing them. The unit combo above reads the row's sid.
            cfBuilder.AddIntColumn(Localizer["siranumarasi"], nameof(VerilenTeklifDetayResultModel.sirano), i++)
                                          .DisplayOnly()
                                   .Hidden()
                                      .Format("D");
            cfBuilder.AddIntColumn(Localizer["stokid"], nameof(VerilenTeklifDetayResultModel.sid), i++)
                .DisplayOnly()
                .Hidden();
            // Five extra discount rates follow as hidden but editable double columns. Each change
            // reruns KalemHesapla on the row just as the visible discount does.
            cfBuilder.AddDoubleColumn(Localizer["isk"] + " 1", nameof(VerilenTeklifDetayResultModel.sisko1), i++)
              .Hidden()
              .OnChange((obj) =>
              {
                  if (obj is VerilenTeklifDetayResultModel row)
                  {
                       KalemHesapla(row);
                  }
              });

            cfBuilder.AddDoubleColumn(Localizer["isk"] + " 2", nameof(VerilenTeklifDetayResultModel.sisko2), i++)
                .Hidden()
              .OnChange((obj) =>
              {
                  if (obj is VerilenTeklifDetayResultModel row)
                  {
                      KalemHesapla(row);
                  }
              });

            cfBuilder.AddDoubleColumn(Localizer["isk"] + " 3", nameof(VerilenTeklifDetayResultModel.sisko3), i++)
                .Hidden()
              .OnChange((obj) =>
              {
                  if (obj is VerilenTeklifDetayResultModel row)
                  {
                      KalemHesapla(row);
                  }
              });

            cfBuilder.AddDoubleColumn(Localizer["isk"] + " 4", nameof(VerilenTeklifDetayResultModel.sisko4), i++)
                .Hidden()
              .OnChange((obj) =>
              {
                  if (obj is VerilenTeklifDetayResultModel row)
                  {
                      KalemHesapla(row);
                  }
              });

            cfBuilder.AddDoubleColumn(Localizer["isk"] + " 5", nameof(VerilenTeklifDetayResultModel.sisko5), i++)
                .Hidden()
              .OnChange((obj) =>
              {
                  if (obj is VerilenTeklifDetayResultModel row)
                  {
                      KalemHesapla(row);
                  }
              });

            // The discount amount is editable in the hidden column, but it goes through
            // ChangeRowField with the name "tut_isk" instead of KalemHesapla.
            cfBuilder.AddDoubleColumn(Localizer["iskontotutari"], nameof(VerilenTeklifDetayResultModel.tut_isk), i++)
                .Hidden()
              .OnChange(async (obj) => { if (obj is VerilenTeklifDetayResultModel row) { await ChangeRowField(row, nameof(row.tut_isk)); } });

            // Currency id and foreign currency amount are display only; only the exchange rate
            // below can be edited, and editing it recalculates the row.
            cfBuilder.AddTextColumn(Localizer["dovizid"], nameof(VerilenTeklifDetayResultModel.sdovtur), i++)
                .DisplayOnly()
                .Hidden();
            cfBuilder.AddDoubleColumn(Localizer["doviztutar"], nameof(VerilenTeklifDetayResultModel.sdovtut), i++)
                .DisplayOnly()
                .Hidden();
            cfBuilder.AddDoubleColumn(Localizer["dovizkuru"], nameof(VerilenTeklifDetayResultModel.sdovkur), i++)
                 .Hidden()
              .OnChange((obj) =>
              {
                  if (obj is VerilenTeklifDetayResultModel row)
                  {
                      KalemHesapla(row);
                  }
              });


            // Row description is hidden but editable. The "stokaciklama" column further down binds
            // the same sack property as display only, so both columns show one value.
            cfBuilder.AddTextColumn(Localizer["satiraciklamasi"], nameof(VerilenTeklifDetayResultModel.sack), i++)
                .Hidden();
            cfBuilder.AddTextColumn(Localizer["personelid"], nameof(VerilenTeklifDetayResultModel.perid), i++)
                 .DisplayOnly()
                .Hidden();

            cfBuilder.AddTextColumn(Localizer["personeladi"], nameof(VerilenTeklifDetayResultModel.perad), i++)
                .DisplayOnly()
                .Hidden();
            // The following hidden, display-only columns (discount, base quantity, base unit and
            // price, multiplier, customs and delivery data, group ids, currency name) only mirror
            // row fields for display.
            cfBuilder.AddDoubleColumn(Localizer["indirim"], nameof(VerilenTeklifDetayResultModel.a_indirim), i++)
                .DisplayOnly()
                .Hidden();
            cfBuilder.AddDoubleColumn(Localizer["anamiktar"], nameof(VerilenTeklifDetayResultModel.smik), i++)
                    .DisplayOnly()
                     .Hidden();
            cfBuilder.AddTextColumn(Localizer["anabirim"], nameof(VerilenTeklifDetayResultModel.sbrm), i++)
                .DisplayOnly()
                .Hidden();
            cfBuilder.AddDoubleColumn(Localizer["anabirimfiyat"], nameof(VerilenTeklifDetayResultModel.sfiyat), i++)
                .DisplayOnly()
                    .Hidden();
            cfBuilder.AddDoubleColumn(Localizer["carpan"], nameof(VerilenTeklifDetayResultModel.sbrmcarp), i++)
                .DisplayOnly()
                 .Hidden();

            cfBuilder.AddTextColumn(Localizer["gtip"], nameof(VerilenTeklifDetayResultModel.a_gtip), i++)
                .DisplayOnly()
                .Hidden();

            cfBuilder.AddTextColumn(Localizer["teslimyeri"], nameof(VerilenTeklifDetayResultModel.a_tesyer), i++)
                .DisplayOnly()
                .Hidden();

            cfBuilder.AddTextColumn(Localizer["gumruktakipno"], nameof(VerilenTeklifDetayResultModel.a_gtno), i++)
                .DisplayOnly()
                .Hidden();
            cfBuilder.AddTextColumn(Localizer["aratoplam"], nameof(VerilenTeklifDetayResultModel.sataratop), i++)
                .DisplayOnly()
                 .Hidden();
            cfBuilder.AddTextColumn(Localizer["teklifgrupid"], nameof(VerilenTeklifDetayResultModel.tekgrupid), i++)
                  .DisplayOnly()
                 .Hidden();

            cfBuilder.AddTextColumn(Localizer["teklifgrup"], nameof(VerilenTeklifDetayResultModel.tekgrupadi), i++)
                  .DisplayOnly()
                 .Hidden();

            cfBuilder.AddDoubleColumn(Localizer["giskyuzde"], nameof(VerilenTeklifDetayResultModel.a_gsisko), i++)
                  .DisplayOnly()
               .Hidden();

            cfBuilder.AddDoubleColumn(Localizer["gisktutari"], nameof(VerilenTeklifDetayResultModel.a_gsiskt), i++)
                 .DisplayOnly()
               .Hidden();

            cfBuilder.AddTextColumn(Localizer["dovizturu"], nameof(VerilenTeklifDetayResultModel.sdovadi), i++)
                 .DisplayOnly()
               .Hidden();
            // The foreign currency unit price excluding tax is editable and routed to
            // ChangeRowField under the name "sdovtutharic".
            cfBuilder.AddDoubleColumn(Localizer["dovizbirimfiyat"], nameof(VerilenTeklifDetayResultModel.sdovtutharic), i++)
                .Hidden()
                .OnChange(async (obj) => { if (obj is VerilenTeklifDetayResultModel row) { await ChangeRowField(row, nameof(row.sdovtutharic)); } });

            cfBuilder.AddTextColumn(Localizer["stoktipi"], nameof(VerilenTeklifDetayResultModel.a_reftip), i++)
                    .DisplayOnly()
                .Hidden();
            cfBuilder.AddIntColumn(Localizer["tur"], nameof(VerilenTeklifDetayResultModel.a_tur), i++)
                 .DisplayOnly()
               .Hidden();
            cfBuilder.AddIntColumn(Localizer["id"], nameof(VerilenTeklifDetayResultModel.a_id), i++)
                .DisplayOnly()
               .Hidden();
            // The VAT-inclusive unit price is handled the same way, under the name "sbrmfykdv".
            cfBuilder.AddDoubleColumn(Localizer["birimfiyatkdvli"], nameof(VerilenTeklifDetayResultModel.sbrmfykdv), i++)
                .Hidden()
                .OnChange(async (obj) => { if (obj is VerilenTeklifDetayResultModel row) { await ChangeRowField(row, nameof(row.sbrmfykdv)); } });

            cfBuilder.AddTextColumn(Localizer["gonderimsekli"], nameof(VerilenTeklifDetayResultModel.a_gnsekil), i++)
                 .Hidden();

            cfBuilder.AddTextColumn(Localizer["gonderimdetayi"], nameof(VerilenTeklifDetayResultModel.a_gndetay), i++)
               .Hidden();


            cfBuilder.AddTextColumn(Localizer["barkod"], nameof(VerilenTeklifDetayResultModel.sbarkod), i++)
                .DisplayOnly()
               .Hidden();
            // Changing the withholding ratio recalculates the row, while the withholding amount
            // column below is only a hidden text field.
            cfBuilder.AddDoubleColumn(Localizer["tevkifatorani"], nameof(VerilenTeklifDetayResultModel.a_kdvtevora), i++)
                 .Hidden()
                   .OnChange((obj) =>
                   {
                       if (obj is VerilenTeklifDetayResultModel row)
                       {
                           KalemHesapla(row);
                       }
                   });

            cfBuilder.AddTextColumn(Localizer["tevkifattutari"], nameof(VerilenTeklifDetayResultModel.a_kdvtevtut), i++)
                 .Hidden();

            // The net unit prices, the amount without VAT, the six stock group texts, the
            // alternative name and the foreign total are hidden and display only.
            cfBuilder.AddDoubleColumn(Localizer["birimnetfiyatvh"], nameof(VerilenTeklifDetayResultModel.netbrmfiyat), i++)
                .DisplayOnly()
                .Hidden();
            cfBuilder.AddDoubleColumn(Localizer["kdvsiztutar"], nameof(VerilenTeklifDetayResultModel.a_kdvsiztut), i++)
                .DisplayOnly()
                .Hidden();

            cfBuilder.AddTextColumn(Localizer["stokgrup"] + " 1", nameof(VerilenTeklifDetayResultModel.a_grup1), i++)
                .DisplayOnly()
                .Hidden();

            cfBuilder.AddTextColumn(Localizer["stokgrup"] + " 2", nameof(VerilenTeklifDetayResultModel.a_grup2), i++)
                .DisplayOnly()
                .Hidden();
            cfBuilder.AddTextColumn(Localizer["stokgrup"] + " 3", nameof(VerilenTeklifDetayResultModel.a_grup3), i++)
                .DisplayOnly()
                .Hidden();
            cfBuilder.AddTextColumn(Localizer["stokgrup"] + " 4", nameof(VerilenTeklifDetayResultModel.a_grup4), i++)
                .DisplayOnly()
                .Hidden();
            cfBuilder.AddTextColumn(Localizer["stokgrup"] + " 5", nameof(VerilenTeklifDetayResultModel.a_grup5), i++)
               .DisplayOnly()
               .Hidden();
            cfBuilder.AddTextColumn(Localizer["stokgrup"] + " 6", nameof(VerilenTeklifDetayResultModel.a_grup6), i++)
                .DisplayOnly()
                .Hidden();

            cfBuilder.AddTextColumn(Localizer["stokalternatifadi"], nameof(VerilenTeklifDetayResultModel.a_aadi), i++)
                .DisplayOnly()
                .Hidden();

            cfBuilder.AddTextColumn(Localizer["stokaciklama"], nameof(VerilenTeklifDetayResultModel.sack), i++)
                .DisplayOnly()
                .Hidden();

            cfBuilder.AddDoubleColumn(Localizer["brnetfiyatvergidahil"], nameof(VerilenTeklifDetayResultModel.a_brmnetfiy), i++)
                .DisplayOnly()
                .Hidden();

            cfBuilder.AddDoubleColumn(Localizer["doviztutarivergiharic"], nameof(VerilenTeklifDetayResultModel.dovtutharic_top), i++)
                .DisplayOnly()
                .Hidden();

            // The project lookup is hidden by default. Its OnSelecting handler acts while the
            // choice is being made, before any separate selection step.
            cfBuilder.AddPageSelectBoxColumn<ProjeModel, List>(Localizer["proje"], nameof(VerilenTeklifDetayResultModel.proje), i++)
             .MinWidth(120)
             .OnSelecting((objRow, objModel) =>
             {
                 var row = objRow as VerilenTeklifDetayResultModel;

                 if (row != null)
                 {
                     // Only a ProjeModel payload is copied. Its description and code go onto the
                     // row so that the project description column can show them without another
                     // lookup.
                     if (objModel.Model is ProjeModel model)
                     {
                         row.proje_aciklama = model.aciklama;
                         row.proje_kod = model.kod;

                     }
                 }
             })
            .Hidden();
            // Shows the description copied onto the row when a project is chosen. It stays as
            // copied until another project is picked.
            cfBuilder.AddTextColumn(Localizer["projeaciklamasi"], nameof(VerilenTeklifDetayResultModel.proje_aciklama), i++)
                 .DisplayOnly()
               .Hidden();



            // Build turns the registered columns into the set the grid uses. Columns added after
            // this call would not be part of it.
            FaturaGridColumns = cfBuilder.Build();
        }
        /// <summary>
        /// The expression body builds a new GridConfig each time the property is read, so changes
        /// made to a returned instance are lost on the next read. The grid shows every row without
        /// paging or sorting, allows single-row selection, and gets this page plus
        /// PageSelectBox_PopupSelectFunctions for its select box popups. EditNewColumnName names
        /// the stock code column for new rows, and InsertKey is off.
        /// </summary>
        GridConfig FaturaGridConfig => new GridConfig()
        {
            Id = "grid-verilen-teklifler",
            Height = "34vh",
            EnablePaging = false,
            EnableSorting = false,
            ShowCommandColumn = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            EditNewColumnName = nameof(VerilenTeklifDetayResultModel.skod),
            SelectBoxPageFunctions = PageSelectBox_PopupSelectFunctions,
            Page = this,
            InsertKey = false,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.SingleRow,
        };
    }
}
