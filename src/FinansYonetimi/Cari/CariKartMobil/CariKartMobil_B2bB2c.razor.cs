/*
 * Renders a mobile card list for viewing and editing a customer record's B2B and B2C membership
 * flags, user names and passwords, and writes each change straight back into the CariModel the
 * parent passes in. The render tree is built by hand. BuildRenderTree emits the container and
 * calls RenderUyelikKarti once per channel, which calls RenderKararSelect for the yes/no
 * membership choice and RenderMetinAlani for the credential inputs. The yes/no options come from
 * kararDict, which OnInitializedAsync fills before the first render. The credential fields appear
 * only while the membership value is "1", so picking an option re-renders the card with or without
 * them.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.FinansYonetimi.Cari.CariKartMobil
{
    /// <summary>
    /// Component class with no Razor markup of its own; all output comes from the BuildRenderTree
    /// override, so any markup change has to be made through the RenderTreeBuilder calls below.
    /// </summary>
    public class CariKartMobil_B2bB2c : ComponentBase
    {
        /// <summary>
        /// Attribute name stamped on every element built with AddAttribute. The markup strings
        /// passed to AddMarkupContent hard-code the same literal instead of using this constant, so
        /// changing it means editing those strings too. Otherwise the header, labels and style tag
        /// carry a different attribute than the other elements.
        /// </summary>
        private const string Scope = "b-8w09c7xzde";

        /// <summary>
        /// Model edited in place: the setter lambdas in BuildRenderTree assign to its b2b, b2c,
        /// kadi and sifre properties, so the parent's object holds the edits without any callback.
        /// It must be non-null by the time OnInitializedAsync runs, because that method
        /// dereferences it.
        /// </summary>
        [Parameter] public CariModel CariData { get; set; }
        [Parameter] public CariKart.Cari CariPage { get; set; }

        /// <summary>
        /// The injected services are assigned by the dependency injection container when the
        /// component is created, before OnInitializedAsync runs.
        /// </summary>
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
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

        /// <summary>
        /// Options for the yes/no select: each key is written as an option value and its text is
        /// shown to the user. Keys 0 and 1 render as "0" and "1", the same strings stored in
        /// CariData.b2b and b2c, which is what lets the select show the current choice.
        /// </summary>
        Dictionary<int, string> kararDict = new Dictionary<int, string>();
        /// <summary>
        /// The framework runs this once per component instance, so the two Add calls never meet an
        /// existing key; calling it again on the same instance would throw ArgumentException on the
        /// duplicate key 0.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
             
            kararDict.Add(0, "Hayır");
            kararDict.Add(1, "Evet");

            // ??= replaces only null, so a record with no flag shows "Hayır" and hides the
            // credential fields. An empty string, or any value other than "0" or "1", is left as
            // it is, matches no option and keeps the fields hidden, because only "1" shows them.
            CariData.b2b ??= "0";
            CariData.b2c ??= "0";

            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Sequence numbers are literals, unique within this method. The diff matches frames
        /// between renders by them, so each must stay fixed for its source position and never be
        /// computed at runtime.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Outer container; the third CloseElement at the end closes it, after hareket-content
            // and hareket-list.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "hareket-mobil-container");
            builder.AddAttribute(2, Scope);
            // Static header with the cart icon and title. Markup content goes in as raw HTML, so
            // the scope attribute has to be written into the string by hand.
            builder.AddMarkupContent(3, "<div class=\"hareket-header\" b-8w09c7xzde><i class=\"fas fa-shopping-cart\" b-8w09c7xzde></i>\n        <span b-8w09c7xzde>B2B & B2C BİLGİLERİ</span></div>\n    ");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "hareket-content");
            builder.AddAttribute(6, Scope);
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "hareket-list");
            builder.AddAttribute(9, Scope);

            // Each helper numbers its own frames from 0, which would clash with the numbers used
            // in this method. OpenRegion gives each call its own sequence space, and the distinct
            // region numbers 10 and 11 let the diff tell the B2B card from the B2C card.
            builder.OpenRegion(10);
            // The current values are passed for display and the lambdas for write-back. A string
            // argument cannot carry a change back to the caller, so the setters are the only way
            // an edit reaches CariData.
            RenderUyelikKarti(builder, "B2B",
                CariData.b2b, v => CariData.b2b = v,
                CariData.b2bkadi, v => CariData.b2bkadi = v,
                CariData.b2bsifre, v => CariData.b2bsifre = v);
            builder.CloseRegion();

            builder.OpenRegion(11);
            RenderUyelikKarti(builder, "B2C",
                CariData.b2c, v => CariData.b2c = v,
                CariData.b2ckadi, v => CariData.b2ckadi = v,
                CariData.b2csifre, v => CariData.b2csifre = v);
            builder.CloseRegion();

            // Closes, in order, hareket-list, hareket-content and the outer container.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The style element is added after the container closes, as a sibling at the top level
            // of the component's output. Its rules use plain class selectors without the scope
            // attribute, so they apply to any matching element on the page while this component is
            // rendered.
            builder.AddMarkupContent(12, "<style b-8w09c7xzde>" + Stil + "</style>");
        }

        /// <summary>
        /// Builds one card: a header titled from baslik, a membership select and, when the
        /// membership value is "1", user name and password inputs. For baslik "B2B" the title reads
        /// "B2B Bilgileri" and the label "B2B Üyesi". The uyelik argument is the value at render
        /// time. After the user picks an option, the setter updates the model and the component
        /// re-renders, so the condition is checked again with the new value.
        /// </summary>
        private void RenderUyelikKarti(RenderTreeBuilder builder, string baslik,
            string uyelik, Action<string> uyelikSetter,
            string kullaniciAdi, Action<string> kullaniciAdiSetter,
            string sifre, Action<string> sifreSetter)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "hareket-card");
            builder.AddAttribute(2, Scope);
            // baslik is placed into raw HTML; here the callers pass only the constants "B2B" and
            // "B2C".
            builder.AddMarkupContent(3, $"<div class=\"hareket-card-header\" b-8w09c7xzde><div class=\"hareket-main-info\" b-8w09c7xzde><h3 class=\"hareket-title\" b-8w09c7xzde>{baslik} Bilgileri</h3></div></div>");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "hareket-card-body");
            builder.AddAttribute(6, Scope);

            // form-group wrapper for the membership label and select. Numbers in this method
            // restart at 0 and are kept apart from BuildRenderTree's by the region opened there.
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "form-group");
            builder.AddAttribute(9, Scope);
            builder.AddMarkupContent(10, $"<label class=\"form-label\" b-8w09c7xzde>{baslik} Üyesi</label>");
            // Region 11 keeps RenderKararSelect's numbering apart from this method's. It is not
            // the same as region 11 in BuildRenderTree, since each method's numbers are compared
            // only within the region its caller opened.
            builder.OpenRegion(11);
            RenderKararSelect(builder, uyelik, uyelikSetter);
            builder.CloseRegion();
            builder.CloseElement();

            // Only the exact string "1" shows the fields. Switching back to "0" removes the inputs
            // from the tree but leaves the stored user name and password on CariData unchanged.
            if (uyelik == "1")
            {
                // Two regions are needed because RenderMetinAlani is called twice and both calls
                // emit the same sequence numbers; without separate regions the two inputs would
                // share numbers in one sequence space.
                builder.OpenRegion(12);
                RenderMetinAlani(builder, "Kullanıcı Adı", "text", kullaniciAdi, kullaniciAdiSetter);
                builder.CloseRegion();

                builder.OpenRegion(13);
                RenderMetinAlani(builder, "Şifre", "password", sifre, sifreSetter);
                builder.CloseRegion();
            }

            // Closes hareket-card-body, then hareket-card.
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders a select bound to a string value, with one option per kararDict entry.
        /// CreateBinder with receiver this wraps the setter, so the change event's value is
        /// converted to a string and passed to it, and the component then re-renders.
        /// SetUpdatesAttributeName tells the renderer that the onchange handler updates value,
        /// which keeps the renderer's copy of that attribute in step with what the browser shows.
        /// </summary>
        private void RenderKararSelect(RenderTreeBuilder builder, string deger, Action<string> setter)
        {
            builder.OpenElement(0, "select");
            builder.AddAttribute(1, "class", "form-input");
            // For a string, FormatValue returns the value unchanged. The browser selects the
            // option whose value equals it, so "0" selects Hayır and "1" selects Evet.
            builder.AddAttribute(2, "value", BindConverter.FormatValue(deger));
            builder.AddAttribute(3, "onchange", EventCallback.Factory.CreateBinder(this, setter, deger));
            builder.SetUpdatesAttributeName("value");
            builder.AddAttribute(4, Scope);
            // The loop reuses sequence numbers 5 to 8 for every option, which is how repeated
            // content is numbered; with no keys, the diff matches options between renders by
            // position.
            foreach (KeyValuePair<int, string> karar in kararDict)
            {
                builder.OpenElement(5, "option");
                // The int key is passed as object, so the renderer writes it as the attribute text
                // "0" or "1", matching the string flags held in CariData.
                builder.AddAttribute(6, "value", (object)karar.Key);
                builder.AddAttribute(7, Scope);
                builder.AddContent(8, karar.Value);
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one labelled input, text or password according to tip, bound to a string with
        /// the same binder pattern as RenderKararSelect. The new value reaches the setter when the
        /// browser fires change, not on each keystroke, so the model updates once the user commits
        /// the edit.
        /// </summary>
        private void RenderMetinAlani(RenderTreeBuilder builder, string etiket, string tip, string deger, Action<string> setter)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group");
            builder.AddAttribute(2, Scope);
            builder.AddMarkupContent(3, $"<label class=\"form-label\" b-8w09c7xzde>{etiket}</label>");
            builder.OpenElement(4, "input");
            builder.AddAttribute(5, "type", tip);
            builder.AddAttribute(6, "class", "form-input");
            // The browser stops typing at 99 characters; no length check is made on the C# side
            // before the setter writes the value into CariData.
            builder.AddAttribute(7, "maxlength", "99");
            builder.AddAttribute(8, "value", BindConverter.FormatValue(deger));
            builder.AddAttribute(9, "onchange", EventCallback.Factory.CreateBinder(this, setter, deger));
            builder.SetUpdatesAttributeName("value");
            builder.AddAttribute(10, Scope);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Stylesheet emitted inline by BuildRenderTree. Because it is a verbatim string, the
        /// doubled quotes in the dark-mode selectors produce the attribute match
        /// [data-bs-theme="dark"]. Colours come partly from CSS variables such as --card-bg and
        /// --border-color, which this string uses but does not define.
        /// </summary>
        private const string Stil = @"
    /* ============================================
   HAREKET MOBİL CONTAINER
   ============================================ */
.hareket-mobil-container {
    display: flex;
    flex-direction: column;
    height: 100%;
    background: var(--card-bg);
}

/* ============================================
   HAREKET TABS
   ============================================ */
.hareket-tabs {
    display: flex;
    background: var(--card-header-bg);
    border-bottom: 2px solid var(--border-color);
    padding: 8px 12px;
    gap: 8px;
}

.hareket-tab {
    flex: 1;
    display: flex;
    align-items: center;
    justify-content: center;
    gap: 8px;
    padding: 10px 16px;
    border: none;
    border-radius: 10px;
    background: transparent;
    color: var(--text-secondary);
    font-size: 13px;
    font-weight: 700;
    cursor: pointer;
    transition: all 0.3s ease;
    text-transform: uppercase;
    letter-spacing: 0.5px;
}

    .hareket-tab i {
        font-size: 16px;
    }

    .hareket-tab:active {
        transform: scale(0.95);
    }

    .hareket-tab.active {
        background: var(--primary-gradient);
        color: white;
        box-shadow: 0 4px 12px rgba(102, 126, 234, 0.3);
    }

/* ============================================
   FİLTRE SECTİON
   ============================================ */
.hareket-filter-section {
    padding: 12px;
    background: var(--info-row-bg);
    border-bottom: 1px solid var(--border-color);
}

.filter-row {
    display: flex;
    gap: 8px;
    margin-bottom: 8px;
}

.filter-item {
    flex: 1;
    display: flex;
    flex-direction: column;
    gap: 4px;
}

    .filter-item.full-width {
        flex: 1 1 100%;
    }

.filter-label {
    display: flex;
    align-items: center;
    gap: 6px;
    font-size: 11px;
    font-weight: 700;
    color: var(--text-secondary);
    text-transform: uppercase;
    letter-spacing: 0.5px;
}

    .filter-label i {
        color: #667eea;
        font-size: 12px;
    }

.filter-input,
.filter-select {
    width: 100%;
    padding: 8px 12px;
    border: 2px solid var(--border-color);
    border-radius: 8px;
    background: var(--card-bg);
    color: var(--text-primary);
    font-size: 13px;
    font-weight: 600;
    transition: all 0.2s ease;
}

    .filter-input:focus,
    .filter-select:focus {
        outline: none;
        border-color: #667eea;
        box-shadow: 0 0 0 3px rgba(102, 126, 234, 0.1);
    }

.filter-actions {
    display: flex;
    gap: 8px;
    margin-top: 12px;
}

.filter-btn {
    flex: 1;
    display: flex;
    align-items: center;
    justify-content: center;
    gap: 6px;
    padding: 10px 16px;
    border: none;
    border-radius: 10px;
    font-size: 13px;
    font-weight: 700;
    cursor: pointer;
    transition: all 0.2s ease;
}

    .filter-btn i {
        font-size: 14px;
    }

    .filter-btn:active {
        transform: scale(0.95);
    }

.search-btn {
    background: var(--primary-gradient);
    color: white;
    box-shadow: 0 4px 12px rgba(102, 126, 234, 0.3);
}

    .search-btn:hover {
        box-shadow: 0 6px 16px rgba(102, 126, 234, 0.4);
    }

.report-btn {
    background: var(--success-gradient);
    color: white;
    box-shadow: 0 4px 12px rgba(72, 187, 120, 0.3);
}

    .report-btn:hover {
        box-shadow: 0 6px 16px rgba(72, 187, 120, 0.4);
    }

/* ============================================
   HAREKET CONTENT
   ============================================ */
.hareket-content {
    flex: 1;
    overflow-y: auto;
    padding: 12px;
}

/* ============================================
   LOADING
   ============================================ */
.loading-container {
    display: flex;
    flex-direction: column;
    align-items: center;
    justify-content: center;
    padding: 40px 20px;
    gap: 12px;
}

    .loading-container span {
        font-size: 14px;
        font-weight: 600;
        color: var(--text-secondary);
    }

.spinner {
    width: 40px;
    height: 40px;
    border: 4px solid var(--border-color);
    border-top-color: #667eea;
    border-radius: 50%;
    animation: spin 0.8s linear infinite;
}

@keyframes spin {
    to {
        transform: rotate(360deg);
    }
}

/* ============================================
   HAREKET LIST & CARDS
   ============================================ */
.hareket-list {
    display: flex;
    flex-direction: column;
    gap: 12px;
}

.hareket-card {
    background: var(--card-bg);
    border-radius: 14px;
    overflow: hidden;
    box-shadow: var(--shadow-sm);
    border: 2px solid transparent;
    transition: all 0.3s ease;
    cursor: pointer;
}

    .hareket-card:active {
        transform: scale(0.98);
    }

    .hareket-card:hover {
        border-color: #667eea;
        box-shadow: var(--shadow-md);
    }

.hareket-card-header {
    display: flex;
    justify-content: space-between;
    align-items: center;
    padding: 12px;
    background: var(--card-header-bg);
    border-bottom: 1px solid var(--border-color);
}

.hareket-main-info {
    flex: 1;
    display: flex;
    flex-direction: column;
    gap: 4px;
}

.hareket-title {
    font-size: 15px;
    font-weight: 700;
    color: var(--text-primary);
    margin: 0;
    line-height: 1.3;
}

.hareket-date {
    display: flex;
    align-items: center;
    gap: 6px;
    font-size: 12px;
    font-weight: 600;
    color: var(--text-secondary);
}

    .hareket-date i {
        color: #667eea;
        font-size: 11px;
    }

.hareket-arrow {
    font-size: 18px;
    color: #667eea;
    transition: all 0.3s ease;
}

.hareket-card:hover .hareket-arrow {
    transform: translateX(4px);
}

.hareket-card-body {
    padding: 12px;
    display: flex;
    flex-direction: column;
    gap: 8px;
}

.hareket-info-row {
    display: flex;
    justify-content: space-between;
    align-items: center;
    padding: 8px 10px;
    background: var(--info-row-bg);
    border-radius: 8px;
    transition: all 0.2s ease;
}

    .hareket-info-row:hover {
        background: var(--border-color);
    }

.hareket-label {
    font-size: 12px;
    font-weight: 600;
    color: var(--text-secondary);
}

.hareket-value {
    font-size: 13px;
    font-weight: 700;
    color: var(--text-primary);
    text-align: right;
}

    .hareket-value.highlight {
        color: #667eea;
        font-size: 14px;
    }

    .hareket-value.price {
        color: #48bb78;
        font-size: 14px;
    }

    .hareket-value.out {
        color: #f56565;
        font-size: 14px;
    }

/* ============================================
   EMPTY STATE
   ============================================ */
.empty-state {
    display: flex;
    flex-direction: column;
    align-items: center;
    justify-content: center;
    padding: 60px 20px;
    gap: 16px;
}

    .empty-state i {
        font-size: 64px;
        color: var(--text-muted);
        opacity: 0.5;
    }

    .empty-state p {
        font-size: 15px;
        font-weight: 600;
        color: var(--text-secondary);
        margin: 0;
    }

/* ============================================
   RESPONSİVE
   ============================================ */
@media (max-width: 360px) {
    .hareket-tab span {
        font-size: 11px;
    }

    .hareket-title {
        font-size: 14px;
    }

    .filter-btn span {
        display: none;
    }

    .filter-btn i {
        font-size: 16px;
    }
}

/* ============================================
   DARK MODE
   ============================================ */
[data-bs-theme=""dark""] .hareket-mobil-container {
    background: #0f172a;
}

[data-bs-theme=""dark""] .hareket-card {
    background: #1e293b;
}

[data-bs-theme=""dark""] .hareket-card-header {
    background: #334155;
}

[data-bs-theme=""dark""] .filter-input,
[data-bs-theme=""dark""] .filter-select {
    background: #1e293b;
    border-color: #334155;
}

    [data-bs-theme=""dark""] .filter-input:focus,
    [data-bs-theme=""dark""] .filter-select:focus {
        border-color: #667eea;
    }

/* ============================================
   SCROLLBAR
   ============================================ */
.hareket-content::-webkit-scrollbar {
    width: 6px;
}

.hareket-content::-webkit-scrollbar-track {
    background: var(--info-row-bg);
}

.hareket-content::-webkit-scrollbar-thumb {
    background: var(--border-color);
    border-radius: 3px;
}

    .hareket-content::-webkit-scrollbar-thumb:hover {
        background: #667eea;
    }
/* ============================================
   MODAL OVERLAY & CONTENT
   ============================================ */
.modal-overlay {
    position: fixed;
    top: 0;
    left: 0;
    right: 0;
    bottom: 0;
    background: rgba(0, 0, 0, 0.6);
    backdrop-filter: blur(4px);
    display: flex;
    align-items: center;
    justify-content: center;
    z-index: 1000;
    padding: 20px;
    animation: fadeIn 0.2s ease;
}

@keyframes fadeIn {
    from {
        opacity: 0;
    }

    to {
        opacity: 1;
    }
}

.modal-content {
    background: var(--card-bg);
    border-radius: 16px;
    width: 100%;
    max-width: 500px;
    max-height: 90vh;
    overflow: hidden;
    box-shadow: 0 20px 60px rgba(0, 0, 0, 0.3);
    display: flex;
    flex-direction: column;
    animation: slideUp 0.3s ease;
}

@keyframes slideUp {
    from {
        transform: translateY(20px);
        opacity: 0;
    }

    to {
        transform: translateY(0);
        opacity: 1;
    }
}

/* ============================================
   MODAL HEADER
   ============================================ */
.modal-header {
    display: flex;
    justify-content: space-between;
    align-items: center;
    padding: 16px 20px;
    background: var(--card-header-bg);
    border-bottom: 2px solid var(--border-color);
}

    .modal-header h3 {
        font-size: 18px;
        font-weight: 700;
        color: var(--text-primary);
        margin: 0;
    }

.modal-close {
    display: flex;
    align-items: center;
    justify-content: center;
    width: 32px;
    height: 32px;
    border: none;
    border-radius: 8px;
    background: transparent;
    color: var(--text-secondary);
    cursor: pointer;
    transition: all 0.2s ease;
}

    .modal-close i {
        font-size: 18px;
    }

    .modal-close:hover {
        background: var(--info-row-bg);
        color: var(--text-primary);
    }

    .modal-close:active {
        transform: scale(0.95);
    }

/* ============================================
   MODAL BODY
   ============================================ */
.modal-body {
    flex: 1;
    overflow-y: auto;
    padding: 20px;
}

/* ============================================
   FORM ELEMENTS
   ============================================ */
.form-group {
    margin-bottom: 16px;
}

    .form-group:last-child {
        margin-bottom: 0;
    }

.form-label {
    display: block;
    font-size: 13px;
    font-weight: 700;
    color: var(--text-secondary);
    margin-bottom: 8px;
    text-transform: uppercase;
    letter-spacing: 0.5px;
}

.form-input,
.form-textarea {
    width: 100%;
    padding: 12px 14px;
    border: 2px solid var(--border-color);
    border-radius: 10px;
    background: var(--card-bg);
    color: var(--text-primary);
    font-size: 14px;
    font-weight: 600;
    transition: all 0.2s ease;
    font-family: inherit;
}

    .form-input:focus,
    .form-textarea:focus {
        outline: none;
        border-color: #667eea;
        box-shadow: 0 0 0 3px rgba(102, 126, 234, 0.1);
    }

    .form-input:disabled {
        background: var(--info-row-bg);
        color: var(--text-secondary);
        cursor: not-allowed;
        opacity: 0.7;
    }

.form-textarea {
    resize: vertical;
    min-height: 100px;
}

/* ============================================
   MODAL FOOTER
   ============================================ */
.modal-footer {
    display: flex;
    gap: 12px;
    padding: 16px 20px;
    background: var(--info-row-bg);
    border-top: 1px solid var(--border-color);
}

.modal-btn {
    flex: 1;
    display: flex;
    align-items: center;
    justify-content: center;
    gap: 8px;
    padding: 12px 20px;
    border: none;
    border-radius: 10px;
    font-size: 14px;
    font-weight: 700;
    cursor: pointer;
    transition: all 0.2s ease;
}

    .modal-btn i {
        font-size: 16px;
    }

    .modal-btn:active {
        transform: scale(0.95);
    }

.cancel-btn {
    background: var(--card-bg);
    color: var(--text-secondary);
    border: 2px solid var(--border-color);
}

    .cancel-btn:hover {
        background: var(--info-row-bg);
        border-color: var(--text-secondary);
        color: var(--text-primary);
    }

.save-btn {
    background: var(--primary-gradient);
    color: white;
    box-shadow: 0 4px 12px rgba(102, 126, 234, 0.3);
}

    .save-btn:hover {
        box-shadow: 0 6px 16px rgba(102, 126, 234, 0.4);
    }

/* ============================================
   MODAL SCROLLBAR
   ============================================ */
.modal-body::-webkit-scrollbar {
    width: 6px;
}

.modal-body::-webkit-scrollbar-track {
    background: var(--info-row-bg);
}

.modal-body::-webkit-scrollbar-thumb {
    background: var(--border-color);
    border-radius: 3px;
}

    .modal-body::-webkit-scrollbar-thumb:hover {
        background: #667eea;
    }

/* ============================================
   DARK MODE - MODAL
   ============================================ */
[data-bs-theme=""dark""] .modal-content {
    background: #1e293b;
}

[data-bs-theme=""dark""] .modal-header {
    background: #334155;
    border-bottom-color: #475569;
}

[data-bs-theme=""dark""] .modal-footer {
    background: #0f172a;
    border-top-color: #334155;
}

[data-bs-theme=""dark""] .form-input,
[data-bs-theme=""dark""] .form-textarea {
    background: #0f172a;
    border-color: #334155;
    color: #e2e8f0;
}

    [data-bs-theme=""dark""] .form-input:disabled {
        background: #334155;
        color: #64748b;
    }

    [data-bs-theme=""dark""] .form-input:focus,
    [data-bs-theme=""dark""] .form-textarea:focus {
        border-color: #667eea;
    }

[data-bs-theme=""dark""] .cancel-btn {
    background: #334155;
    border-color: #475569;
    color: #94a3b8;
}

    [data-bs-theme=""dark""] .cancel-btn:hover {
        background: #475569;
        color: #e2e8f0;
    }

/* ============================================
   RESPONSIVE - MODAL
   ============================================ */
@media (max-width: 480px) {
    .modal-overlay {
        padding: 12px;
    }

    .modal-content {
        max-height: 95vh;
    }

    .modal-header {
        padding: 14px 16px;
    }

        .modal-header h3 {
            font-size: 16px;
        }

    .modal-body {
        padding: 16px;
    }

    .modal-footer {
        padding: 14px 16px;
        flex-direction: column;
    }

    .modal-btn {
        width: 100%;
    }

    .form-label {
        font-size: 12px;
    }

    .form-input,
    .form-textarea {
        padding: 10px 12px;
        font-size: 13px;
    }
}

";
    }
}
