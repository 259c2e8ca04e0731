/*
 * Edits one quote status record with two fields, a code and a name, as a tab page built by
 * hand-written render code. The tab layout calls OnCreatingPage with its parameters: an "id" loads
 * the record from the API, and no id starts a blank model with the next code. The inputs read and
 * write the shared data field. The footer built in OnInitialized wires save, delete and close
 * buttons to Submit, ClickedDeleteButton and the layout's ClosePage. Toast and MessageBox are
 * captured from the render tree, so they stay null until the first render finishes, and every use
 * goes through a null-conditional call.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace Client.Pages.SatinAlma.Teklifler
{
    public class TeklifDurum : ComponentBase, ITabLayoutPage, IDisposable
    {

        #region ITabLayoutPage Properties
        public string Title { get; set; } = "Teklif Durum";
        public string Id { get; set; } = "teklif_durum_kayit";
        public bool SinglePage => true;
        public ITabLayoutPage? Parent { get; set; } = null;
        public Guid GUID { get; set; }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object?>? PageParameters { get; set; } = null;
        /// <summary>
        /// The host reads this to draw the page footer; the getter returns whatever OnInitialized
        /// stored in _footerFragment, which is null before initialization.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; } = false;
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Standart;
        /// <summary>
        /// Set by the reference capture in BuildRenderTree; while it is still null, the ?. calls
        /// below show nothing.
        /// </summary>
        protected ToastProvider? Toast { get; set; }
        protected MessageBox? MessageBox { get; set; }
        #endregion

        #region Variables
        /// <summary>
        /// The one model bound to both inputs; loading, starting new and deleting replace the
        /// instance rather than editing it, and the input lambdas read the current instance on each
        /// render.
        /// </summary>
        protected TeklifDurumModel data { get; set; } = new TeklifDurumModel();
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        #endregion

        #region Inject
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject] private PermissionManager permissionManager { get; set; } = default!;
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject] HttpClient HttpClient { get; set; } = default!;
        [Inject] TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject] EnumService EnumService { get; set; } = default!;
        [Inject] DateTimeService DateTimeService { get; set; } = default!;
        [Inject] IJSRuntime JsRuntime { get; set; } = default!;
        [Inject] AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject] ParametreService parametreler { get; set; } = default!;
        [Inject] NavigationManager Navigation { get; set; } = default!;
        [Inject] ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] ApiService Api { get; set; } = default!;
        [Inject] LoadingManager LoadingManager { get; set; } = default!;
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = default!;
        #endregion

        #region Layout
        /// <summary>
        /// The sequence numbers are fixed literals, one per position, so Blazor's diffing can match
        /// elements between renders; they must stay constant when the markup is edited.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row mt-4");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-12 d-flex flex-column fs-7 m-5 mt-4 pe-10 gap-2");

            builder.OpenComponent<QUAVINEXInput<string>>(6);
            builder.AddComponentParameter(7, "TooltipText", (string)Localizer["tooltip_satinalma_alinanteklifleryeni_kodu"]);
            builder.AddComponentParameter(8, "InputGroupType", InputGroupType.Code);
            builder.AddComponentParameter(9, "LabelText", (string)Localizer["kodu"]);
            builder.AddComponentParameter(10, "LabelCssClass", "col-1 text-start quavinex-default-input-text");
            builder.AddComponentParameter(11, "InputCssClass", "align-items-center col-10 d-flex");
            builder.AddComponentParameter(12, "ShortcutKeys", new List<string> { "F5" });
            // Pressing F5 in the code input overwrites any typed code with the value from the same
            // GetFirmaZmxLastKod call used when opening a new record.
            builder.AddComponentParameter(13, "OnShortcutKey", EventCallback.Factory.Create<KeyboardEventArgs>(this, e =>
            {
                data.kod = ApiManager.GetFirmaZmxLastKod(Api, 37);
            }));
            builder.AddComponentParameter(14, "Value", data.kod);
            // ValueChanged pushes edits into data, and ValueExpression gives the input the field
            // identifier Blazor uses for binding and validation.
            builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { data.kod = value; }));
            builder.AddComponentParameter(16, "ValueExpression", (Expression<Func<string>>)(() => data.kod));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXInput<string>>(17);
            builder.AddComponentParameter(18, "TooltipText", (string)Localizer["tooltip_satinalma_alinanteklifleryeni_adi"]);
            builder.AddComponentParameter(19, "InputGroupType", InputGroupType.Text);
            // Caps the name at 200 characters in the input; the code input sets no limit here.
            builder.AddComponentParameter(20, "MaxLength", (int?)200);
            builder.AddComponentParameter(21, "LabelText", (string)Localizer["adi"]);
            builder.AddComponentParameter(22, "LabelCssClass", "col-1 text-start quavinex-default-input-text");
            builder.AddComponentParameter(23, "InputCssClass", "align-items-center col-10 d-flex");
            builder.AddComponentParameter(24, "Value", data.adi);
            builder.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { data.adi = value; }));
            builder.AddComponentParameter(26, "ValueExpression", (Expression<Func<string>>)(() => data.adi));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<ToastProvider>(27);
            // The casts assume the captured component is the type just opened, which holds because
            // each capture sits inside its own component.
            builder.AddComponentReferenceCapture(28, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<MessageBox>(29);
            builder.AddComponentReferenceCapture(30, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();
        }

        protected override void OnInitialized()
        {
            // Replaces the default English title with the localized text before the tab shows it.
            Title = Localizer["teklifdurum"];
            // The footer is a lambda rather than fixed markup, so it is re-evaluated on each
            // footer render, and the delete button's Enabled reflects PageParameters at that
            // moment.
            _footerFragment = context => footerBuilder =>
            {
                const string buttonCss = "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-1";

                footerBuilder.OpenElement(0, "div");
                footerBuilder.AddAttribute(1, "class", "d-flex mt-2 py-2 align-items-center");

                footerBuilder.OpenComponent<QuavinexTooltipButton>(2);
                footerBuilder.AddComponentParameter(3, "TooltipText", (string)Localizer["kaydet"]);
                footerBuilder.AddComponentParameter(4, "CssClass", buttonCss);
                footerBuilder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                footerBuilder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => Submit()));
                footerBuilder.CloseComponent();

                footerBuilder.OpenComponent<QuavinexTooltipButton>(7);
                footerBuilder.AddComponentParameter(8, "TooltipText", (string)Localizer["sil"]);
                footerBuilder.AddComponentParameter(9, "CssClass", buttonCss);
                footerBuilder.AddComponentParameter(10, "IconCssClass", "fas fa-trash-alt fs-4");
                // Assumes the host has set PageParameters. For a dictionary without "id",
                // FirstOrDefault yields a default pair whose Value is null, so the delete button
                // is disabled for a new record.
                footerBuilder.AddComponentParameter(11, "Enabled", PageParameters!.FirstOrDefault(p => p.Key == "id").Value != null);
                footerBuilder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButton));
                footerBuilder.CloseComponent();

                footerBuilder.OpenComponent<QuavinexTooltipButton>(13);
                footerBuilder.AddComponentParameter(14, "TooltipText", (string)Localizer["kapat"]);
                footerBuilder.AddComponentParameter(15, "CssClass", buttonCss);
                footerBuilder.AddComponentParameter(16, "IconCssClass", "fas fa-times fs-4");
                footerBuilder.AddComponentParameter(17, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // If no tab layout is available the close button does nothing.
                    TabPageLayout? layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        await layout.ClosePage(this, true);
                    }
                }));
                footerBuilder.CloseComponent();

                footerBuilder.CloseElement();
            };
            base.OnInitialized();
        }
        #endregion

        #region Main Methods
        /// <summary>
        /// The id comes from the event's parameters, not from PageParameters. For example, id "5"
        /// sends a get request; success replaces data, redraws and returns early. Any other outcome
        /// falls through to the error toast.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            string? id = e.Parameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();

            if (!string.IsNullOrEmpty(id))
            {
                var response = Api.Send<TeklifDurumModel>(EndPoints.TeklifDurumGet, ("id", id));
                if (response.Status == HttpStatusCode.OK)
                {
                    // Success needs both HTTP 200 and a DURUM string equal to the message for the
                    // OK enum value; either one alone is treated as failure.
                    if (response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK))
                    {
                        // A successful reply with no content still yields a blank model, so data
                        // never becomes null.
                        data = response.Response?.ICERIK ?? new TeklifDurumModel();
                        StateHasChanged();
                        return;
                    }
                }

                // Reached for both a non-200 status and a failed DURUM. The server's MESAJ is
                // preferred, falling back to the generic error text, and data keeps its previous
                // contents.
                Toast?.ShowError(response.Response?.MESAJ ?? Localizer["birhataolustu"]);
            }
            else
            {
                // An empty string id counts as no id, so it also starts a fresh record.
                data = new TeklifDurumModel();
                data.kod = ApiManager.GetFirmaZmxLastKod(Api, 37);
                StateHasChanged();
            }
        }

        /// <summary>
        /// data.id decides the path. A nonzero id is updated and the tab stays open. Zero means not
        /// yet stored, so the record is inserted and the tab is closed after success. Both paths
        /// use the same HTTP 200 plus DURUM check.
        /// </summary>
        protected async Task Submit()
        {
            if (data.id != 0)
            {
                RequestResultModel<bool> res = Api.Send<bool>(EndPoints.TeklifDurumUpdate, data);

                if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK))
                {
                    Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);
                }
                else
                {
                    Toast?.ShowError(res.Response?.MESAJ ?? Localizer["birhataolustu"]);
                }
            }
            else
            {
                // The int from the insert reply is not copied into data.id here.
                RequestResultModel<int> res = Api.Send<int>(EndPoints.TeklifDurumInsert, data);
                
                if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK))
                {
                    Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);

                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        await layout.ClosePage(this);
                    }
                }
                else
                {
                    Toast?.ShowError(res.Response?.MESAJ ?? Localizer["birhataolustu"]);
                }
            }
        }

        /// <summary>
        /// Uses the "id" page parameter rather than data.id, so it acts only on a record the page
        /// was opened with.
        /// </summary>
        protected virtual async Task ClickedDeleteButton()
        {
            // PageParameters?. makes the result a nullable pair, and ?? new() turns a null
            // dictionary into a default pair with a null Value. In that case the id is empty and
            // nothing happens.
            KeyValuePair<string, object?> param = PageParameters?.FirstOrDefault(p => p.Key == "id")
                                                      ?? new(); 
            
            string? id = param.Value?.ToString();

            if (!string.IsNullOrEmpty(id))
            {
                // Only a Yes answer proceeds; any other answer leaves the record and the page
                // unchanged without a message.
                if ((await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru"))! == DialogResult.Yes)
                {
                    var response = Api.Send<bool>(EndPoints.TeklifDurumDelete, ("id", id));
                    if (response.Status == HttpStatusCode.OK)
                    {
                        if (response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK))
                        {
                            // Deletion counts as done only when the reply content is true, on top
                            // of HTTP 200 and an OK DURUM.
                            if (response.Response?.ICERIK == true)
                            {
                                // Clearing both the model and the parameters leaves no id behind,
                                // so the footer renders delete as disabled until the tab closes.
                                data = new TeklifDurumModel();
                                PageParameters = new Dictionary<string, object?>();
                                await InvokeAsync(StateHasChanged);

                                Toast?.ShowSuccess(Localizer["silmeislemibasariylatamamlandi"]);
                                TabPageLayout? tabPage = TabPageManager.GetTabLayout();
                                if (tabPage != null)
                                {
                                    await tabPage.ClosePage(this);
                                }
                                return;
                            }
                        }
                    }

                    // Covers every failed step after confirmation; the server message is appended
                    // after the localized prefix and may be empty.
                    Toast?.ShowError($"{Localizer["silmeislemisirasindabirhataolustu"]} {response.Response?.MESAJ}");
                }
            }
        }
        #endregion

        /// <summary>
        /// The body is empty; it satisfies IDisposable, and the class releases nothing here.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
