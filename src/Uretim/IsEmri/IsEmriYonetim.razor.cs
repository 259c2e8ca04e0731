/*
 * Code-behind for a page with two grids: a master grid of UretimEmriListModel rows and a detail
 * grid of UretimEmriRotaListResultModel rows. Both grids get their settings from GridConfig and
 * DetGridConfig and their columns from InitializeColumnConfigs. Row context-menu handlers find the
 * current tab layout through TabPageManager and open other pages there, passing the clicked row's
 * id. The print handlers first let the user pick a report type, then fetch the report data before
 * opening the report page. The status handlers write an islem code onto the clicked row and run a
 * grid operation; two of them post the rows to the API and set IsProcesing from the returned Guid
 * list. A timer callback refreshes the detail grid, and a master-grid selection change goes
 * through a virtual hook.
 */
using System.Diagnostics.CodeAnalysis;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Rapor.Service;
using Client.Comps;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.Rapor;
using Client.Pages.Uretim.Form;
using Client.Services;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting;
using DevExpress.Data.Filtering;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriYonetim : ComponentBase, ITabLayoutPage, IDisposable

    {
        /// <summary>
        /// Blazor sets [Inject] properties before the component's lifecycle methods run, and
        /// [NotNull] tells nullable analysis to treat them as non-null when the handlers below read
        /// them.
        /// </summary>
        [Inject, NotNull]
        IStringLocalizer<Resource> Localizer { get; set; }
        [Inject, NotNull]
        TabLayoutManager TabPageManager { get; set; }
        [Inject, NotNull]
        ApiService Api { get; set; }

        /// <summary>
        /// The master grid that every context-menu handler reads rows from, and grid2 is the detail
        /// grid that Tick refreshes.
        /// </summary>
        protected YGrid<UretimEmriListModel> grid;
        protected YGrid<UretimEmriRotaListResultModel> grid2;
        protected bool OprsGridLoading = false;
        CancellationTokenSource _selectionCts = null;

        /// <summary>
        /// Expression-bodied, so each read builds a fresh GridConfig. The master grid uses virtual
        /// scrolling instead of paging and allows multiple selection, which
        /// ContextMenu_IhtiyacListClick depends on.
        /// </summary>
        protected GridConfig GridConfig => new()
        {
            Id = "grid-isemri-ara",
            Height = "50vh",
            EnablePaging = false,
            EnableVirtualScrolling = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = GridSelectionMode.Multiple
        };

        /// <summary>
        /// Same settings as GridConfig apart from Id and Height, plus inline-row editing; the
        /// detail text columns that declare custom editors below are the editable ones.
        /// </summary>
        protected GridConfig DetGridConfig => new()
        {
            Id = "grid-isemri-ara-detay",
            Height = "40rem",
            EnablePaging = false,
            EnableVirtualScrolling = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = GridSelectionMode.Multiple,
            EditMode = GridEditMode.InlineRow
        };

        /// <summary>
        /// Builds the master column set into GridColumns, then the detail column set into
        /// DetGridColumns. Columns appear in the order they are added here, and columns marked
        /// Hidden start invisible.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builderMst = new GridColumnsBuilder();
            // Post-increment gives each column the next index in declaration order: durum gets 0,
            // uretim_no gets 1, and the last master column, dokuman_izleme_no, gets 41.
            int colIndex = 0;

            builderMst.AddReadOnlyColumn(Localizer["durum"], "durum", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .CustomDisplay(DurumTemplate);

            builderMst.AddReadOnlyColumn(Localizer["uretimno"], "uretim_no", colIndex++)
                .Width("auto")
                .MinWidth(50);

            builderMst.AddReadOnlyColumn(Localizer["tarih"], "tarih", colIndex++)
                .Width("auto")
                .MinWidth(50);

            builderMst.AddReadOnlyColumn(Localizer["uretimaciklamasi"], "aciklama", colIndex++)
                .Width("auto")
                .MinWidth(120);

            builderMst.AddReadOnlyColumn(Localizer["belgeno"], "belge_no", colIndex++)
                .Width("auto")
                .MinWidth(50);

            builderMst.AddReadOnlyColumn(Localizer["uretimmiktari"], "mamul_miktar", colIndex++)
                .Width("auto")
                .MinWidth(50);

            builderMst.AddReadOnlyColumn(Localizer["statu"], "statu_aciklama", colIndex++)
                .Width("auto")
                .MinWidth(50);

            // This hidden column and the later geneltoplam column both read the genel_toplam
            // field.
            builderMst.AddReadOnlyColumn(Localizer["operasyonislem"], "genel_toplam", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["maldagitim"], "f12", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            // Day-first date with 24-hour time; the bitistarihi column below uses the same
            // pattern.
            builderMst.AddReadOnlyColumn(Localizer["baslamatarihi"], "son_baslangic_tarih", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Format("dd.MM.yyyy HH:mm");

            builderMst.AddReadOnlyColumn(Localizer["bitistarihi"], "son_bitis_tarih", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Format("dd.MM.yyyy HH:mm");

            builderMst.AddReadOnlyColumn(Localizer["uretimsuresi"], "uretim_sure", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .CustomDisplay(UretimSureTemplate);

            builderMst.AddReadOnlyColumn(Localizer["planlamadurumu"], "_plan_durumu", colIndex++)
                .Width("auto")
                .MinWidth(50);

            builderMst.AddReadOnlyColumn(Localizer["termintarihi"], "termin_tarih", colIndex++)
                .Width("auto")
                .MinWidth(50);

            builderMst.AddReadOnlyColumn(Localizer["mamulkodu"], "mamul_kod", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["tamamlananmiktar"], "tamamlanan_miktar", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["mamulaciklamasi"], "mamul_aciklama", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["recetekodu"], "recete_id", colIndex++)
                .Width("auto")
                .MinWidth(50);

            builderMst.AddReadOnlyColumn(Localizer["teklifno"], "teklif_id", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["malzemetoplami"], "malzeme_toplam", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["masraftoplami"], "masraf_toplam", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["birimtoplami"], "mamul_birim_fiyati", colIndex++)
               .Width("auto")
               .MinWidth(50)
               .Hidden()
               .AlignRight();

            builderMst.AddReadOnlyColumn(Localizer["toplam"], "toplam", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["ekmaliyet"], "ek_maliyet", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["geneltoplam"], "genel_toplam", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["doviz1toplam"], "doviz_tutar", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden()
                .AlignRight();

            builderMst.AddReadOnlyColumn(Localizer["doviz2toplam"], "doviz2_tutar", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden()
                .AlignRight();

            builderMst.AddReadOnlyColumn(Localizer["sube"], "sube_id", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["sarfvefireambari"], "fire_ambar", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["uretimdengirisambari"], "uretim_ambar", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["siparisno"], "siparis_no", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["musterisiparisno"], "cari_siparis_no", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["cari"], "cari_id", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["cariadi"], "cari_ad", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["carikodu"], "cari_kod", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            // The first two special-code headers share the ozelkod resource key with a " 1" or "
            // 2" suffix, while the third header has its own key, ozelkod3.
            builderMst.AddReadOnlyColumn(Localizer["ozelkod"] + " 1", "ozel_kod1", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["ozelkod"] + " 2", "ozel_kod2", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["ozelkod3"], "ozel_kod3", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["ekaciklama"], "ek_aciklama", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["depokontrol"], "ambar_kontrol_akpas", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["uretimturu"], "uretim_turu", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderMst.AddReadOnlyColumn(Localizer["dokumanizlemeno"], "dokuman_izleme_no", colIndex++)
               .Width("auto")
               .MinWidth(50)
               .Hidden();

            // The master set is built before the detail builder starts, so the two column lists
            // stay separate.
            GridColumns = builderMst.Build();

            // colIndex is not reset here, so the detail indexes continue from the master count:
            // operasyon_sira gets 42, operasyon_adi gets 43, and so on.
            var builderDet = new GridColumnsBuilder();

            // Sort index 0 makes operasyon_sira the primary ascending sort of the detail grid, and
            // the "D" format shows it as a whole number.
            builderDet.AddReadOnlyColumn(Localizer["siranumber"], "operasyon_sira", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Format("D")
                .SortOrder(GridColumnSortOrder.Asc)
                .SortIndex(0);

            builderDet.AddReadOnlyColumn(Localizer["operasyon"], "operasyon_adi", colIndex++)
                .Width("auto")
                .MinWidth(50).Hidden();

            builderDet.AddReadOnlyColumn(Localizer["operasyonkod"], "operasyon_kod", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            builderDet.AddReadOnlyColumn(Localizer["istasyonkodu"], "istasyon_kod", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden();

            // This column and suresayac further down both read the sure field, shown through
            // different display templates.
            builderDet.AddReadOnlyColumn(Localizer["operasyonsuresi"], "sure", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .CustomDisplay(OperasyonSureTemplate);

            // The detail columns added with AddTextColumn carry custom editors for inline-row
            // editing. The AddReadOnlyColumn ones only display their values.
            builderDet.AddTextColumn(Localizer["istasyon"], "istasyon_adi", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .CustomEditor(IstasyonEditTemplate);

            // The hidden makineler column and the last aciklama column both read the aciklama
            // field.
            builderDet.AddTextColumn(Localizer["makineler"], "aciklama", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden()
                .CustomDisplay(MakinelerTemplate)
                .CustomEditor(MakinelerEditTemplate);

            builderDet.AddTextColumn(Localizer["operator"], "operator_id", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .Hidden()
                .CustomDisplay(OperatorTemplate)
                .CustomEditor(OperatorEditTemplate);

            builderDet.AddReadOnlyColumn(Localizer["aktifislemsuresi"], "aktif_sure", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .CustomDisplay(AktifSureTemplate);

            builderDet.AddReadOnlyColumn(Localizer["pasifislemsuresi"], "pasif_sure", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .CustomDisplay(PasifSureTemplate);

            builderDet.AddReadOnlyColumn(Localizer["karsilastirmadk"], "sure_kasilastirma", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .CustomDisplay(SureKarsilastirmaTemplate);

            builderDet.AddReadOnlyColumn(Localizer["suresayac"], "sure", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .CustomDisplay(SureSayacTemplate);

            builderDet.AddTextColumn(Localizer["operasyondurumu"], "durum", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .CustomDisplay(OperasyonDurumTemplate)
                .CustomEditor(OperasyonDurumEditTemplate);

            builderDet.AddTextColumn(Localizer["islem"], "islem", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .CustomDisplay(IslemTemplate)
                .CustomEditor(IslemEditTemplate);

            builderDet.AddReadOnlyColumn(Localizer["durmaadedi"], "durma_adedi", colIndex++)
               .Width("auto")
               .MinWidth(50);

            builderDet.AddTextColumn(Localizer["statu"], "statu_aciklama", colIndex++)
                .Width("auto")
                .MinWidth(50)
                .CustomEditor(StatuEditTemplate);

            builderDet.AddReadOnlyColumn(Localizer["aciklama"], "aciklama", colIndex++)
               .Width("auto")
               .MinWidth(50);

            // Both builders finish before this method returns, so GridColumns and DetGridColumns
            // are set together.
            DetGridColumns = builderDet.Build();
        }

        RaporSelectComponent RaporSelectComponent;

        Popup recetePopup;
        GridViewTemplate gridViewTemplate;
        ExcelImport excelPopup;

        /// <summary>
        /// Tick takes a single object argument, which matches the System.Threading.TimerCallback
        /// signature.
        /// </summary>
        System.Threading.Timer timer;

        GridView grid3;
        MessageBox MessageBox;
        QuavinexOperasyonDurumSecimleri durumSecimleri;
        bool error;

        /// <summary>
        /// System.Threading.Timer runs its callback on a thread-pool thread, so the refresh is sent
        /// to the component's dispatcher through InvokeAsync. The returned task is discarded so the
        /// timer thread does not wait, and while grid2 is still null the call does nothing.
        /// </summary>
        protected virtual void Tick(object a)
        {
            _ = InvokeAsync(() => grid2?.RefreshGrid());
        }

        #region Events

        /// <summary>
        /// Forwards the selected master-row object unchanged to the overridable loading hook.
        /// </summary>
        protected virtual async Task Grid1_SelectedDataItemChanged(object obj)
        {
            await GetOprsListWithGrid1Selected(obj);
        }

        /// <summary>
        /// In this class the hook finishes at once without reading obj. Because it is virtual, a
        /// derived page can override it to fill the detail grid.
        /// </summary>
        protected virtual async Task GetOprsListWithGrid1Selected(object obj)
        {
            await Task.CompletedTask;

        }

        #endregion

        #region ContextMenu

        /// <summary>
        /// Adding from the context menu does the same thing as the page's new button.
        /// </summary>
        protected virtual async Task ContextMenu_EkleClick()
        {
            await ClickNewButton();
        }

        /// <summary>
        /// If the row at index is not a UretimEmriListModel, item is null and the edit page opens
        /// with id 0.
        /// </summary>
        protected virtual async Task ContextMenu_DegistirClick(int index)
        {
            var item = grid?.GetDataItem(index) as UretimEmriListModel;

            // Opens nothing when there is no current tab layout. The same check guards every
            // page-opening handler below.
            TabPageLayout tabLayout = TabPageManager.GetTabLayout();
            if (tabLayout is not null)
            {
                await tabLayout.OpenPage<IsEmriKayit>(("id", item?.id ?? 0));
            }
        }

        /// <summary>
        /// Opens the copy page with the row id (0 when the row cannot be read) and a fixed tur of
        /// "1".
        /// </summary>
        protected virtual async Task ContextMenu_KopyalaClick(int index)
        {
            var item = grid?.GetDataItem(index) as UretimEmriListModel;

            TabPageLayout tabLayout = TabPageManager.GetTabLayout();
            if (tabLayout is not null)
            {
                await tabLayout.OpenPage<IsEmriKopya>(("id", item?.id ?? 0), ("tur", "1"));
            }
        }

        /// <summary>
        /// Opens the same page with the same id rule as ContextMenu_DegistirClick.
        /// </summary>
        protected virtual async Task ContextMenu_InceleClick(int index)
        {
            var item = grid?.GetDataItem(index) as UretimEmriListModel;

            TabPageLayout tabLayout = TabPageManager.GetTabLayout();
            if (tabLayout is not null)
            {
                await tabLayout.OpenPage<IsEmriKayit>(("id", item?.id ?? 0));
            }
        }

        /// <summary>
        /// Works on the grid's selected rows, not a clicked index. All selected ids go to the needs
        /// page as one list, and an empty list is sent when grid is null.
        /// </summary>
        protected virtual async Task ContextMenu_IhtiyacListClick()
        {
            var item = grid?.GetSelectedDatas<UretimEmriListModel>() ?? new List<UretimEmriListModel>();

            TabPageLayout tabLayout = TabPageManager.GetTabLayout();
            if (tabLayout is not null)
            {
                await tabLayout.OpenPage<Client.Pages.Uretim.Listeler.IhtiyacListesi>(("id",
                    item.Select(l => l.id).ToList()));
            }
        }

        /// <summary>
        /// Expects the row at index to be a UretimEmriListModel, because item.id is read without a
        /// null fallback.
        /// </summary>
        protected virtual async Task ContextMenu_PaketlemeClick(int index)
        {
            var item = grid?.GetDataItem(index) as UretimEmriListModel;

            TabPageLayout tabLayout = TabPageManager.GetTabLayout();
            if (tabLayout is not null)
            {
                await tabLayout.OpenPage<PaketlemeForm>(("id", item.id));
            }
        }

        /// <summary>
        /// Same precondition as the packaging handler: item.id is read directly.
        /// </summary>
        protected virtual async Task ContextMenu_ResimClick(int index)
        {
            var item = grid?.GetDataItem(index) as UretimEmriListModel;

            TabPageLayout tabLayout = TabPageManager.GetTabLayout();
            if (tabLayout is not null)
            {
                await tabLayout.OpenPage<IsEmriResim>(("id", item.id));
            }
        }

        /// <summary>
        /// The user picks the report type before any data is requested. The report data is then
        /// fetched for this row's id through a synchronous Api.Send call.
        /// </summary>
        protected virtual async Task ContextMenu_YazdirClick(int index)
        {

            // getin the raw data from the grid
            var item = grid?.GetDataItem(index) as UretimEmriListModel;
            // Stops before showing the report picker when the index does not resolve to a row.
            if (item is null) return;

            // late the user choice the report type
            Client.Comps.RaporSelectComponent.ReportSelectPopupResult SelectResult = await RaporSelectComponent?.Init((int)TableNumarator.UretimFisi);

            // get the report data
            var response = Api.Send<QUAVINEXModels.Models.Rapor.UretimFisiRaporu>(Utilities.EndPoints.UretimFisRaporuGet, ("id", item.id.ToString()));

            // Continues only on HTTP 200. Any other status ends the handler without opening a page
            // or showing a message here.
            if (response.Status == System.Net.HttpStatusCode.OK)
            {
                // Success is decided by comparing the DURUM text with the message for
                // NUMARATOR.Basarili. A null Response fails this check through the
                // null-conditional access.
                if (response.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                {
                    TabPageLayout tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout is not null)
                    {
                        // The report page gets a one-element list. A null ICERIK is replaced by a
                        // default-constructed report, so the list always holds exactly one item.
                        await tabLayout.OpenPage<RaporAc>(("DataSource", new List<QUAVINEXModels.Models.Rapor.UretimFisiRaporu> { response.Response.ICERIK ?? new() { } }), ("SelectResult", SelectResult), ("Type", typeof(QUAVINEXModels.Models.Rapor.UretimFisiRaporu)));
                    }
                }
            }

        }

        /// <summary>
        /// Follows the same flow as ContextMenu_YazdirClick, but uses the UretimOperasyonFisi table
        /// number, the operation report endpoint and the UretimOperasyonFisiRaporu type.
        /// </summary>
        protected virtual async Task ContextMenu_OperasyonYazdirClick(int index)
        {
            // getin the raw data from the grid
            var item = grid?.GetDataItem(index) as UretimEmriListModel;
            if (item is null) return;

            // late the user choice the report type
            Client.Comps.RaporSelectComponent.ReportSelectPopupResult SelectResult = await RaporSelectComponent?.Init((int)TableNumarator.UretimOperasyonFisi);

            // get the report data
            var response = Api.Send<QUAVINEXModels.Models.Rapor.UretimOperasyonFisiRaporu>(Utilities.EndPoints.UretimOperasyonFisRaporuGet, ("id", item.id.ToString()));

            if (response.Status == System.Net.HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                {
                    TabPageLayout tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout is not null)
                    {
                        await tabLayout.OpenPage<RaporAc>(("DataSource", new List<QUAVINEXModels.Models.Rapor.UretimOperasyonFisiRaporu> { response.Response.ICERIK ?? new() { } }), ("SelectResult", SelectResult), ("Type", typeof(QUAVINEXModels.Models.Rapor.UretimOperasyonFisiRaporu)));
                    }
                }
            }

        }

        /// <summary>
        /// Selects every row in the master grid.
        /// </summary>
        protected virtual async Task ContextMenu_HepsiniSecClick(RowContextMenuItemTemplateContext context)
        {
            await grid?.SelectAllAsync();
        }

        /// <summary>
        /// Clears the master grid's selection.
        /// </summary>
        protected virtual async Task ContextMenu_HepsiniSecmeClick(RowContextMenuItemTemplateContext context)
        {
            await grid?.DeselectAllAsync();
        }

        /// <summary>
        /// The four status handlers share one pattern. Each clears the selection, writes an islem
        /// code onto the clicked row's data item (1 here, then 2, 3 and 4 in the handlers below)
        /// and runs a grid operation on the items the grid passes in.
        /// </summary>
        protected virtual async Task ContextMenu_BaslatClick(RowContextMenuItemTemplateContext context)
        {
            await grid?.DeselectAllAsync();
            context.DataItem.SetValue("islem", 1);

            await grid.ExecuteOperationAsync(
                    async items =>
                    {
                        var datasBasari = items
                            .Cast<UretimEmriListModel>()
                            .ToList();

                        // Sends every passed item to UretimEmriUpdateIslem. The reply's ICERIK is
                        // read as the list of CheckSession Guids to flag.
                        var response = Api.Send<List<Guid>>(
                            Utilities.EndPoints.UretimEmriUpdateIslem,
                            items.Cast<QUAVINEXModels.Models.Api.UretimEmriListModel>().ToList());

                        // Dönüş değeri Guid listesi ise işaretle
                        if (response.Response is var guidsku && guidsku is not null)
                        {
                            // A HashSet gives constant-time lookups for each row. A null ICERIK
                            // becomes an empty set, which clears IsProcesing on every row.
                            var hashed = new HashSet<Guid>(guidsku.ICERIK ?? new());

                            foreach (var item in datasBasari)
                            {
                                // Rows whose CheckSession is in the reply are flagged. For
                                // example, a reply of {A} sets row A to true and row B to false.
                                item.IsProcesing = hashed.Contains(item.CheckSession);
                            }
                        }

                        // The selection is cleared again after the update, so the selection is
                        // empty when the operation finishes.
                        await grid.DeselectAllAsync();

                        return datasBasari;

                    });
        }

        /// <summary>
        /// Only rows with IsProcesing false take part. When there are none, the callback returns
        /// null without calling the API.
        /// </summary>
        protected virtual async Task ContextMenu_DurdurClick(RowContextMenuItemTemplateContext context)
        {
            await grid?.DeselectAllAsync();
            context.DataItem.SetValue("islem", 2);

            await grid.ExecuteOperationAsync(
                    async items =>
                    {
                        var origListItems = items
                            .Cast<UretimEmriListModel>()
                            .Where(t => t.IsProcesing == false)
                            .ToList();

                        // This early return skips both the request and the second deselect.
                        if (origListItems.Count <= 0) return null!;

                        // The request carries every passed item, but only the rows filtered above
                        // get updated afterwards.
                        var response = Api.Send<List<Guid>>(
                            Utilities.EndPoints.UretimEmriUpdateIslem,
                            items.Cast<UretimEmriListModel>().ToList());

                        if (response.Response is var guidsku && guidsku is not null)
                        {
                            var hashed = new HashSet<Guid>(guidsku.ICERIK ?? new());

                            foreach (var item in origListItems)
                            {
                                // This is the inverse of the start handler: listed rows become
                                // false and unlisted ones true. For example, a reply of {A} sets
                                // row A to false and row B to true.
                                item.IsProcesing = !hashed.Contains(item.CheckSession);
                            }
                        }
                        await grid.DeselectAllAsync();

                        return origListItems;
                    });
        }

        /// <summary>
        /// Sends no request from the callback. It casts the items, clears the selection and returns
        /// them, with islem set to 3 beforehand.
        /// </summary>
        protected virtual async Task ContextMenu_TamamlandiClick(RowContextMenuItemTemplateContext context)
        {
            await grid?.DeselectAllAsync();
            context.DataItem.SetValue("islem", 3);

            await grid.ExecuteOperationAsync(
                    async items =>
                    {
                        var datasBasari = items
                            .Cast<UretimEmriListModel>()
                            .ToList();

                        await grid.DeselectAllAsync();

                        return datasBasari;
                    });

        }

        /// <summary>
        /// Same as the completion handler, with islem set to 4 beforehand. The items are returned
        /// without an API call.
        /// </summary>
        protected virtual async Task ContextMenu_IptalClick(RowContextMenuItemTemplateContext context)
        {
            await grid?.DeselectAllAsync();
            context.DataItem.SetValue("islem", 4);

            await grid.ExecuteOperationAsync(
                    async items =>
                    {
                        var datasBasari = items
                            .Cast<UretimEmriListModel>()
                            .ToList();

                        await grid.DeselectAllAsync();

                        return datasBasari;
                    });

        }
        #endregion

        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;

    }
}
