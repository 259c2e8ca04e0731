/*
 * Project list page, shown as a single tab (SinglePage) or, with FromPopup set, as a picker. After
 * the first render it loads every project into DataSource in one synchronous call and rerenders.
 * In popup mode, a double-clicked row or the row sent through SeciliyiGonder closes the popups and
 * hands the project to the layout. Deleting asks first, removes the selected project and reloads
 * the list whatever the outcome.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using System.Net;
using Client.Utilities;

namespace Client.Pages.ProjeYonetimi
{
    /// <summary>
    /// Proje listesi; belgelerdeki proje seçim kutuları bunu FromPopup ile açar ve çift tıklanan projeyi alır.
    /// </summary>
    public partial class List : ComponentBase, ITabLayoutPage, IDisposable
    {
        protected GridView grid { get; set; }
        protected MessageBox MessageBox { get; set; }
        protected ToastProvider Toast { get; set; }
        protected GridViewTemplate gridView { get; set; }
        protected bool LoadingPanelVisible { get; set; } = true;
        protected List<ProjeModel> DataSource { get; set; } = new List<ProjeModel>();

        public string Title { get; set; } = "Projeler";
        public string Id { get; set; } = "proje_list";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] Services.ApiService Api { get; set; }

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public bool FromPopup { get; set; }

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }

        protected override void OnInitialized()
        {
            Title = Localizer["projeler"];
            _footerFragment = context => Footer;
            base.OnInitialized();
        }

        protected override void OnAfterRender(bool firstRender)
        {
            // Loading waits for the first render, because component references such as grid are
            // only assigned by then.
            if (firstRender)
            {
                StateHasChanged();
                LoadGridData();
            }
            base.OnAfterRender(firstRender);
        }

        protected void LoadGridData()
        {
            LoadingPanelVisible = true;
            // Any selection from before the reload is cleared; with no grid this step is skipped.
            grid?.ClearSelection();
            // The cast fixes which Send overload the bare null binds to.
            var result = Api.Send<List<ProjeModel>>(EndPoints.ProjeGetList, (object)null);
            // On failure DataSource keeps its earlier rows, and only the error is shown.
            if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                DataSource = result.Response?.ICERIK ?? new List<ProjeModel>();
            else
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["listelenirkenbirhataolustu"]);
            LoadingPanelVisible = false;
            StateHasChanged();
        }

        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // Outside popup mode a double click does nothing here, and the row's item must be a
            // ProjeModel.
            if (FromPopup && grid?.GetDataItem(e.VisibleIndex) is ProjeModel model)
                await Gonder(model);
        }

        private async Task SeciliyiGonder()
        {
            // Only the first selected project is sent, even when several are selected.
            var secili = grid?.GetSelectedDatas<ProjeModel>()?.FirstOrDefault();
            if (secili == null)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }
            await Gonder(secili);
        }

        private async Task Gonder(ProjeModel model)
        {
            var layout = TabPageManager.GetTabLayout();
            // Without a tab layout nothing is sent and no popup closes.
            if (layout == null)
                return;
            await layout.ClosePopups();
            await layout.SendPopupData(model);
        }

        protected virtual async Task ClickedDeleteButton()
        {
            // The question comes before the selection check. So with nothing selected, the user
            // confirms and then sees the select-a-row error.
            var secim = await messageBoxManager.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru");
            if (secim != DialogResult.Yes)
                return;
            var secili = grid?.GetSelectedDatas<ProjeModel>()?.FirstOrDefault();
            if (secili == null)
            {
                Toast?.ShowError(Localizer["silmekicinsatirseciniz"].Value);
                return;
            }
            var result = Api.Send<bool>(EndPoints.ProjeDelete, ("id", secili.id));
            // Success needs an OK status, the success message in DURUM and true in ICERIK; a
            // missing ICERIK counts as false.
            if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı) && (result.Response?.ICERIK ?? false))
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
            else
                Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value + " " + result.Response?.MESAJ);
            // The list reloads whether or not the delete succeeded.
            LoadGridData();
        }

        private async Task Kapat()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.ClosePage(this, true);
        }

        public void Dispose()
        {
        }
    }
}
