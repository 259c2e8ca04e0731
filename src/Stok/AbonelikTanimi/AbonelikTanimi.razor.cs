/*
 * Edits one stock record of a single kind, bound to ModelObjectStok.stok, and builds its markup by
 * hand in BuildRenderTree. The markup holds a mobile StokKartMobil view, and a desktop EditForm
 * with code, name, active/passive and alternate name fields above five tab panels that are created
 * lazily. The page plugs into the tab layout through ITabLayoutPage. OnCreatingPage loads a record
 * by "id" or seeds a new one, OnAfterRender pushes the code into the tab title, and the footer
 * fragment from OnInitialized wires save, delete, record info and close buttons. The EditContext
 * created in OnInitialized is shared by the inputs, HandleValidationRequested and the save path,
 * and each field change re-runs ValidateForm. Insert, update and delete count as successful only
 * when the HTTP status is OK and DURUM equals the NUMARATOR.Basarili message.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Client.Components;
using Client.Components.Interface;
using Client.Components.Utilities;
using Client.Components.Models;
using Client.Utilities;
using Client.Models.Results;
using Starterkit._keenthemes.libs;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Pages.SatisDagitim.Components;
using QUAVINEXModels;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using Client.Services;
using QUAVINEXModels.Enums;
using Client.Models;
using Client.Pages.Stok.StokKartıMobil;

namespace Client.Pages.Stok.AbonelikTanimi
{
    public class AbonelikTanimi : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Tabs
        /// <summary>
        /// Each tab gets its own identifier from Extensions.GenerateGuid when the component
        /// instance is created. changeActiveGuid and the tab panes compare activeGuid against these
        /// values to decide which pane is shown.
        /// </summary>
        protected string TabGuid_GenelTanimlar = Extensions.GenerateGuid();
        protected string TabGuid_FiyatBilgisi = Extensions.GenerateGuid();
        protected string TabGuid_HareketBilgisi = Extensions.GenerateGuid();
        protected string TabGuid_MuhasebeKodlari = Extensions.GenerateGuid();
        protected string TabGuid_OzelKodlar = Extensions.GenerateGuid();
        /// <summary>
        /// Stays empty only until OnInitialized sets it to TabGuid_GenelTanimlar, so the first
        /// render already shows the first pane.
        /// </summary>
        protected string activeGuid = "";

        /// <summary>
        /// A flag turns true the first time its tab is opened, and nothing in this class sets it
        /// back to false. The tab's component therefore stays mounted, hidden, after the user
        /// leaves the tab, and keeps its state.
        /// </summary>
        protected bool TabActive_GenelTanimlar;
        protected bool TabActive_FiyatBilgisi;
        protected bool TabActive_HareketBilgisi;
        protected bool TabActive_MuhasebeKodlari;
        protected bool TabActive_OzelKodlar;
        #endregion

        /// <summary>
        /// Bound to LoadingPanelComponent.Visible, and it also decides whether the pane container
        /// gets its scroll class.
        /// </summary>
        protected bool loader { get; set; } = false;
        /// <summary>
        /// Switches tabs in two renders: one with the spinner on, then one with the new activeGuid.
        /// A tab that was opened before clears loader at once, because its component already
        /// exists. On a first visit the flag is set and loader is left true, and CloseLoader is the
        /// public way to clear it. Clicking the tab that is already active skips all of this and
        /// only re-renders.
        /// </summary>
        private async Task changeActiveGuid(string guid)
        {
            if (guid != activeGuid)
            {
                loader = true;
                StateHasChanged();
                // Yields so that the render requested with loader true can happen before
                // activeGuid changes and the pane's component is created.
                await Task.Delay(1);
                activeGuid = guid;
                if (guid == TabGuid_GenelTanimlar)
                {
                    // Already created: nothing new to mount, so the spinner goes off. Not yet
                    // created: mark it, so that the pane rendering below creates the component
                    // from now on.
                    if (TabActive_GenelTanimlar == true)
                        loader = false;
                    else
                        TabActive_GenelTanimlar = true;
                }
                else if (guid == TabGuid_FiyatBilgisi)
                {
                    if (TabActive_FiyatBilgisi == true)
                        loader = false;
                    else
                        TabActive_FiyatBilgisi = true;
                }
                else if (guid == TabGuid_HareketBilgisi)
                {
                    if (TabActive_HareketBilgisi == true)
                        loader = false;
                    else
                        TabActive_HareketBilgisi = true;
                }
                else if (guid == TabGuid_MuhasebeKodlari)
                {
                    if (TabActive_MuhasebeKodlari == true)
                        loader = false;
                    else
                        TabActive_MuhasebeKodlari = true;
                }
                else if (guid == TabGuid_OzelKodlar)
                {
                    if (TabActive_OzelKodlar == true)
                        loader = false;
                    else
                        TabActive_OzelKodlar = true;
                }
            }

            // Also runs when the tab did not change, so a click always re-renders.
            StateHasChanged();
        }

        /// <summary>
        /// Created in OnInitialized, which runs before the first BuildRenderTree, so the EditForm
        /// never sees the null! placeholder.
        /// </summary>
        public EditContext editContext = null!;
        /// <summary>
        /// Holds only the messages written by HandleValidationRequested. It is cleared at the start
        /// of each validation, so old errors do not pile up.
        /// </summary>
        ValidationMessageStore messageStore = null!;

        /// <summary>
        /// Result of the last ValidateForm. It is passed to the mobile view and checked by
        /// ClickedSaveButton before any request is sent.
        /// </summary>
        bool isFormValid = false;
        /// <summary>
        /// EditContext.Validate raises OnValidationRequested, which runs HandleValidationRequested.
        /// It returns true only when no validation messages are left. The tab layout is then
        /// refreshed through ChangeState, so outside views see the new state.
        /// </summary>
        private async Task ValidateForm()
        {
            isFormValid = editContext.Validate();
            StateHasChanged();
            await ChangeState();
        }

        /// <summary>
        /// Asks the tab layout, when one exists, to refresh this page and then re-renders it. The
        /// child tab components receive this page as HizmetPage, and the method is virtual.
        /// </summary>
        public virtual async Task ChangeState()
        {
            var tabPageLayout = TabPageManager.GetTabLayout();
            if (tabPageLayout != null)
            {
                await tabPageLayout.RefreshPage(this);
            }
            StateHasChanged();
        }

        /// <summary>
        /// Public so that code holding a reference to this page can hide the spinner once a newly
        /// opened tab has finished its work.
        /// </summary>
        public void CloseLoader()
        {
            loader = false;
            StateHasChanged();
        }

        /// <summary>
        /// Each frame has a fixed sequence number that Blazor's diffing uses to match frames
        /// between renders. When editing, keep every number constant and unique for its position,
        /// and never compute them. The tab components inside if blocks have numbers of their own,
        /// so adding or removing them diffs correctly.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // Inside a popup the root fills its container (h-100 w-100); in a normal tab it only
            // gets side margins.
            builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

            // Both the mobile and the desktop views are always rendered. The Bootstrap classes
            // hide this one from the md breakpoint up, and hide the desktop view below it.
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-block d-md-none");
            builder.OpenComponent<StokKartMobil>(4);
            // The mobile view reports footer actions as an (action, model) tuple, and
            // HandleItemClick dispatches them.
            builder.AddComponentParameter(5, "OnItemClick", EventCallback.Factory.Create<(string, StokModel)>(this, HandleItemClick));
            builder.AddComponentParameter(6, "StokData", ModelObjectStok.stok);
            builder.AddComponentParameter(7, "IsFormValid", isFormValid);
            // Stores the mobile component instance in stokKartMobil after each render.
            builder.AddComponentReferenceCapture(8, value => stokKartMobil = (StokKartMobil)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(9, "\r\n    ");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "d-none d-md-block");
            // The form gets the prebuilt editContext instead of a Model, so it uses the validation
            // handler and CSS provider attached in OnInitialized.
            builder.OpenComponent<EditForm>(12);
            builder.AddComponentParameter(13, "EditContext", editContext);
            builder.AddAttribute(14, "ChildContent", (RenderFragment<EditContext>)(formContext => formBuilder =>
            {
                formBuilder.OpenElement(15, "div");
                formBuilder.AddAttribute(16, "class", "card mb-2");
                formBuilder.OpenElement(17, "div");
                formBuilder.AddAttribute(18, "class", "row mt-4");
                formBuilder.AddMarkupContent(19, "<div class=\"col-lg-2 col-xl-auto align-items-start d-none d-xxl-block\"><div class=\"align-items-center d-flex mb-2\"><div class=\"symbol symbol-100px symbol-lg-120px symbol-fixed position-relative img-thumbnail mt-3 ms-4\"><img src=\"/assets/images/hizmet_kart_image.webp\" alt=\"image\"></div></div></div>\r\n\r\n            ");
                formBuilder.OpenElement(20, "div");
                formBuilder.AddAttribute(21, "class", "col-md-10 col-sm-12 d-flex flex-column fs-7 m-5 mt-4 pe-10 gap-2");

                // Code input limited to 50 characters. Pressing F5 in it calls BelgeKodGetir,
                // which fetches a new number into kod.
                formBuilder.OpenComponent<QUAVINEXInput<string>>(22);
                formBuilder.AddComponentParameter(23, "InfoTooltip", (string)Localizer["tooltip_hizmet_kod"]);
                formBuilder.AddComponentParameter(24, "InputGroupType", InputGroupType.Code);
                formBuilder.AddComponentParameter(25, "MaxLength", (int?)50);
                formBuilder.AddComponentParameter(26, "Label", (string)Localizer["kod"]);
                formBuilder.AddComponentParameter(27, "LabelCssClass", "col-1 text-start quavinex-default-input-text");
                formBuilder.AddComponentParameter(28, "DivCssClass", "align-items-center col-10 d-flex");
                formBuilder.AddComponentParameter(29, "ShortcutKeys", new List<string> { "F5" });
                formBuilder.AddComponentParameter(30, "OnShortcutKey", EventCallback.Factory.Create<KeyboardEventArgs>(this, BelgeKodGetir));
                formBuilder.AddComponentParameter(31, "Value", ModelObjectStok.stok.kod);
                // ValueChanged writes the typed text straight into the model. ValueExpression
                // gives the input its FieldIdentifier, which it uses to show messages for kod and
                // to raise OnFieldChanged, and that re-runs ValidateForm.
                formBuilder.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => ModelObjectStok.stok.kod = value));
                formBuilder.AddComponentParameter(33, "ValueExpression", (Expression<Func<string>>)(() => ModelObjectStok.stok.kod));
                formBuilder.CloseComponent();

                formBuilder.AddMarkupContent(34, "\r\n                ");

                formBuilder.OpenElement(35, "div");
                formBuilder.AddAttribute(36, "class", "d-flex flex-column flex-md-nowrap flex-md-row flex-wrap mt-2");

                // Name input (adi), limited to 99 characters. It shares a flex row with the
                // active/passive selector, and each takes part of the width on md screens and up.
                formBuilder.OpenComponent<QUAVINEXInput<string>>(37);
                formBuilder.AddComponentParameter(38, "InfoTooltip", (string)Localizer["tooltip_hizmet_adi"]);
                formBuilder.AddComponentParameter(39, "InputGroupType", InputGroupType.Text);
                formBuilder.AddComponentParameter(40, "MaxLength", (int?)99);
                formBuilder.AddComponentParameter(41, "Label", (string)Localizer["adi"]);
                formBuilder.AddComponentParameter(42, "DivCssClass", "align-items-center col-md-3 d-flex form-floating pb-2 w-100 w-md-75");
                formBuilder.AddComponentParameter(43, "Value", ModelObjectStok.stok.adi);
                formBuilder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => ModelObjectStok.stok.adi = value));
                formBuilder.AddComponentParameter(45, "ValueExpression", (Expression<Func<string>>)(() => ModelObjectStok.stok.adi));
                formBuilder.CloseComponent();

                formBuilder.AddMarkupContent(46, "\r\n                    ");

                // Selector for _akpas with two fixed choices: key 1 shows the localized "aktif"
                // text and key 0 the "pasif" text. User input and search are off, so only these
                // two values can be written back. The dictionary is rebuilt on every render.
                formBuilder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(47);
                formBuilder.AddComponentParameter(48, "InfoTooltip", (string)Localizer["tooltip_hizmet_aktifpasif"]);
                formBuilder.AddComponentParameter(49, "Label", (string)Localizer["aktifpasif"]);
                formBuilder.AddComponentParameter(50, "DivCssClass", "align-items-center d-flex form-floating pb-2 w-100 w-md-25");
                formBuilder.AddComponentParameter(51, "ValueFieldName", "Key");
                formBuilder.AddComponentParameter(52, "TextFieldName", "Value");
                formBuilder.AddComponentParameter(53, "AllowUserInput", false);
                formBuilder.AddComponentParameter(54, "AllowSearch", false);
                formBuilder.AddComponentParameter(55, "Data", (IEnumerable<KeyValuePair<int, string>>)new Dictionary<int, string>
                {
                    { 1, Localizer["aktif"] },
                    { 0, Localizer["pasif"] }
                });
                formBuilder.AddComponentParameter(56, "Value", ModelObjectStok.stok._akpas);
                formBuilder.AddComponentParameter(57, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => ModelObjectStok.stok._akpas = value));
                formBuilder.AddComponentParameter(58, "ValueExpression", (Expression<Func<int>>)(() => ModelObjectStok.stok._akpas));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();

                formBuilder.AddMarkupContent(59, "\r\n                ");

                // Alternate name input bound to a_aadi, with the same label layout as the code
                // field.
                formBuilder.OpenComponent<QUAVINEXInput<string>>(60);
                formBuilder.AddComponentParameter(61, "InfoTooltip", (string)Localizer["tooltip_hizmet_alternatifadi"]);
                formBuilder.AddComponentParameter(62, "InputGroupType", InputGroupType.Text);
                formBuilder.AddComponentParameter(63, "MaxLength", (int?)99);
                formBuilder.AddComponentParameter(64, "Label", (string)Localizer["alternatifadi"]);
                formBuilder.AddComponentParameter(65, "LabelCssClass", "col-1 text-start quavinex-default-input-text");
                formBuilder.AddComponentParameter(66, "DivCssClass", "align-items-center col-10 d-flex");
                formBuilder.AddComponentParameter(67, "Value", ModelObjectStok.stok.a_aadi);
                formBuilder.AddComponentParameter(68, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => ModelObjectStok.stok.a_aadi = value));
                formBuilder.AddComponentParameter(69, "ValueExpression", (Expression<Func<string>>)(() => ModelObjectStok.stok.a_aadi));
                formBuilder.CloseComponent();

                // These three closes end the field column, the row and the top card, in that
                // order.
                formBuilder.CloseElement();
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.AddMarkupContent(70, "\r\n\r\n    ");

                // Tab header strip. Each href must match a pane id below, because Bootstrap's
                // data-bs-toggle switches panes by that id while the onclick updates activeGuid.
                // The first link carries a fixed "active" class, which matches the default tab
                // chosen in OnInitialized.
                formBuilder.OpenElement(71, "div");
                formBuilder.AddAttribute(72, "class", "card mb-0");
                formBuilder.OpenElement(73, "ul");
                formBuilder.AddAttribute(74, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");

                formBuilder.OpenElement(75, "li");
                formBuilder.AddAttribute(76, "class", "nav-item");
                // The click handler sits on the li, not on the link, so it runs together with
                // Bootstrap's tab switch.
                formBuilder.AddAttribute(77, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(TabGuid_GenelTanimlar)));
                formBuilder.OpenElement(78, "a");
                formBuilder.AddAttribute(79, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0 active");
                formBuilder.AddAttribute(80, "data-bs-toggle", "tab");
                formBuilder.AddAttribute(81, "href", "#abonegeneltanimlar");
                formBuilder.AddContent(82, (string)Localizer["geneltanimlar"]);
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.AddMarkupContent(83, "\r\n            ");

                formBuilder.OpenElement(84, "li");
                formBuilder.AddAttribute(85, "class", "nav-item");
                formBuilder.AddAttribute(86, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(TabGuid_FiyatBilgisi)));
                formBuilder.OpenElement(87, "a");
                formBuilder.AddAttribute(88, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
                formBuilder.AddAttribute(89, "data-bs-toggle", "tab");
                formBuilder.AddAttribute(90, "href", "#abonefiyatbilgisi");
                formBuilder.AddContent(91, (string)Localizer["fiyatbilgisi"]);
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.AddMarkupContent(92, "\r\n            ");

                formBuilder.OpenElement(93, "li");
                formBuilder.AddAttribute(94, "class", "nav-item");
                formBuilder.AddAttribute(95, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(TabGuid_HareketBilgisi)));
                formBuilder.OpenElement(96, "a");
                formBuilder.AddAttribute(97, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
                formBuilder.AddAttribute(98, "data-bs-toggle", "tab");
                formBuilder.AddAttribute(99, "href", "#abonehareketbilgisi");
                formBuilder.AddContent(100, (string)Localizer["hareketbilgisi"]);
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.AddMarkupContent(101, "\r\n            ");

                formBuilder.OpenElement(102, "li");
                formBuilder.AddAttribute(103, "class", "nav-item");
                formBuilder.AddAttribute(104, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(TabGuid_MuhasebeKodlari)));
                formBuilder.OpenElement(105, "a");
                formBuilder.AddAttribute(106, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
                formBuilder.AddAttribute(107, "data-bs-toggle", "tab");
                formBuilder.AddAttribute(108, "href", "#abonemuhasebe");
                formBuilder.AddContent(109, (string)Localizer["muhasebekodlari"]);
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.AddMarkupContent(110, "\r\n            ");

                formBuilder.OpenElement(111, "li");
                formBuilder.AddAttribute(112, "class", "nav-item");
                formBuilder.AddAttribute(113, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(TabGuid_OzelKodlar)));
                formBuilder.OpenElement(114, "a");
                formBuilder.AddAttribute(115, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
                formBuilder.AddAttribute(116, "data-bs-toggle", "tab");
                formBuilder.AddAttribute(117, "href", "#aboneozelkod");
                formBuilder.AddContent(118, (string)Localizer["ozelkodlar"]);
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.AddMarkupContent(119, "\r\n\r\n    ");

                // Fixed 68vh pane area. The scroll class is dropped while loader is true.
                formBuilder.OpenElement(120, "div");
                formBuilder.AddAttribute(121, "class", "card mb-2 " + (loader ? "" : "overflow-y-scroll"));
                formBuilder.AddAttribute(122, "style", "min-height: 68vh; height: 68vh;");
                formBuilder.OpenComponent<LoadingPanelComponent>(123);
                formBuilder.AddComponentParameter(124, "ApplyBackgroundShading", true);
                formBuilder.AddComponentParameter(125, "ZIndex", (int?)10);
                formBuilder.AddComponentParameter(126, "Visible", loader);
                // Lets the loading panel hide itself, and keeps loader in step when it does.
                formBuilder.AddComponentParameter(127, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => loader = value));
                formBuilder.AddAttribute(128, "ChildContent", (RenderFragment)(panelBuilder =>
                {
                    panelBuilder.OpenElement(129, "div");
                    panelBuilder.AddAttribute(130, "class", "tab-content");

                    panelBuilder.OpenElement(131, "div");
                    // Only the pane whose identifier equals activeGuid gets "show active". The
                    // other panes stay in the DOM but hidden.
                    panelBuilder.AddAttribute(132, "class", "tab-pane fade mb-sm-5 " + (activeGuid == TabGuid_GenelTanimlar ? "show active" : ""));
                    panelBuilder.AddAttribute(133, "id", "abonegeneltanimlar");
                    panelBuilder.AddAttribute(134, "role", "tabpanel");
                    // The component is created when its tab is current or was visited before. Each
                    // tab receives the same stok object as Hizmet and this page as HizmetPage, so
                    // its edits land in the model that save sends. When stok is replaced after a
                    // load, the new object flows in as a changed parameter.
                    if (activeGuid == TabGuid_GenelTanimlar || TabActive_GenelTanimlar)
                    {
                        panelBuilder.OpenComponent<AbonelikTanimi_GenelTanimlar>(135);
                        panelBuilder.AddComponentParameter(136, "Hizmet", ModelObjectStok.stok);
                        panelBuilder.AddComponentParameter(137, "HizmetPage", this);
                        panelBuilder.CloseComponent();
                    }
                    panelBuilder.CloseElement();

                    panelBuilder.AddMarkupContent(138, "\r\n                ");

                    panelBuilder.OpenElement(139, "div");
                    panelBuilder.AddAttribute(140, "class", "tab-pane fade mb-sm-5 " + (activeGuid == TabGuid_FiyatBilgisi ? "show active" : ""));
                    panelBuilder.AddAttribute(141, "id", "abonefiyatbilgisi");
                    panelBuilder.AddAttribute(142, "role", "tabpanel");
                    if (activeGuid == TabGuid_FiyatBilgisi || TabActive_FiyatBilgisi)
                    {
                        panelBuilder.OpenComponent<AbonelikTanimi_FiyatBilgisi>(143);
                        panelBuilder.AddComponentParameter(144, "Hizmet", ModelObjectStok.stok);
                        panelBuilder.AddComponentParameter(145, "HizmetPage", this);
                        panelBuilder.CloseComponent();
                    }
                    panelBuilder.CloseElement();

                    panelBuilder.AddMarkupContent(146, "\r\n                ");

                    panelBuilder.OpenElement(147, "div");
                    panelBuilder.AddAttribute(148, "class", "tab-pane fade mb-sm-5 " + (activeGuid == TabGuid_HareketBilgisi ? "show active" : ""));
                    panelBuilder.AddAttribute(149, "id", "abonehareketbilgisi");
                    panelBuilder.AddAttribute(150, "role", "tabpanel");
                    if (activeGuid == TabGuid_HareketBilgisi || TabActive_HareketBilgisi)
                    {
                        panelBuilder.OpenComponent<AbonelikTanimi_HareketBilgisi>(151);
                        panelBuilder.AddComponentParameter(152, "Hizmet", ModelObjectStok.stok);
                        panelBuilder.AddComponentParameter(153, "HizmetPage", this);
                        panelBuilder.CloseComponent();
                    }
                    panelBuilder.CloseElement();

                    panelBuilder.AddMarkupContent(154, "\r\n                ");

                    panelBuilder.OpenElement(155, "div");
                    panelBuilder.AddAttribute(156, "class", "tab-pane fade mb-sm-5 " + (activeGuid == TabGuid_MuhasebeKodlari ? "show active" : ""));
                    panelBuilder.AddAttribute(157, "id", "abonemuhasebe");
                    panelBuilder.AddAttribute(158, "role", "tabpanel");
                    // Same pattern as the other tabs; the MuhasebeKodlari tab renders the
                    // AbonelikTanimi_MuhasebeBilgisi component.
                    if (activeGuid == TabGuid_MuhasebeKodlari || TabActive_MuhasebeKodlari)
                    {
                        panelBuilder.OpenComponent<AbonelikTanimi_MuhasebeBilgisi>(159);
                        panelBuilder.AddComponentParameter(160, "Hizmet", ModelObjectStok.stok);
                        panelBuilder.AddComponentParameter(161, "HizmetPage", this);
                        panelBuilder.CloseComponent();
                    }
                    panelBuilder.CloseElement();

                    panelBuilder.AddMarkupContent(162, "\r\n                ");

                    panelBuilder.OpenElement(163, "div");
                    panelBuilder.AddAttribute(164, "class", "tab-pane fade mb-sm-5 " + (activeGuid == TabGuid_OzelKodlar ? "show active" : ""));
                    panelBuilder.AddAttribute(165, "id", "aboneozelkod");
                    panelBuilder.AddAttribute(166, "role", "tabpanel");
                    if (activeGuid == TabGuid_OzelKodlar || TabActive_OzelKodlar)
                    {
                        panelBuilder.OpenComponent<AbonelikTanimi_OzelKod>(167);
                        panelBuilder.AddComponentParameter(168, "Hizmet", ModelObjectStok.stok);
                        panelBuilder.AddComponentParameter(169, "HizmetPage", this);
                        panelBuilder.CloseComponent();
                    }
                    panelBuilder.CloseElement();

                    panelBuilder.CloseElement();
                }));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();
            }));
            // These close the EditForm, the desktop wrapper div and the root div.
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(170, "\r\n");
            // MessageBox, ToastProvider and KayitBilgisi sit outside both views and are captured
            // into fields. The fields stay null until the first render has run, which is why the
            // calls on them use ?.
            builder.OpenComponent<MessageBox>(171);
            builder.AddComponentReferenceCapture(172, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.AddMarkupContent(173, "\r\n");
            builder.OpenComponent<ToastProvider>(174);
            builder.AddComponentReferenceCapture(175, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.AddMarkupContent(176, "\r\n");
            builder.OpenComponent<KayitBilgisi>(177);
            builder.AddComponentReferenceCapture(178, value => KayitBilgisi = (KayitBilgisi)value);
            builder.CloseComponent();
        }

        #region Initial Stok Data
        /// <summary>
        /// Request model sent to insert and update. Its stok member is what every input, every tab
        /// and the EditContext work on.
        /// </summary>
        protected virtual StokInsertModel ModelObjectStok { get; set; } = new StokInsertModel();
        #endregion

        #region FooterButtons
        /// <summary>
        /// References filled by the capture calls in BuildRenderTree.
        /// </summary>
        StokKartMobil stokKartMobil = null!;
        MessageBox MessageBox = null!;
        ToastProvider Toast = null!;
        #endregion

        public ITabLayoutPage Parent { get; set; } = null!;

        public Guid GUID { get; set; }

        /// <summary>
        /// Placeholder only: OnInitialized replaces it, and OnAfterRender keeps it in step with the
        /// code.
        /// </summary>
        public string Title { get; set; } = "Abonelik Tanımı";
        public string Id { get; set; } = "stok_aboneliktanimpage";

        public bool SinglePage => false;

        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Dynamic;
        public Client.Components.Models.TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        /// <summary>
        /// Page parameters. Delete and save read the "id" entry: with it they act on an existing
        /// record, and without it save inserts.
        /// </summary>
        public Dictionary<string, object> PageParameters { get; set; } = null!;
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;

        /// <summary>
        /// Built once in OnInitialized. The layout calls it with a footer context whenever it
        /// renders the footer.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }

        protected KayitBilgisi KayitBilgisi = null!;

        /// <summary>
        /// Changes the root layout classes, and after a successful update it opens StokAra instead
        /// of returning to the list page.
        /// </summary>
        public bool FromPopup { get; set; } = false;

        /// <summary>
        /// Asks the tab layout to open another AbonelikTanimi page, passing this page along.
        /// </summary>
        protected virtual async Task ClickNewButton()
        {
            var tab = TabPageManager.GetTabLayout();
            if (tab != null)
            {
                await tab.OpenPage<AbonelikTanimi>(this);
            }
        }

        [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = null!;
        [Inject] PermissionManager permissionManager { get; set; } = null!;
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
        [Inject] MessageBoxManager messageBoxManager { get; set; } = null!;
        [Inject] AuthenticationStateProvider authProvider { get; set; } = null!;
        [Inject] HttpClient HttpClient { get; set; } = null!;
        [Inject] TabLayoutManager TabPageManager { get; set; } = null!;
        [Inject] EnumService EnumService { get; set; } = null!;
        [Inject] DateTimeService DateTimeService { get; set; } = null!;
        [Inject] Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] AuthStateMonitorService AuthMonitor { get; set; } = null!;
        [Inject] ParametreService parametreler { get; set; } = null!;
        [Inject] NavigationManager Navigation { get; set; } = null!;
        [Inject] ShortcutManager ShortcutManager { get; set; } = null!;
        [Inject] ApiService Api { get; set; } = null!;
        [Inject] Services.LoadingManager LoadingManager { get; set; } = null!;
        [Inject] IKTTheme KTTheme { get; set; } = null!;

        public void Dispose()
        {
        }

        /// <summary>
        /// Sets the title placeholder and the default tab, builds the footer, and wires validation.
        /// The footer lambda only runs later, so its order relative to the EditContext setup does
        /// not matter.
        /// </summary>
        protected override void OnInitialized()
        {
            Title = $"Abonelik Tanımı [ ]";
            activeGuid = TabGuid_GenelTanimlar;
            TabActive_GenelTanimlar = true;
            // The lambda is re-evaluated on each footer render, so the info-button check below
            // follows the record currently loaded.
            _footerFragment = context => builder=>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddAttribute(3, "TooltipText", (string)Localizer["kaydet"]);
                builder.AddAttribute(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(5, "IconCssClass", "fas fa-save fs-4");
                // The footer save always passes false for Kopyala.
                builder.AddAttribute(6, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object) this, (System.Func<System.Threading.Tasks.Task>) (() => this.ClickedSaveButton(false))));
                builder.CloseComponent();

                builder.AddContent(7, "\r\n\r\n               ");

                builder.OpenComponent<QuavinexTooltipButton>(8);
                builder.AddAttribute(9, "TooltipText", (string)Localizer["sil"]);
                builder.AddAttribute(10, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(11, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.AddAttribute(12, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object) this, new System.Func<System.Threading.Tasks.Task>(this.ClickedDeleteButton)));
                builder.CloseComponent();

                // The info button appears only once the record has a kayit_kullanici, which is the
                // case for a record loaded from the API.
                if (ModelObjectStok.stok.kayit_kullanici is not null)
                {
                    builder.OpenComponent<QuavinexTooltipButton>(13);
                    builder.AddAttribute(14, "TooltipText", (string)Localizer["kayitbilgisi"]);
                    builder.AddAttribute(15, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddAttribute(16, "IconCssClass", "fas fa-circle-info fs-4");
                    builder.AddAttribute(17, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object) this, (System.Action) (() =>
                    {
                        // Shows the record's audit data: creating and modifying user, and the date
                        // and time of each.
                        KayitBilgisi?.Init(ModelObjectStok.stok.kayit_kullanici, ModelObjectStok.stok.degistiren_kullanici, ModelObjectStok.stok.kayit_tarihi, ModelObjectStok.stok.kayit_saati, 
                        ModelObjectStok.stok.degistirilme_tarihi, ModelObjectStok.stok.degistirilme_saati);
                    })));
                    builder.CloseComponent();
                }
                
                builder.OpenComponent<QuavinexTooltipButton>(18);
                builder.AddAttribute(19, "TooltipText", (string)Localizer["kapat"]);
                builder.AddAttribute(20, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(21, "IconCssClass", "fas fa-times fs-4");
                // The close button passes true to ClosePage, whereas the paths after save and
                // delete pass false.
                builder.AddAttribute(22, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object) this, (System.Func<System.Threading.Tasks.Task>) (async () =>
                {
                    var tabPageLayout = TabPageManager.GetTabLayout();
                    if (tabPageLayout != null)
                    {
                        await tabPageLayout.ClosePage(this, true);
                    }
                })));
                builder.CloseComponent();

                builder.CloseElement();
            };

            // Wires the EditContext to the stok object that exists at this point. Validation
            // requests go to HandleValidationRequested, and every field change runs ValidateForm,
            // which keeps isFormValid and the layout current while the user types.
            editContext = new EditContext(this.ModelObjectStok.stok);
            messageStore = new ValidationMessageStore(editContext);
            editContext.SetFieldCssClassProvider(new CustomFieldCssClassProvider());
            editContext.OnValidationRequested += new EventHandler<ValidationRequestedEventArgs>(HandleValidationRequested);
            editContext.OnFieldChanged += async (sender, args) => await ValidateForm();

            base.OnInitialized();
        }


        /// <summary>
        /// Called by the tab layout when the page is created. With an "id" parameter the record is
        /// loaded on a background task, the method returns before that load finishes, and the
        /// results reach the UI through InvokeAsync. Without an "id" the page is seeded as a new
        /// record.
        /// </summary>
        public async Task OnCreatingPage(Client.Components.Models.TabLayoutCreatingPageEventArgs e)
        {
            // With no "id" entry FirstOrDefault yields a default pair whose Value is null, so val
            // is null and the new-record branch runs.
            var val = e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            if (!string.IsNullOrEmpty(val))
            {
                Task.Run(() =>
                {
                    ///Api'den gelen bilgiler doğrultusunda kayıt getirilir.
                    var loadResponse = Api.Send<StokModel>(EndPoints.StokGet, new (string Key, string Value)[] { ("id", val) });
                    if (loadResponse.Status == System.Net.HttpStatusCode.OK)
                    {
                        // A load counts as successful only when the HTTP status is OK and DURUM
                        // equals the message of NUMARATOR.Basarili. Any other outcome leaves the
                        // page as it is and shows an error message.
                        if (loadResponse.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                        {
                            // A missing ICERIK becomes an empty StokModel, which then goes through
                            // the a_tur check below.
                            var r = loadResponse.Response.ICERIK ?? new StokModel();

                            // Only records whose a_tur is "12" are accepted. Any other record
                            // shows an error toast and leaves the model untouched.
                            if (r.a_tur == "12")
                            {
                                ModelObjectStok.stok = r;
                                // Re-runs validation against the loaded values, and InvokeAsync
                                // moves the re-render onto the renderer's context, because this
                                // code runs on a background thread.
                                editContext.Validate();
                                InvokeAsync(() => StateHasChanged());
                            }
                            else
                                InvokeAsync(() => Toast?.ShowError("Seçilen kayıt abonelik tanımı değil."));
                            // Returning here keeps the generic error below from also appearing
                            // after a handled success or type mismatch.
                            return;
                        }
                    }
                    // Reached on a non-OK status or a DURUM mismatch. Shows the server's MESAJ, or
                    // the localized fallback when there is none.
                    InvokeAsync(() => Toast?.ShowError(loadResponse.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]));
                });
            }
            else
            {
                // A new record gets a code from ApiManager.Numarator with the arguments "2" and
                // "F", and fixed defaults. _akpas 1 selects the first choice in the active/passive
                // selector, and a_tur "12" matches the type that loading and saving require.
                ModelObjectStok.stok.kod = ApiManager.Numarator(Api, "2", "F");
                ModelObjectStok.stok._akpas = 1;
                ModelObjectStok.stok.a_aon = 2;
                ModelObjectStok.stok.a_son = 1;
                ModelObjectStok.stok.a_tur = "12";
            }
        }

        /// <summary>
        /// Rebuilds the title from the current code and refreshes the layout only when the text
        /// changed, so the refresh does not repeat after every render. For example, OnInitialized
        /// leaves "Abonelik Tanımı [ ]" with one space. With kod still null the first render builds
        /// the text with two spaces, which differs, so the layout is refreshed once. Later renders
        /// find the same text and skip the refresh.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            var newTitle = $"Abonelik Tanımı [ {ModelObjectStok.stok.kod} ]";
            if (Title != newTitle)
            {
                Title = newTitle;
                var tabPageLayout = TabPageManager.GetTabLayout();
                if (tabPageLayout != null)
                {
                    tabPageLayout.RefreshPage(this);
                }
            }

            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Validates once after the first render, so isFormValid and the mobile view start from the
        /// initial values and ChangeState refreshes a page that has already rendered.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await ValidateForm();
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Deletes the loaded record after a yes/no confirmation. A null code or name is rejected
        /// first; empty strings pass this check. Without an "id" parameter (an unsaved record)
        /// nothing happens, and answering anything but Yes also does nothing.
        /// </summary>
        public virtual async Task ClickedDeleteButton()
        {
            if (ModelObjectStok.stok.kod == null || ModelObjectStok.stok.adi == null)
            {
                Toast?.ShowError(Localizer["koduveyeaadibosolamaz"]);
                return;
            }

            var val = PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            if (!string.IsNullOrEmpty(val))
            {
                if(await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"],"Soru")==DialogResult.Yes)
                {
                    // The delete counts as successful only when the status is OK, DURUM matches
                    // and ICERIK is true.
                    var deleteResponse = Api.Send<bool>(EndPoints.StokDelete, new (string Key, string Value)[] { ("id", val) });
                    if (deleteResponse.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (deleteResponse.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                        {
                            if (deleteResponse.Response?.ICERIK==true)
                            {
                                // Resets the model and drops PageParameters, so the "id" is gone
                                // and a later save on this instance would insert. The page then
                                // closes.
                                ModelObjectStok.stok = new StokModel();
                                PageParameters = new Dictionary<string, object>();
                                await InvokeAsync(() => StateHasChanged());

                                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                                var t = TabPageManager.GetTabLayout();
                                if (t != null) await t.ClosePage(this, false);
                                return;
                            }
                        }
                    }
                    // Reached on a non-OK status, a DURUM mismatch or an ICERIK that is not true.
                    Toast?.ShowError(deleteResponse.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                }
            }
        }

        /// <summary>
        /// With an "id" in PageParameters this updates, and otherwise it inserts. Like delete, it
        /// rejects a null code or name; emptiness is then caught by form validation before sending.
        /// </summary>
        public virtual async Task ClickedSaveButton(bool Kopyala = false)
        {
            if (ModelObjectStok.stok.kod == null || ModelObjectStok.stok.adi == null)
            {
                Toast?.ShowError(Localizer["koduveyeaadibosolamaz"]);
                return;
            }

            // Runs the full validation. This also rejects whitespace-only code or name and an
            // empty a_birim before any request is sent.
            await ValidateForm();
            if (!isFormValid)
                return;

            var val = PageParameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            // Forces the record type to "12" on every save, so an update cannot move the record to
            // another type.
            ModelObjectStok.stok.a_tur = "12";

            // The request is sent without a unit list.
            ModelObjectStok.birim_listesi = null;

            if (!string.IsNullOrEmpty(val))
            {
                // Update path. ICERIK is a bool, and only true counts as success; each failure
                // level shows MESAJ or the localized fallback.
                var updateResponse = Api.Send<bool>(EndPoints.StokUpdate, ModelObjectStok);
                if (updateResponse.Status == System.Net.HttpStatusCode.OK)
                {
                    if (updateResponse.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        if (updateResponse.Response.ICERIK)
                        {
                            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                            var t = TabPageManager.GetTabLayout();
                            if (t != null)
                            {
                                // After an update from a popup, StokAra is opened. Otherwise the
                                // AbonelikTanimlari list is re-opened only if it is already open,
                                // and this page then closes.
                                if (FromPopup)
                                {
                                    await t.OpenPage<StokAra>();
                                }
                                else
                                {
                                    if (await t.IsOpen<AbonelikTanimlari>())
                                        await t.OpenPage<AbonelikTanimlari>();

                                    await t.ClosePage(this, false);
                                }
                            }
                        }
                        else Toast?.ShowError(updateResponse.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                    }
                    else Toast?.ShowError(updateResponse.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                }
                else Toast?.ShowError(updateResponse.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
            }
            else
            {
                // Insert path. ICERIK is an int, and 0 is treated as failure even when DURUM
                // matches; any other value counts as success. On success the AbonelikTanimlari
                // list is opened and this page closes.
                var insertResponse = Api.Send<int>(EndPoints.StokInsert, ModelObjectStok);
                if (insertResponse.Status == System.Net.HttpStatusCode.OK)
                {
                    if (insertResponse.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        if (insertResponse.Response?.ICERIK == 0)
                        {
                            Toast?.ShowError(insertResponse.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                        }
                        else
                        {
                            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                            var t = TabPageManager.GetTabLayout();
                            if (t != null)
                            {
                                await t.OpenPage<AbonelikTanimlari>();
                                await t.ClosePage(this, false);
                            }
                        }
                    }
                    else Toast?.ShowError(insertResponse.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                }
                else Toast?.ShowError(insertResponse.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
            }
        }

        /// <summary>
        /// Bound to F5 in the code input. It writes a new number into kod and re-renders.
        /// NotifyFieldChanged then raises OnFieldChanged, which also runs ValidateForm, and
        /// Validate refreshes the field messages.
        /// </summary>
        protected virtual void BelgeKodGetir()
        {
            ModelObjectStok.stok.kod = ApiManager.Numarator(Api, "2", "F");
            StateHasChanged();
            this.editContext.NotifyFieldChanged(FieldIdentifier.Create(() => ModelObjectStok.stok.kod));
            this.editContext.Validate();
        }

        protected List<StokModel> StokDataSource = new List<StokModel>();
        /// <summary>
        /// Rebuilds all messages from scratch on each validation. Whitespace counts as empty: a kod
        /// of "  " adds "Kod boş olamaz." under the kod field. a_birim is required, though no input
        /// in this markup edits it; the tab components receive the same stok object. Messages are
        /// keyed by the stok object and field name, so inputs bound to those properties show them.
        /// </summary>
        private void HandleValidationRequested(object? sender, ValidationRequestedEventArgs args)
        {
            messageStore.Clear();

            if (string.IsNullOrWhiteSpace(ModelObjectStok.stok.kod))
                messageStore.Add(new FieldIdentifier(ModelObjectStok.stok, "kod"), "Kod boş olamaz.");
            if (string.IsNullOrWhiteSpace(ModelObjectStok.stok.adi))
                messageStore.Add(new FieldIdentifier(ModelObjectStok.stok, "adi"), "Ad boş olamaz.");

            if (string.IsNullOrWhiteSpace(ModelObjectStok.stok.a_birim))
                messageStore.Add(new FieldIdentifier(ModelObjectStok.stok, "a_birim"), "Birim boş olamaz.");
        }

		
        /// <summary>
        /// Dispatches footer actions from the mobile view to the same handlers the desktop footer
        /// uses. "info" reads the audit fields from the model sent with the event, not from
        /// ModelObjectStok. An unknown action shows an error toast that names it.
        /// </summary>
        private async Task HandleItemClick((string FooterAction, QUAVINEXModels.Models.Api.StokModel Stok) e)
		{
			var (action, stokData) = e;
			switch (action)
			{
				case "save":
					await ClickedSaveButton();
					break;
				case "info":
					KayitBilgisi?.Init(stokData.kayit_kullanici, stokData.degistiren_kullanici, stokData.kayit_tarihi, 
						stokData.kayit_saati, stokData.degistirilme_tarihi, stokData.degistirilme_saati);
					break;
				case "close":
					var tabPageLayout = TabPageManager.GetTabLayout();
					if (tabPageLayout != null)
					{
						// Closes with true, the same as the desktop close button.
						await tabPageLayout.ClosePage(this, true);
					}
					break;
				case "delete":
					await ClickedDeleteButton();
					break;
				default:
					Toast?.ShowError($"Bilinmeyen işlem: {action}");
					break;
			}
		}
    }
}
