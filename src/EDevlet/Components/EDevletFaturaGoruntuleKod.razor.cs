/*
 * Shows an e-document, rendered from HTML markup, inside an iframe on a tab page, with action
 * buttons that depend on the Giden flag. OnCreatingPage reads the document, the Giden flag, the
 * markup, the document type and the series from the tab parameters and sets the title. It also
 * starts a background query that decides whether sends carry a series code or a serial number.
 * BuildRenderTree draws either the download buttons or the send, print and close buttons, then the
 * iframe, then a ToastProvider and a PostaKutusu whose captured references EfaturaIslem later uses
 * to report results and to ask for a recipient mailbox.
 */
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Starterkit._keenthemes.libs;
using System.Net;
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Providers;

namespace Client.Pages.EDevlet.Components
{
    /// <summary>
    /// Tab page component whose markup is built entirely in BuildRenderTree, and which gets its
    /// state through OnCreatingPage rather than component parameters.
    /// </summary>
    public class EFaturaGoruntule : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; } = default!;
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }
        /// <summary>
        /// Default only; OnCreatingPage overwrites it with the localized caption plus the document
        /// number.
        /// </summary>
        public string Title { get; set; } = "Fatura Görüntüle";
        public string Id { get; set; } = "edevlet_fatura_goruntule";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Customized;
        private string EfirmaSeriSelect { get; set; } = string.Empty;
        /// <summary>
        /// docType, seri and uuid are filled in OnCreatingPage and then passed to every export and
        /// send request.
        /// </summary>
        protected string docType { get; set; } = "";
        protected string seri { get; set; } = "";
        protected string uuid { get; set; } = "";
        /// <summary>
        /// A fresh GUID per instance, used both as the iframe's id and as the argument to
        /// printIframe, so printing targets this page's own frame even when several tabs are open.
        /// </summary>
        protected string id { get; set; } = Guid.NewGuid().ToString();
        public string FaturaGoruntuleMarkupString { get; set; }
        /// <summary>
        /// Assigned through reference capture during the first render, so it is null until the
        /// component has rendered once.
        /// </summary>
        protected PostaKutusu PostaKutusu { get; set; }
        List<EfirmaSeriModel> SeriList;
        /// <summary>
        /// Also captured during rendering; every call goes through ?., so messages raised before
        /// the first render are dropped.
        /// </summary>
        protected ToastProvider Toast { get; set; }
        /// <summary>
        /// Holds an EFaturaGonderResultModel, an EIrsaliyeGonderResultModel or a DocumentList;
        /// OnCreatingPage branches on these three types.
        /// </summary>
        protected object Document { get; set; }
        protected bool Giden { get; set; }
        protected EventCallback EFaturaIslemEvent { get; set; }
        /// <summary>
        /// Starts false and is set to true only by the background query in OnCreatingPage, so a
        /// send made before that query returns uses the serial number path.
        /// </summary>
        bool EfirmaSeri { get; set; }

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => false;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }

        /// <summary>
        /// The "giden", "FaturaGoruntuleMarkupString" and "DocumentType" keys must be present,
        /// because their values are cast or converted without a null check. Only "seri" may be
        /// missing, in which case it becomes an empty string.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            var userdata = ((CustomAuthStateProvider)authProvider).UserFrm;
            var document = e.Parameters.FirstOrDefault(p => p.Key == "document").Value;
            var giden = e.Parameters.FirstOrDefault(p => p.Key == "giden").Value;
            var MarkupString = e.Parameters.FirstOrDefault(p => p.Key == "FaturaGoruntuleMarkupString").Value.ToString();
            var DocType = e.Parameters.FirstOrDefault(p => p.Key == "DocumentType").Value.ToString();
            var seri = e.Parameters.FirstOrDefault(p => p.Key == "seri").Value?.ToString() ?? string.Empty;
            FaturaGoruntuleMarkupString = MarkupString;
            Giden = (bool)giden;
            Document = document;
            this.seri = seri;
            var Belgenumarası = "";
            // Only a DocumentList supplies a uuid; for the two result models uuid stays empty, so
            // PDF and XML exports for them send an empty uuid.
            if (document is EFaturaGonderResultModel)
            {
                this.uuid = "";
                Belgenumarası = ((EFaturaGonderResultModel)document).Belge_Numarasi.ToString();
                this.docType = DocType ?? "";
            }
            else if (document is EIrsaliyeGonderResultModel)
            {
                this.uuid = "";
                Belgenumarası = ((EIrsaliyeGonderResultModel)document).a_bno.ToString();
                this.docType = DocType ?? "";
            }
            else
            {
                // Any document that is neither result model is cast to DocumentList, so a value of
                // another type throws InvalidCastException here.
                this.uuid = ((DocumentList)document).documentUuid;
                Belgenumarası = ((DocumentList)document).documentId.ToString();
                this.docType = DocType ?? "";
            }
            // For a document number of A123 this gives the localized caption followed by " [A123]
            // ", trailing space included.
            Title = Localizer["faturagoruntule"] + " [" + Belgenumarası + "] ";

            // Not awaited, so tab creation finishes without waiting for the settings call, and an
            // exception inside the task goes unobserved. InvokeAsync marshals the re-render back
            // to the renderer's context, because this code runs on a thread-pool thread.
            _ = Task.Run(() =>
            {
                // Fetches the Efirma settings record for integration id 3; the result only affects
                // the EfirmaSeri flag.
                var response3 = Api.Send<QUAVINEXModels.Models.Api.EfirmaModel>(EndPoints.EfirmaGet, ("entegreid", $"3"));


                if (response3.Status == HttpStatusCode.OK)
                {
                    if (response3.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Dogru))
                    {
                        if (response3 != null)
                        {
                            // Series mode is enabled only when the record exists (a_id greater
                            // than 0) and its a_eserikon value is 1; any other response leaves
                            // EfirmaSeri false.
                            if (response3.Response?.ICERIK?.a_id! > 0 && response3.Response.ICERIK.a_eserikon == 1)
                            {
                                EfirmaSeri = true;
                            }
                        }
                    }
                }

                InvokeAsync(StateHasChanged);


            });
        }
        /// <summary>
        /// The footer buttons pass question false and skip the dialog. When the dialog is shown,
        /// only a No answer cancels, so any other result continues with the download.
        /// </summary>
        protected virtual async Task PDFExport(bool question = true)
        {
            if (question)
            {
                var answer = await messageBoxManager?.ShowQuestion(Localizer["secinbelgelerpdfolarakindirilecektironayliyormusunuz"], "Soru");

                if (answer == DialogResult.No)
                    return;
            }

            await Task.Delay(0);

            // Asks the server for the document as PDF, identified by uuid and docType; the content
            // comes back in ICERIK as a Base64 string.
            var response = Api.Send<string>(EndPoints.EDevletGetDocument, ("contentType", "PDF"), ("uuid", uuid), ("documentType", docType));
            if (response.Status == HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Dogru))
                {
                    // The name is docType, an underscore, then the local time in yyyyMMdd_HHmmss
                    // format, so two downloads within the same second get the same name.
                    var fileName = $"{docType}_{DateTime.Now:yyyyMMdd_HHmmss}.pdf";
                    // The Base64 text is decoded to bytes before it is handed to the JavaScript
                    // download helper; text that is not valid Base64 throws FormatException.
                    byte[] response3 = Convert.FromBase64String(response.Response.ICERIK);
                    await JsRuntime.InvokeVoidAsync("downloadPdfContent", response3, fileName);
                }
            }

            // Runs whether or not the download happened; a failed or refused response shows no
            // message to the user.
            StateHasChanged();
        }
        /// <summary>
        /// Same flow as PDFExport, except the XML text in ICERIK is passed to the browser as a
        /// string without decoding.
        /// </summary>
        protected virtual async Task XMLExport(bool question = true)
        {
            if (question)
            {
                var answer = await messageBoxManager?.ShowQuestion(Localizer["secinbelgelerxmlolarakindirilecektironayliyormusunuz"], "Soru");

                if (answer == DialogResult.No)
                    return;
            }

            await Task.Delay(0);

            var response = Api.Send<string>(EndPoints.EDevletGetDocument, ("contentType", "XML"), ("uuid", uuid), ("documentType", docType));
            if (response.Status == HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Dogru))
                {
                    var fileName = $"{docType}_{DateTime.Now:yyyyMMdd_HHmmss}.xml";
                    await JsRuntime.InvokeVoidAsync("downloadXmlContent", response.Response.ICERIK, fileName);
                }
            }

            StateHasChanged();
        }
        /// <summary>
        /// Click handler for the send button. Being async void, any exception from EfaturaIslem
        /// surfaces through the synchronization context instead of reaching a caller. A No answer
        /// stops here; any other answer proceeds to the send.
        /// </summary>
        private async void GoruntulemeGonder()
        {
            var answer = await messageBoxManager?.ShowQuestion(Localizer["faturagonderilecektironayliyormusunuz"], "Soru");

            if (answer == DialogResult.No)
                return;

            await EfaturaIslem();
        }
        /// <summary>
        /// Sends only EFaturaGonderResultModel documents; for dispatch notes and DocumentList items
        /// the method does nothing.
        /// </summary>
        protected async Task EfaturaIslem()
        {
            try
            {
                if (Document is EFaturaGonderResultModel)
                {
                    var data = Document as EFaturaGonderResultModel;

                    if (data != null)
                    {
                        // FaturaRef must contain a dash with integers on both sides. For example,
                        // "12-345" gives fattur 12 and fatid 345; a value without a dash throws
                        // IndexOutOfRangeException.
                        var gonderilecek = new EfaturaGonderRequestModel()
                        {
                            aliciTcVkn = data.Vergi_No,
                            aliciAdresi = null,
                            fatid = Convert.ToInt32(data.FaturaRef.Split("-", StringSplitOptions.None)[1]),
                            fattur = Convert.ToInt32(data.FaturaRef.Split("-", StringSplitOptions.None)[0]),
                            guncelleme = false,
                            onizleme = false,
                            senaryo = data.Senaryo,
                            tip = data.Tip,
                            uygulama = 1,
                            documentType = this.docType,
                            apiSeri = false
                        };
                        // The series mode chosen in OnCreatingPage decides which field identifies
                        // the document: the seri tab parameter as seriKodu, or the document number
                        // as seriNumarasi.
                        if (EfirmaSeri)
                        {
                            gonderilecek.seriKodu = this.seri;
                        }
                        else
                        {
                            gonderilecek.seriNumarasi = data.Belge_Numarasi ?? string.Empty;
                        }

                        gonderilecek.gonderimSekli = data.GonderimSekli;
                        gonderilecek.xslt = data.Xslt;

                        var response = Api.Send<string>(EndPoints.EFaturaGonder, gonderilecek);

                        // There are three outcomes. A success status shows a toast, a
                        // PostaKutusuVar status needs the user to pick a recipient mailbox, and
                        // any other status or a failed call shows an error with the server's
                        // MESAJ.
                        if (response.Status == HttpStatusCode.OK && response.Response != null && response.Response.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Dogru))
                        {
                            Toast?.ShowSuccess("Fatura başarıyla gönderildi");
                        }
                        else if (response.Status == HttpStatusCode.OK && response.Response != null && response.Response.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.PostaKutusuVar))
                        {
                            // In the mailbox case, ICERIK holds a JSON list of candidate
                            // recipients. Show returns the chosen address, and an empty or null
                            // choice ends the send silently.
                            var userSearch = JsonConvert.DeserializeObject<List<KolayGibUserClientData>>(response.Response.ICERIK ?? "");
                            var aliciAdresi = await PostaKutusu?.Show(userSearch);

                      
                            if (!string.IsNullOrEmpty(aliciAdresi))
                            {
                                gonderilecek.aliciAdresi = aliciAdresi;

                                // Resends the same request, now carrying the chosen aliciAdresi,
                                // and reports that second attempt's result on its own.
                                var responsefatura = Api.Send<string>(EndPoints.EFaturaGonder, gonderilecek);

                                if (responsefatura.Status == HttpStatusCode.OK && responsefatura.Response != null && responsefatura.Response.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Dogru))
                                {
                                    Toast?.ShowSuccess("Fatura başarıyla gönderildi");
                                }
                                else
                                {
                                    Toast?.ShowError($"{data.Belge_Numarasi} {Localizer["gonderilmedi"]} {responsefatura.Response?.MESAJ}.");
                                }
                            }
                        }
                        else
                        {
                            Toast?.ShowError($"{data.Belge_Numarasi} {Localizer["gonderilmedi"]} {response.Response?.MESAJ}.");
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Prints the frame whose id matches the one rendered by BuildRenderTree, through a
        /// JavaScript helper.
        /// </summary>
        private async Task PrintInvoice()
        {
            await JsRuntime.InvokeVoidAsync("printIframe", id);
        }
        /// <summary>
        /// Closes the tab only when the current layout is a TabPageLayout; under any other layout
        /// the click does nothing.
        /// </summary>
        private async Task ClosePage()
        {
            if (TabPageManager.GetTabLayout() is TabPageLayout tabPageLayout)
            {
                await tabPageLayout.ClosePage(this, true);
            }
        }

        /// <summary>
        /// The two button branches use separate sequence ranges, 0 to 20 and 21 to 39, and the
        /// shared iframe, toast and mailbox parts use 40 and up. This keeps sequence numbers
        /// stable, so Blazor's diffing does not match elements across branches when Giden changes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Giden)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex justify-content-around w-100 py-5");

                // Both XML buttons call XMLExport(false), so neither asks for confirmation. The
                // e-mail button below is rendered disabled and has no click handler.
                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "Text", (string)Localizer["faturaxmlindir"]);
                builder.AddComponentParameter(4, "CssClass", "btn btn-light-primary hover-elevate-up");
                builder.AddComponentParameter(5, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => XMLExport(false)));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(7);
                builder.AddComponentParameter(8, "Text", (string)Localizer["uygyntxmlindir"]);
                builder.AddComponentParameter(9, "CssClass", "btn btn-light-primary hover-elevate-up");
                builder.AddComponentParameter(10, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => XMLExport(false)));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(12);
                builder.AddComponentParameter(13, "Text", (string)Localizer["epostaindir"]);
                builder.AddComponentParameter(14, "CssClass", "btn btn-light-primary hover-elevate-up");
                builder.AddComponentParameter(15, "Enabled", false);
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(17);
                builder.AddComponentParameter(18, "Text", (string)Localizer["pdfindir"]);
                builder.AddComponentParameter(19, "CssClass", "btn btn-light-primary hover-elevate-up");
                builder.AddComponentParameter(20, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => PDFExport(false)));
                builder.CloseComponent();

                builder.CloseElement();
            }
            else
            {
                // Send, print and close icon buttons; send goes through a confirmation dialog
                // before EfaturaIslem runs.
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "d-flex justify-content-around w-100 py-5");

                builder.OpenComponent<QuavinexTooltipButton>(23);
                builder.AddComponentParameter(24, "TooltipText", (string)Localizer["gonder"]);
                builder.AddComponentParameter(25, "CssClass", "w-md-150px w-50px h-40px btn btn-icon btn-success form-control me-2 p-2");
                builder.AddComponentParameter(26, "IconCssClass", "fas fa-paper-plane fs-2");
                builder.AddComponentParameter(27, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, GoruntulemeGonder));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(29);
                builder.AddComponentParameter(30, "TooltipText", (string)Localizer["yazdir"]);
                builder.AddComponentParameter(31, "CssClass", "w-md-150px w-50px h-40px btn btn-icon btn-primary form-control me-2 p-2");
                builder.AddComponentParameter(32, "IconCssClass", "fas fa-print fs-2");
                builder.AddComponentParameter(33, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, PrintInvoice));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(35);
                builder.AddComponentParameter(36, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(37, "CssClass", "w-md-150px w-50px h-40px btn btn-icon btn-danger form-control me-2 p-2");
                builder.AddComponentParameter(38, "IconCssClass", "fas fa-times fs-2");
                builder.AddComponentParameter(39, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClosePage));
                builder.CloseComponent();

                builder.CloseElement();
            }

            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "w-100 h-100 overflow-auto");
            builder.OpenElement(42, "iframe");
            builder.AddAttribute(43, "id", id);
            // The document HTML is loaded through srcdoc, so it renders in its own browsing
            // context, separate from the page's styles and scripts. The fixed minimum width keeps
            // the layout intact and lets the outer div scroll.
            builder.AddAttribute(44, "srcdoc", FaturaGoruntuleMarkupString);
            builder.AddAttribute(45, "style", "min-width: 900px; height: 100vh; border:none;");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<ToastProvider>(47);
            // Reference capture is how EfaturaIslem gets hold of the toast instance, which exists
            // only after this render has run.
            builder.AddComponentReferenceCapture(48, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<PostaKutusu>(50);
            // Captured the same way, giving EfaturaIslem the dialog it awaits for the recipient
            // mailbox choice.
            builder.AddComponentReferenceCapture(51, value => PostaKutusu = (PostaKutusu)value);
            builder.CloseComponent();
        }

        public void Dispose()
        {
        }
    }
}
