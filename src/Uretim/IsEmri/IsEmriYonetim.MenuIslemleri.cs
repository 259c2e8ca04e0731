/*
 * Loads the work order list through the grid's filters after the first render. Toolbar, dropdown
 * and context clicks become server calls on the selected orders, and each ends in a list reload.
 * Selection comes from SeciliEmirler, which prefers the grid's multi-selection and falls back to
 * the single selected row. Picks made on popup list pages come back through
 * PageSelectBox_PopupSelectFunctions: callers fill it before opening the page, and
 * OnPopupItemSelected drains it once. Operation rows edited in the detail grid are saved one at a
 * time through OprsChanged.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Newtonsoft.Json;

namespace Client.Pages.Uretim.IsEmri
{
    /// <summary>
    /// The work order board's start-up, the list load, the toolbar and menu actions, the status
    /// changes and the cell templates the column setup names (they are the templates of the
    /// other pieces).
    /// </summary>
    public partial class IsEmriYonetim
    {
        /// <summary>
        /// A list page opened from one of the board's pickers hands its row back here; the pickers
        /// registered their callbacks in PageSelectBox_PopupSelectFunctions.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            // Callbacks run in registration order, and each is awaited before the next.
            foreach (var item in PageSelectBox_PopupSelectFunctions)
            {
                await item.Invoke(data);
            }
            // Clearing after the run means each registered callback fires for one pick only; a
            // later pick with no new registration does nothing.
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        public async Task ClearPopupSelectedFunctions()
        {
            // Drops the pending callbacks without running them.
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        [Inject] Client.Services.MessageBoxManager messageBoxManagerEk { get; set; }

        ToastProvider Toast;
        DxContextMenu FooterAddContextMenu_FaturaOlustur;
        bool UretimDropDownOpen;
        bool YalinUretimDropDownOpen;

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool FromPopup { get; set; }
        public bool SinglePage => true;

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }

        RenderFragment<TabPageLayoutFooterCreatingContext> ff => FooterToolbar;

        /// <summary>
        /// Each name used by the column setup points at a shared item template. The edit and
        /// display variants of makineler, operator, durum and islem all render with the same
        /// template.
        /// </summary>
        RenderFragment<object> DurumTemplate => UretimDurumItemTemplate;
        RenderFragment<object> UretimSureTemplate => UretimSureItemTemplate;
        RenderFragment<object> OperasyonSureTemplate => OperasyonSureItemTemplate;
        RenderFragment<object> IstasyonEditTemplate => IstasyonItemTemplate;
        RenderFragment<object> MakinelerTemplate => MakinelerItemTemplate;
        RenderFragment<object> MakinelerEditTemplate => MakinelerItemTemplate;
        RenderFragment<object> OperatorTemplate => OperatorItemTemplate;
        RenderFragment<object> OperatorEditTemplate => OperatorItemTemplate;
        RenderFragment<object> AktifSureTemplate => GecenSureItemTemplate;
        RenderFragment<object> PasifSureTemplate => DurmaSuresiItemTemplate;
        RenderFragment<object> SureKarsilastirmaTemplate => KasilastirmaSuresiItemTemplate;
        RenderFragment<object> SureSayacTemplate => DetaySuresiItemTemplate;
        RenderFragment<object> OperasyonDurumTemplate => DurumItemTemplate;
        RenderFragment<object> OperasyonDurumEditTemplate => DurumItemTemplate;
        RenderFragment<object> IslemTemplate => IslemItemTemplate;
        RenderFragment<object> IslemEditTemplate => IslemItemTemplate;
        RenderFragment<object> StatuEditTemplate => StatuItemTemplate;

        protected override async Task OnInitializedAsync()
        {
            await Init();
            // Statuses of kind 1 are loaded once, after Init, and kept in UretimStatuList.
            UretimStatuList = GetStatuList(1);
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The list waits for the first render because the gridViewTemplate reference,
                // whose filters the request uses, is only assigned once the component has
                // rendered.
                await RefreshList();
            }
        }

        private async Task loadFilterState()
        {
            await Task.CompletedTask;
        }

        /// <summary>
        /// Seconds as h:mm:ss; a day or more is shown with its day count in front.
        /// </summary>
        private string GetTimeFormat(TimeSpan sure)
        {
            // Days are written separately because hh shows only the hours within a day. For
            // example, 1 day 2 h 3 min 4 s gives "1g 02:03:04", while 45 minutes gives "00:45:00".
            return sure.Days > 0 ? $"{sure.Days}g {sure:hh\\:mm\\:ss}" : sure.ToString(@"hh\:mm\:ss");
        }

        private List<UretimEmriStatuModel> GetStatuList(int tur)
        {
            var response = Api.Send<List<UretimEmriStatuModel>>(EndPoints.UretimStatuGetList, ("tur", tur.ToString()));
            if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                // Both a failure and a null ICERIK give an empty list, so callers never get null.
                return response.Response.ICERIK ?? new();
            }
            return new();
        }

        protected virtual async Task RefreshList()
        {
            // Before the grid template exists, an empty filter object is serialised and sent.
            var filters = gridViewTemplate?.GetFilters() ?? new();
            var response = Api.Send<List<UretimEmriListModel>>(EndPoints.UretimEmriGetListWithFilters, ("filtre", JsonConvert.SerializeObject(filters)));
            if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                // On failure the previous rows stay in place and only the error toast appears.
                UretimEmriDataSource = response.Response.ICERIK ?? new();
            }
            else
            {
                Toast?.ShowError(Localizer["verilergetirilemedi lutfensonradantekrardeneyiniz"] + " " + response.Response?.MESAJ);
            }

            // The operation detail grid is emptied on every reload, so it never shows operations
            // of an order the new list may not select.
            OprsDetDataSource = new();
            // InvokeAsync keeps the re-render on the renderer's context when this runs from event
            // handlers and callbacks.
            await InvokeAsync(StateHasChanged);
        }

        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // Only rows whose item is a work order open the editor; other indexes are ignored.
            if (grid?.GetDataItem(e.VisibleIndex) is UretimEmriListModel)
            {
                await ContextMenu_DegistirClick(e.VisibleIndex);
            }
        }

        protected virtual async Task ClickNewButton()
        {
            var tabLayout = TabPageManager.GetTabLayout();
            if (tabLayout is not null)
            {
                // An id of 0 opens the record page empty, for a new order.
                await tabLayout.OpenPage<IsEmriKayit>(("id", 0));
            }
        }

        protected virtual async Task ClickUpdateButton()
        {
            if (grid?.SelectedDataItem is UretimEmriListModel item)
            {
                var tabLayout = TabPageManager.GetTabLayout();
                if (tabLayout is not null)
                {
                    await tabLayout.OpenPage<IsEmriKayit>(("id", item.id));
                }
            }
            else
            {
                Toast?.ShowWarning(Localizer["lutfenbirkayitseciniz"]);
            }
        }

        protected virtual async Task DeleteSelectedItems()
        {
            var selected = SeciliEmirler();
            if (selected.Count == 0)
            {
                Toast?.ShowWarning(Localizer["lutfenbirkayitseciniz"]);
                return;
            }

            // One confirmation covers the whole selection.
            var answer = await MessageBox.ShowQuestion(Localizer["silmekistediginizeeminyemisiniz"], "Soru");
            if (answer != DialogResult.Yes)
                return;

            // Each order is deleted with its own request, and a failure shows a toast while the
            // loop goes on. With three selected and the second failing, the requests for the first
            // and third are still sent.
            foreach (var item in selected)
            {
                var response = Api.Send<bool>(EndPoints.UretimEmriDelete, ("id", item.id.ToString()));
                if (response.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    Toast?.ShowError(Localizer["silmeislemisirasisindibirhataolustu"] + " " + response.Response?.MESAJ);
                }
            }

            // The list is reloaded once, after all the requests.
            await RefreshList();
        }

        private List<UretimEmriListModel> SeciliEmirler()
        {
            // Multi-selection wins; with none, the single selected row is used, and with no grid
            // the list is empty.
            var selected = grid?.SelectedDataItems?.OfType<UretimEmriListModel>().ToList() ?? new();
            if (selected.Count == 0 && grid?.SelectedDataItem is UretimEmriListModel item)
            {
                selected.Add(item);
            }
            return selected;
        }

        /// <summary>
        /// Sends the chosen status action (or the status id) for the given work order, then reloads
        /// the list. Without a work order nothing is sent.
        /// </summary>
        private async Task UretimEmriDurumChange(OPERASYON_BUTTONS? buton, object item, int? statu)
        {
            if (item is not UretimEmriListModel emir)
            {
                Toast?.ShowWarning(Localizer["lutfenbirkayitseciniz"]);
                return;
            }

            // A null button sends an empty durum and a null status sends an empty statu, so a call
            // carries either an action or a status id, as the callers pass them.
            var response = Api.Send<bool>(EndPoints.UretimEmriUpdateDurum,
                ("id", emir.id.ToString()),
                ("durum", ((int?)buton)?.ToString() ?? ""),
                ("statu", statu?.ToString() ?? ""));
            if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);
            }
            else
            {
                Toast?.ShowError(Localizer["islemsirasindahataolustu"] + " " + response.Response?.MESAJ);
            }

            // Each call reloads the list, so changing N orders reloads it N times.
            await RefreshList();
        }

        private async Task SeciliEmirlerDurum(OPERASYON_BUTTONS buton)
        {
            // The dropdown is closed before any check, so it also closes when nothing is selected.
            UretimDropDownOpen = false;
            var selected = SeciliEmirler();
            if (selected.Count == 0)
            {
                Toast?.ShowWarning(Localizer["lutfenbirkayitseciniz"]);
                return;
            }
            foreach (var item in selected)
            {
                await UretimEmriDurumChange(buton, item, null);
            }
        }

        protected virtual Task UretimDropDownBaslat_Clicked() => SeciliEmirlerDurum(OPERASYON_BUTTONS.BASLAT);
        protected virtual Task UretimDropDownDurdur_Clicked() => SeciliEmirlerDurum(OPERASYON_BUTTONS.DURDUR);
        protected virtual Task UretimDropDownTamamlandi_Clicked() => SeciliEmirlerDurum(OPERASYON_BUTTONS.TAMAMLA);
        protected virtual Task UretimDropDownGeriAl_Clicked() => SeciliEmirlerDurum(OPERASYON_BUTTONS.TEKRAR_AC);
        protected virtual Task UretimDropDownIptal_Clicked() => SeciliEmirlerDurum(OPERASYON_BUTTONS.IPTAL);

        protected virtual async Task UretimDropDownStatuChange_Clicked(int statu)
        {
            // Unlike the action items, an empty selection here sends nothing and shows no warning,
            // and the dropdown is left as it is.
            foreach (var item in SeciliEmirler())
            {
                await UretimEmriDurumChange(null, item, statu);
            }
        }

        protected virtual async Task UretimPlanDurumu_Clicked(int planDurumu)
        {
            // Plan states are sent one order at a time; failures are reported and the list is
            // reloaded once at the end.
            foreach (var item in SeciliEmirler())
            {
                var response = Api.Send<bool>(EndPoints.UretimEmriUpdatePlan, ("id", item.id.ToString()), ("plan_durumu", planDurumu.ToString()));
                if (response.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    Toast?.ShowError(Localizer["islemsirasindahataolustu"] + " " + response.Response?.MESAJ);
                }
            }
            await RefreshList();
        }

        protected virtual async Task UretimDropDownRecete_Clicked()
        {
            // Nothing happens until the recipe popup reference is set.
            if (recetePopup != null)
            {
                await recetePopup.Show();
            }
        }

        /// <summary>
        /// The lean production menu opens screens of other areas by their full class name, as the
        /// menu does.
        /// </summary>
        private async Task YalinUretimSayfasi(string sinifAdi)
        {
            YalinUretimDropDownOpen = false;
            // Only types in this component's own assembly are found; an unknown name does nothing.
            var tip = GetType().Assembly.GetType(sinifAdi);
            var tabLayout = TabPageManager.GetTabLayout();
            if (tip is null || tabLayout is null)
                return;

            // OpenPage is found by reflection because the page type is known only as a string. The
            // overload picked is the generic one whose single parameter is a (string, object)
            // array; if no such overload exists, First throws.
            var openPage = typeof(TabPageLayout).GetMethods().First(m => m.Name == nameof(TabPageLayout.OpenPage) && m.IsGenericMethodDefinition
                && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof((string, object)[]));
            // An empty parameter array opens the page with no parameters, and the returned object
            // is awaited as a Task.
            await (Task)openPage.MakeGenericMethod(tip).Invoke(tabLayout, new object[] { Array.Empty<(string, object)>() });
        }

        protected virtual Task YalinUretimDropDownSatisFaturalari_Clicked() => YalinUretimSayfasi("Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni");
        protected virtual Task YalinUretimDropDownSatisSiparisleri_Clicked() => YalinUretimSayfasi("Client.Pages.SatisDagitim.Siparis.AlinanSiparisler");
        protected virtual Task YalinUretimDropDownProjeKayitlari_Clicked() => YalinUretimSayfasi("Client.Pages.ProjeYonetimi.ProjeHesapEkstresi");
        protected virtual Task YalinUretimDropDownERPSiparisKontrol_Clicked() => YalinUretimSayfasi("Client.Pages.Siparis.SiparisYonetim");

        protected virtual Task ClickIhtiyacListButton() => ContextMenu_IhtiyacListClick();

        protected virtual async Task ClickOperasyonButton()
        {
            // Without a selected work order the click does nothing.
            if (grid?.SelectedDataItem is UretimEmriListModel item)
            {
                await GetOprsListWithGrid1Selected(item);
            }
        }

        /// <summary>
        /// Opens the received orders as a popup in their production mode (SiparistenUretim); the
        /// orders chosen there come back through SendPopupData and are made into work orders.
        /// </summary>
        protected virtual async Task ClickedSiparistenUretimOlustur()
        {
            var tabLayout = TabPageManager.GetTabLayout();
            if (tabLayout is null)
                return;
            // The callback is registered before the page opens so it is in place when the pick
            // comes back; data of any other type is ignored.
            PageSelectBox_PopupSelectFunctions.Add(async veri =>
            {
                if (veri is List<AlinanSiparisListResultModel> siparisler)
                    await SiparistenUretimOlustur(siparisler);
            });
            await tabLayout.OpenPage<Client.Pages.SatisDagitim.Siparis.AlinanSiparisler>(this, true, ("SiparistenUretim", (object)true));
        }

        private async Task OprsChanged(UretimEmriRotaListResultModel model, bool istasyonDegisti = false)
        {
            // The whole row model is sent; on failure an error is shown, but the local edits stay
            // on the row.
            var response = Api.Send<bool>(EndPoints.UretimEmriOprsDetUpdate, model);
            if (response.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                Toast?.ShowError(Localizer["islemsirasindahataolustu"] + " " + response.Response?.MESAJ);
            }
            // A station change empties the row's machine and operator lists after the update
            // request has been sent.
            if (istasyonDegisti)
            {
                model.makineler = new();
                model.operatorler = new();
            }
            await Task.CompletedTask;
        }

        private async Task OprsDurumChanged(int durum, UretimEmriRotaListResultModel model)
        {
            // The row's status is updated in place, and the save is sent even when the value did
            // not change.
            if (model.durum != durum)
            {
                model.durum = durum;
            }
            await OprsChanged(model);
        }

        private async Task MakineSelected(UretimEmriRotaListResultModel model, List<MakineModel> makineler)
        {
            // The picked machines replace the row's list outright, keeping only id and name, so an
            // empty pick clears it.
            model.makineler = makineler.Select(l => new UretimEmriRotaListResultModel.Makine() { makine_id = l.id, makine_adi = l.adi }).ToList();
            await OprsChanged(model);
        }

        private async Task OperatorSelected(UretimEmriRotaListResultModel model, List<OperatorModel> operatorler)
        {
            // Operators replace the row's list the same way, keeping only id and name.
            model.operatorler = operatorler.Select(l => new UretimEmriRotaListResultModel.Operator() { operator_id = l.id, operator_adi = l.adi }).ToList();
            await OprsChanged(model);
        }
    }
}
