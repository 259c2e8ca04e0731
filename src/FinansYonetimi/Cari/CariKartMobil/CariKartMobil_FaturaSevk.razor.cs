/*
 * Renders a mobile form with two cards of plain text inputs that edit the bound CariData model in
 * place. The first card holds its fadres1–3, fgsm, ftel, femail and fpkod properties; the second
 * holds the matching s-prefixed ones. BuildRenderTree describes each card as an array of
 * AddressField records. RenderAddressCard draws one card's header and body, and it calls
 * RenderTextField once per record to emit a label and an input bound two ways through that
 * record's setter. A fixed attribute goes on every element and on the inline style block, which is
 * appended after the form container.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.Resources;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Claims;

namespace Client.Pages.FinansYonetimi.Cari.CariKartMobil
{
    public class CariKartMobil_FaturaSevk : ComponentBase
    {
        #region --> Parameters 
        /// <summary>
        /// Must be non-null before the first render, because BuildRenderTree reads and writes its
        /// properties without any null check and would throw otherwise. Edits are written straight
        /// into this instance, so the parent sees them without any callback.
        /// </summary>
        [Parameter] public CariModel? CariData { get; set; }
        [Parameter] public CariKart.Cari? CariPage { get; set; }
        #endregion

        #region --> Inject 
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }
        #endregion

        #region --> Rendering 
        /// <summary>
        /// Added as a valueless attribute to every element and to the icon markup. The same literal
        /// is hard-coded in the opening style tag of StyleMarkup, so changing it here means
        /// changing it there too.
        /// </summary>
        private const string ScopeAttribute = "b-5hh2f9wp33";

        /// <summary>
        /// Describes one input. Value is the model's value captured when the array is built and is
        /// used both as the displayed text and as the binder's current value. Setter writes the
        /// edited text back to the model. MaxLength is passed verbatim as the HTML maxlength
        /// attribute and is omitted when null. Wrapped nests the input in an extra div with class
        /// input-with-button.
        /// </summary>
        private readonly record struct AddressField(string Label, string? Value, Action<string?> Setter, string? MaxLength, bool Wrapped);

        /// <summary>
        /// Builds the whole tree by hand: an outer container div, one region per card, and then the
        /// style markup. Every card uses the same layout; only the title key and the model
        /// properties differ.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mobil-genel-container");
            builder.AddAttribute(2, ScopeAttribute);

            // Each card sits in its own region so that RenderAddressCard can reuse sequence
            // numbers 0–13 for both cards without the two sets colliding during diffing.
            builder.OpenRegion(3);
            RenderAddressCard(builder, "faturaadresbilgileri", new[]
            {
                new AddressField(Localizer["adres"].Value + " 1", CariData.fadres1, v => CariData.fadres1 = v, null, false),
                new AddressField(Localizer["adres"].Value + " 2", CariData.fadres2, v => CariData.fadres2 = v, null, true),
                new AddressField(Localizer["adres"].Value + " 3", CariData.fadres3, v => CariData.fadres3 = v, null, true),
                new AddressField(Localizer["gsm"].Value, CariData.fgsm, v => CariData.fgsm = v, "13", false),
                new AddressField(Localizer["telefon"].Value, CariData.ftel, v => CariData.ftel = v, "13", false),
                new AddressField(Localizer["eposta"].Value, CariData.femail, v => CariData.femail = v, "99", false),
                new AddressField(Localizer["postakodu"].Value, CariData.fpkod, v => CariData.fpkod = v, "16", false),
            });
            builder.CloseRegion();

            builder.OpenRegion(4);
            // Mirrors the first card field for field, but every getter and setter targets the
            // s-prefixed properties. Keep both arrays in the same order and with the same limits
            // if the cards should stay alike.
            RenderAddressCard(builder, "sevkadresbilgileri", new[]
            {
                new AddressField(Localizer["adres"].Value + " 1", CariData.sadres1, v => CariData.sadres1 = v, null, false),
                new AddressField(Localizer["adres"].Value + " 2", CariData.sadres2, v => CariData.sadres2 = v, null, true),
                new AddressField(Localizer["adres"].Value + " 3", CariData.sadres3, v => CariData.sadres3 = v, null, true),
                new AddressField(Localizer["gsm"].Value, CariData.sgsm, v => CariData.sgsm = v, "13", false),
                new AddressField(Localizer["telefon"].Value, CariData.stel, v => CariData.stel = v, "13", false),
                new AddressField(Localizer["eposta"].Value, CariData.semail, v => CariData.semail = v, "99", false),
                new AddressField(Localizer["postakodu"].Value, CariData.spkod, v => CariData.spkod = v, "16", false),
            });
            builder.CloseRegion();

            builder.CloseElement();

            // Added after the container is closed, so the style element is a sibling of the
            // container rather than a child. It is emitted again with every render.
            builder.AddMarkupContent(5, StyleMarkup);
        }

        /// <summary>
        /// Emits one card: a header with an icon and a localized title, then a body with one form
        /// group per field. titleKey is looked up through the localizer, not shown as is.
        /// </summary>
        private void RenderAddressCard(RenderTreeBuilder builder, string titleKey, IReadOnlyList<AddressField> fields)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mobile-card");
            builder.AddAttribute(2, ScopeAttribute);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "mobile-card-header");
            builder.AddAttribute(5, ScopeAttribute);
            // Raw markup is inserted as is, so the scope attribute is concatenated in by hand
            // instead of being added through AddAttribute.
            builder.AddMarkupContent(6, "<i class=\"fas fa-info-circle\" " + ScopeAttribute + "></i>");
            builder.OpenElement(7, "span");
            builder.AddAttribute(8, ScopeAttribute);
            builder.AddContent(9, Localizer[titleKey].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "mobile-card-body");
            builder.AddAttribute(12, ScopeAttribute);
            // Each field is wrapped in region 13 so that RenderTextField's own sequence numbers
            // (0–16) restart per field and do not clash with this method's numbers or with the
            // previous field's.
            foreach (var field in fields)
            {
                builder.OpenRegion(13);
                RenderTextField(builder, field);
                builder.CloseRegion();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Emits a label and a text input inside a form-group-mobile div. When Wrapped is set, the
        /// input also sits inside an inner div. The label is plain text with no for attribute
        /// linking it to the input.
        /// </summary>
        private void RenderTextField(RenderTreeBuilder builder, AddressField field)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group-mobile");
            builder.AddAttribute(2, ScopeAttribute);

            builder.OpenElement(3, "label");
            builder.AddAttribute(4, "class", "form-label-mobile");
            builder.AddAttribute(5, ScopeAttribute);
            builder.AddContent(6, field.Label);
            builder.CloseElement();

            // Opens the optional wrapper. The matching close below tests the same flag, so opens
            // and closes always balance.
            if (field.Wrapped)
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "input-with-button");
                builder.AddAttribute(9, ScopeAttribute);
            }

            builder.OpenElement(10, "input");
            builder.AddAttribute(11, "type", "text");
            builder.AddAttribute(12, "class", "form-control-mobile");
            // When MaxLength is null, sequence 13 is simply skipped; the renderer tolerates gaps
            // as long as the numbers keep ascending.
            if (field.MaxLength != null)
            {
                builder.AddAttribute(13, "maxlength", field.MaxLength);
            }
            // For a string, the formatted value is the string itself, so a null model property
            // gives an input with no value attribute.
            builder.AddAttribute(14, "value", BindConverter.FormatValue(field.Value));
            // The binder turns the DOM change event's text into a string and passes it to Setter.
            // Because it is tied to onchange, the model updates when the input commits (typically
            // on blur or Enter), not on each keystroke.
            builder.AddAttribute(15, "onchange", EventCallback.Factory.CreateBinder(this, field.Setter, field.Value));
            // Marks value as the attribute that the preceding onchange handler updates, so the
            // renderer keeps the input's DOM value in step with the model when it diffs.
            builder.SetUpdatesAttributeName("value");
            // The scope attribute comes after the binding attributes so that the value/onchange
            // pairing stays directly in front of the update marker.
            builder.AddAttribute(16, ScopeAttribute);
            builder.CloseElement();

            if (field.Wrapped)
            {
                // Closes the input-with-button wrapper opened above; this only runs when the same
                // Wrapped flag opened it.
                builder.CloseElement();
            }

            // Closes the form-group-mobile div that holds the label and input.
            builder.CloseElement();
        }

        /// <summary>
        /// The CSS is inlined as one markup string. Its selectors are plain class and :root
        /// selectors without the scope attribute, so once rendered the custom properties and rules
        /// apply to the whole document. Dark colors switch through the [data-bs-theme="dark"]
        /// overrides. Media queries tighten padding below 360px wide, widen it from 576px, compact
        /// the layout in short landscape views, and raise controls to 44px minimum height on
        /// coarse-pointer devices.
        /// </summary>
        private const string StyleMarkup = "<style b-5hh2f9wp33>\r\n    /* ========================================\r\n   STOK MOBİL GENEL TAB STYLES\r\n   ======================================== */\r\n\r\n:root {\r\n    --primary-color: #667eea;\r\n    --primary-gradient: linear-gradient(135deg, #667eea 0%, #764ba2 100%);\r\n    --card-bg: #ffffff;\r\n    --card-header-bg: linear-gradient(135deg, #f7fafc 0%, #edf2f7 100%);\r\n    --text-primary: #1a202c;\r\n    --text-secondary: #4a5568;\r\n    --text-muted: #718096;\r\n    --border-color: #e2e8f0;\r\n    --info-row-bg: #f7fafc;\r\n    --shadow-sm: 0 2px 8px rgba(0, 0, 0, 0.08);\r\n    --input-focus-shadow: 0 0 0 3px rgba(102, 126, 234, 0.15);\r\n}\r\n\r\n[data-bs-theme=\"dark\"] {\r\n    --card-bg: #1e293b;\r\n    --card-header-bg: linear-gradient(135deg, #334155 0%, #1e293b 100%);\r\n    --text-primary: #f1f5f9;\r\n    --text-secondary: #cbd5e1;\r\n    --text-muted: #94a3b8;\r\n    --border-color: #334155;\r\n    --info-row-bg: #0f172a;\r\n    --shadow-sm: 0 2px 8px rgba(0, 0, 0, 0.3);\r\n    --input-focus-shadow: 0 0 0 3px rgba(139, 92, 246, 0.15);\r\n}\r\n\r\n/* ========================================\r\n   MAIN CONTAINER\r\n   ======================================== */\r\n.mobil-genel-container {\r\n    display: flex;\r\n    flex-direction: column;\r\n    gap: 12px;\r\n    padding: 0;\r\n    width: 100%;\r\n}\r\n\r\n/* ========================================\r\n   MOBILE CARD COMPONENTS\r\n   ======================================== */\r\n.mobile-card {\r\n    background: var(--card-bg);\r\n    border-radius: 16px;\r\n    overflow: hidden;\r\n    box-shadow: var(--shadow-sm);\r\n    border: 1px solid var(--border-color);\r\n}\r\n\r\n.mobile-card-header {\r\n    display: flex;\r\n    align-items: center;\r\n    gap: 10px;\r\n    padding: 14px 16px;\r\n    background: var(--card-header-bg);\r\n    border-bottom: 1px solid var(--border-color);\r\n    font-size: 14px;\r\n    font-weight: 700;\r\n    color: var(--text-primary);\r\n    text-transform: uppercase;\r\n    letter-spacing: 0.5px;\r\n}\r\n\r\n    .mobile-card-header i {\r\n        color: var(--primary-color);\r\n        font-size: 18px;\r\n        flex-shrink: 0;\r\n    }\r\n\r\n    .mobile-card-header span {\r\n        flex: 1;\r\n    }\r\n\r\n.mobile-card-body {\r\n    padding: 16px;\r\n    display: flex;\r\n    flex-direction: column;\r\n    gap: 16px;\r\n}\r\n\r\n/* ========================================\r\n   FORM GROUPS\r\n   ======================================== */\r\n.form-group-mobile {\r\n    display: flex;\r\n    flex-direction: column;\r\n    gap: 8px;\r\n}\r\n\r\n.form-label-mobile {\r\n    display: block;\r\n    font-size: 11px;\r\n    font-weight: 600;\r\n    color: var(--text-muted);\r\n    text-transform: uppercase;\r\n    letter-spacing: 0.5px;\r\n    margin: 0;\r\n}\r\n\r\n/* ========================================\r\n   FORM CONTROLS\r\n   ======================================== */\r\n.form-control-mobile {\r\n    width: 100%;\r\n    padding: 12px 14px;\r\n    font-size: 14px;\r\n    color: var(--text-primary);\r\n    background: var(--card-bg);\r\n    border: 1px solid var(--border-color);\r\n    border-radius: 10px;\r\n    transition: all 0.3s ease;\r\n    -webkit-appearance: none;\r\n    -moz-appearance: none;\r\n    appearance: none;\r\n}\r\n\r\n    .form-control-mobile:focus {\r\n        outline: none;\r\n        border-color: var(--primary-color);\r\n        box-shadow: var(--input-focus-shadow);\r\n    }\r\n\r\n    .form-control-mobile:disabled {\r\n        opacity: 0.6;\r\n        cursor: not-allowed;\r\n        background: var(--info-row-bg);\r\n    }\r\n\r\n/* Select specific styling */\r\nselect.form-control-mobile {\r\n    background-image: url(\"data:image/svg+xml,%3csvg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 16 16'%3e%3cpath fill='none' stroke='%23718096' stroke-linecap='round' stroke-linejoin='round' stroke-width='2' d='M2 5l6 6 6-6'/%3e%3c/svg%3e\");\r\n    background-repeat: no-repeat;\r\n    background-position: right 12px center;\r\n    background-size: 16px 12px;\r\n    padding-right: 40px;\r\n}\r\n\r\n/* ========================================\r\n   RESPONSIVE ADJUSTMENTS\r\n   ======================================== */\r\n@media (max-width: 360px) {\r\n    .mobile-card-header {\r\n        padding: 12px 14px;\r\n        font-size: 13px;\r\n    }\r\n\r\n        .mobile-card-header i {\r\n            font-size: 16px;\r\n        }\r\n\r\n    .mobile-card-body {\r\n        padding: 14px;\r\n        gap: 14px;\r\n    }\r\n\r\n    .form-control-mobile {\r\n        padding: 10px 12px;\r\n        font-size: 13px;\r\n    }\r\n\r\n    .form-label-mobile {\r\n        font-size: 10px;\r\n    }\r\n\r\n    .btn-addon {\r\n        min-width: 40px;\r\n        padding: 0 10px;\r\n    }\r\n}\r\n\r\n@media (min-width: 576px) {\r\n    .mobil-genel-container {\r\n        padding: 0 8px;\r\n    }\r\n\r\n    .mobile-card {\r\n        border-radius: 20px;\r\n    }\r\n\r\n    .mobile-card-body {\r\n        padding: 20px;\r\n        gap: 18px;\r\n    }\r\n}\r\n\r\n/* Landscape Mode */\r\n@media (max-height: 500px) and (orientation: landscape) {\r\n    .mobil-genel-container {\r\n        gap: 8px;\r\n    }\r\n\r\n    .mobile-card {\r\n        border-radius: 12px;\r\n    }\r\n\r\n    .mobile-card-header {\r\n        padding: 10px 14px;\r\n    }\r\n\r\n    .mobile-card-body {\r\n        padding: 12px;\r\n        gap: 12px;\r\n    }\r\n\r\n    .form-control-mobile {\r\n        padding: 8px 12px;\r\n    }\r\n\r\n    .form-group-mobile {\r\n        gap: 6px;\r\n    }\r\n}\r\n\r\n/* ========================================\r\n   DARK MODE OVERRIDES\r\n   ======================================== */\r\n[data-bs-theme=\"dark\"] .mobile-card {\r\n    background: var(--card-bg);\r\n    border-color: var(--border-color);\r\n}\r\n\r\n[data-bs-theme=\"dark\"] .mobile-card-header {\r\n    background: var(--card-header-bg);\r\n}\r\n\r\n    [data-bs-theme=\"dark\"] .mobile-card-header i {\r\n        color: #a78bfa;\r\n    }\r\n\r\n[data-bs-theme=\"dark\"] .form-control-mobile {\r\n    background: var(--card-bg);\r\n    color: var(--text-primary);\r\n    border-color: var(--border-color);\r\n}\r\n\r\n    [data-bs-theme=\"dark\"] .form-control-mobile:focus {\r\n        border-color: #a78bfa;\r\n        box-shadow: 0 0 0 3px rgba(167, 139, 250, 0.15);\r\n    }\r\n\r\n[data-bs-theme=\"dark\"] select.form-control-mobile {\r\n    background-image: url(\"data:image/svg+xml,%3csvg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 16 16'%3e%3cpath fill='none' stroke='%2394a3b8' stroke-linecap='round' stroke-linejoin='round' stroke-width='2' d='M2 5l6 6 6-6'/%3e%3c/svg%3e\");\r\n}\r\n\r\n[data-bs-theme=\"dark\"] .btn-addon {\r\n    background: linear-gradient(135deg, #a78bfa 0%, #8b5cf6 100%);\r\n}\r\n\r\n/* ========================================\r\n   ACCESSIBILITY\r\n   ======================================== */\r\n.form-control-mobile:focus-visible {\r\n    outline: 2px solid var(--primary-color);\r\n    outline-offset: 2px;\r\n}\r\n\r\n.btn-addon:focus-visible {\r\n    outline: 2px solid white;\r\n    outline-offset: 2px;\r\n}\r\n\r\n/* ========================================\r\n   TOUCH OPTIMIZATION\r\n   ======================================== */\r\n@media (hover: none) and (pointer: coarse) {\r\n    .form-control-mobile,\r\n    .btn-addon {\r\n        min-height: 44px;\r\n    }\r\n}\r\n\r\n</style>";
        #endregion

    }

}
