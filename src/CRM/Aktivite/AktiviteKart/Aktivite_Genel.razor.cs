/*
 * Renders the general section of an activity card as a hand-built Blazor render tree: two
 * QuavinexTreeContent groups inside a padded row, one with the title and three pick lists, the
 * other with start and end date-times. Each input is wired to a property of Model through a Value,
 * ValueChanged and ValueExpression triple, so user edits are written straight into the
 * CrmAktiviteModel instance and this class has no separate save or copy step. The three option
 * lists are fixed in code, and BuildRenderTree reads them and Model again on every render.
 */
using Client.Components;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Utilities;
using Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Collections.Generic;
using Starterkit._keenthemes.libs;
using Client.Components.InputGroups;
using QUAVINEXModels.Models.Api;


namespace Client.Pages.CRM.Aktivite.AktiviteKart
{
    public class Aktivite_Genel : ComponentBase
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor {  get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api {  get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Every input below edits this object in place; the default instance means the
        /// Model.baslik-style reads do not hit null when the parent passes no model.
        /// </summary>
        [Parameter] public QUAVINEXModels.Models.Api.CrmAktiviteModel Model { get; set; } = new QUAVINEXModels.Models.Api.CrmAktiviteModel();

        // Aktivite Türü Listesi
        protected List<KeyValuePair<string, string>> AktiviteTipleri { get; set; } = new List<KeyValuePair<string, string>>()
        {
            new KeyValuePair<string, string>("Arama", "Arama"),
            new KeyValuePair<string, string>("Toplantı", "Toplantı"),
            new KeyValuePair<string, string>("Ziyaret", "Ziyaret"),
            new KeyValuePair<string, string>("E-posta", "E-posta"),
            new KeyValuePair<string, string>("Görev", "Görev")
        };

        // Durum Listesi
        protected List<KeyValuePair<string, string>> AktiviteDurumlari { get; set; } = new List<KeyValuePair<string, string>>()
        {
            new KeyValuePair<string, string>("Planlandı", "Planlandı"),
            new KeyValuePair<string, string>("Tamamlandı", "Tamamlandı"),
            new KeyValuePair<string, string>("İptal", "İptal")
        };

        // Öncelik Listesi
        protected List<KeyValuePair<string, string>> OncelikListesi { get; set; } = new List<KeyValuePair<string, string>>()
        {
            new KeyValuePair<string, string>("Düşük", "Düşük"),
            new KeyValuePair<string, string>("Normal", "Normal"),
            new KeyValuePair<string, string>("Yüksek", "Yüksek")
        };

        /// <summary>
        /// The integer in each Open/Add call is a sequence number the renderer uses to match frames
        /// between renders, so each must stay a fixed literal that is unique and ascending in this
        /// method; a new field should take fresh numbers rather than computed ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The outer padded div and the row div opened next are closed in reverse order by the
            // two CloseElement calls at the end.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "p-3");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row w-100");

            // The inputs are given as a ChildContent delegate, which runs only when this group
            // renders its content, so Model is read at that moment rather than here.
            builder.OpenComponent<QuavinexTreeContent>(4);
            builder.AddComponentParameter(5, "Title", Localizer["aktivitebilgileri"].Value);
            builder.AddComponentParameter(6, "TreeViewOpened", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
            {
                // Value passes the current Model.baslik in, ValueChanged writes each edit back
                // into Model, and ValueExpression points at the same property; 200 is the length
                // limit handed to the input.
                content.OpenComponent<QUAVINEXInput<string>>(8);
                content.AddComponentParameter(9, "InfoTooltip", "Alan bilgisi");
                content.AddComponentParameter(10, "Type", InputGroupType.Text);
                content.AddComponentParameter(11, "Label", Localizer["baslik"].Value);
                content.AddComponentParameter(12, "MaxCharacter", (int?)200);
                content.AddComponentParameter(13, "DivCssClass", "align-items-center col-12 d-flex p-2");
                content.AddComponentParameter(14, "Value", Model.baslik);
                content.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Model.baslik = value));
                content.AddComponentParameter(16, "ValueExpression", (Expression<Func<string>>)(() => Model.baslik));
                content.CloseComponent();
                // Whitespace-only text between inputs; it adds no element, and the same separator
                // follows each field.
                content.AddMarkupContent(17, "\r\n\r\n                ");

                // TextFieldName Value and ValueFieldName Key tell the combo box which KeyValuePair
                // member to show and which to store, and the stored string goes into Model.tip.
                // Unlike the other labels, this one is a fixed string rather than a Localizer
                // lookup.
                content.OpenComponent<ComboBoxInput<KeyValuePair<string, string>, string>>(18);
                content.AddComponentParameter(19, "InfoTooltip", "Alan bilgisi");
                content.AddComponentParameter(20, "Label", "Aktivite Türü");
                content.AddComponentParameter(21, "TextFieldName", "Value");
                content.AddComponentParameter(22, "ValueFieldName", "Key");
                content.AddComponentParameter(23, "Data", (IEnumerable<KeyValuePair<string, string>>)AktiviteTipleri);
                content.AddComponentParameter(24, "DivCssClass", "align-items-center col-12 d-flex p-2");
                content.AddComponentParameter(25, "Value", Model.tip);
                content.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Model.tip = value));
                content.AddComponentParameter(27, "ValueExpression", (Expression<Func<string>>)(() => Model.tip));
                content.CloseComponent();
                content.AddMarkupContent(28, "\r\n\r\n                ");

                // Status pick list fed from AktiviteDurumlari and bound to Model.durum, with the
                // same show-Value, store-Key mapping.
                content.OpenComponent<ComboBoxInput<KeyValuePair<string, string>, string>>(29);
                content.AddComponentParameter(30, "InfoTooltip", "Alan bilgisi");
                content.AddComponentParameter(31, "Label", Localizer["durum"].Value);
                content.AddComponentParameter(32, "TextFieldName", "Value");
                content.AddComponentParameter(33, "ValueFieldName", "Key");
                content.AddComponentParameter(34, "Data", (IEnumerable<KeyValuePair<string, string>>)AktiviteDurumlari);
                content.AddComponentParameter(35, "DivCssClass", "align-items-center col-12 d-flex p-2");
                content.AddComponentParameter(36, "Value", Model.durum);
                content.AddComponentParameter(37, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Model.durum = value));
                content.AddComponentParameter(38, "ValueExpression", (Expression<Func<string>>)(() => Model.durum));
                content.CloseComponent();
                content.AddMarkupContent(39, "\r\n\r\n                ");

                // Priority pick list fed from OncelikListesi and bound to Model.oncelik in the
                // same way.
                content.OpenComponent<ComboBoxInput<KeyValuePair<string, string>, string>>(40);
                content.AddComponentParameter(41, "InfoTooltip", "Alan bilgisi");
                content.AddComponentParameter(42, "Label", Localizer["oncelik"].Value);
                content.AddComponentParameter(43, "TextFieldName", "Value");
                content.AddComponentParameter(44, "ValueFieldName", "Key");
                content.AddComponentParameter(45, "Data", (IEnumerable<KeyValuePair<string, string>>)OncelikListesi);
                content.AddComponentParameter(46, "DivCssClass", "align-items-center col-12 d-flex p-2");
                content.AddComponentParameter(47, "Value", Model.oncelik);
                content.AddComponentParameter(48, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Model.oncelik = value));
                content.AddComponentParameter(49, "ValueExpression", (Expression<Func<string>>)(() => Model.oncelik));
                content.CloseComponent();
            }));
            // The ChildContent lambda above is only a delegate, so the frames it builds do not
            // belong to this builder's sequence.
            builder.CloseComponent();
            builder.AddMarkupContent(50, "\r\n\r\n            ");

            builder.OpenComponent<QuavinexTreeContent>(51);
            builder.AddComponentParameter(52, "Title", Localizer["tarihbilgileri"].Value);
            builder.AddComponentParameter(53, "TreeViewOpened", true);
            builder.AddAttribute(54, "ChildContent", (RenderFragment)(content =>
            {
                // A cleared field writes null into Model.baslangic_tarihi. Nothing in this class
                // compares this value with the end date.
                content.OpenComponent<QUAVINEXInput<DateTime?>>(55);
                content.AddComponentParameter(56, "InfoTooltip", "Alan bilgisi");
                content.AddComponentParameter(57, "Type", InputGroupType.DateTime);
                content.AddComponentParameter(58, "Label", Localizer["baslangictarihi"].Value);
                content.AddComponentParameter(59, "DivCssClass", "align-items-center col-12 d-flex p-2");
                content.AddComponentParameter(60, "Value", Model.baslangic_tarihi);
                content.AddComponentParameter(61, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => Model.baslangic_tarihi = value));
                content.AddComponentParameter(62, "ValueExpression", (Expression<Func<DateTime?>>)(() => Model.baslangic_tarihi));
                content.CloseComponent();
                content.AddMarkupContent(63, "\r\n\r\n                ");

                // End date bound the same way to Model.bitis_tarihi, independently of the start
                // date.
                content.OpenComponent<QUAVINEXInput<DateTime?>>(64);
                content.AddComponentParameter(65, "InfoTooltip", "Alan bilgisi");
                content.AddComponentParameter(66, "Type", InputGroupType.DateTime);
                content.AddComponentParameter(67, "Label", Localizer["bitistarihi"].Value);
                content.AddComponentParameter(68, "DivCssClass", "align-items-center col-12 d-flex p-2");
                content.AddComponentParameter(69, "Value", Model.bitis_tarihi);
                content.AddComponentParameter(70, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => Model.bitis_tarihi = value));
                content.AddComponentParameter(71, "ValueExpression", (Expression<Func<DateTime?>>)(() => Model.bitis_tarihi));
                content.CloseComponent();
            }));
            builder.CloseComponent();

            // Closes the row div, then the padded div, matching the two OpenElement calls at the
            // top; an unbalanced open or close would break the render tree.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
