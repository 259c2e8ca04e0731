/*
 * Builds the filter bar for this customer's transaction view as a Blazor render tree. It contains
 * a date-range checkbox with two date inputs, a branch multi-select, a search button and an
 * overflow menu. Each control reads state held on the partial class (tarihDevir, DateHareket1,
 * DateHareket2, Subeler, seciliSubeler) and writes user changes back into those same fields
 * through event callbacks. Because of that, the values are current by the time the search button
 * calls HareketİrsaliyeGetir or the menu calls RaporGoster. Captions are looked up through
 * Localizer, so every visible label depends on its resource key existing.
 */
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.CRM.Stok;
using Client.Components;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using static Client.Components.Reporting.ReportViewerModels.QUAVINEXReportViewerVM;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    public partial class Cari_HareketBilgileri : ComponentBase
    {
        /// <summary>
        /// Emits frames in a strict open/close order: every OpenElement or OpenComponent must be
        /// matched by a Close call before the method returns, or the tree is malformed. The
        /// integers 979 through 1050 are sequence numbers that Blazor uses to match frames between
        /// renders, so each call site keeps a constant, unique value when the markup is edited.
        /// </summary>
        private void RenderHareketFiltreleri(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2)
        {
            // Outer wrapper stacks its groups vertically on narrow screens and switches to a row
            // from the md breakpoint up.
            __builder2.OpenElement(979, "div");
            __builder2.AddAttribute(980, "class", "d-flex flex-column flex-md-row");
            __builder2.OpenElement(981, "div");
            __builder2.AddAttribute(982, "class", "d-flex flex-row");
            // The checkbox displays tarihDevir but does not assign it directly; changes go through
            // OnCheckedChanged, so whatever that method does runs before the next render.
            __builder2.OpenComponent<Client.Components.InputGroups.QUAVINEXCheckboxInput>(983);
            __builder2.AddComponentParameter(984, "InfoTooltip", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_finans_cari_hareketbilgileri_tariharaligi"]));
            __builder2.AddComponentParameter(985, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tariharaliği"]));
            __builder2.AddComponentParameter(986, "CheckboxValue", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(tarihDevir));
            __builder2.AddComponentParameter(987, "CheckboxValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, (bool value) => { OnCheckedChanged(value); })));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(988, "\r\n                            ");
            __builder2.OpenElement(989, "div");
            __builder2.AddAttribute(990, "class", "d-flex flex-column flex-sm-row");
            // Both date inputs receive !tarihDevir, so they get true while the checkbox is
            // unchecked and false once it is checked. The inferred callback writes each picked
            // date straight into DateHareket1, and the () => DateHareket1 expression tells the
            // input which field it is bound to.
            __Blazor.Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_HareketBilgileri.TypeInference.CreateQUAVINEXInput_4<System.DateTime>(__builder2, 991, 992, !tarihDevir, 993, (Client.Components.Models.InputGroupType)6, 994, "", 995, "d-none", 996, "align-items-center d-flex p-2", 997, DateHareket1, 998, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => DateHareket1 = __value, DateHareket1)), 999, () => DateHareket1);
            __builder2.AddMarkupContent(1000, "\r\n                                ");
            // Same setup as the previous input but bound to DateHareket2, with its own sequence
            // block 1001–1009 so the two inputs never share frame identities.
            __Blazor.Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_HareketBilgileri.TypeInference.CreateQUAVINEXInput_5<System.DateTime>(__builder2, 1001, 1002, !tarihDevir, 1003, (Client.Components.Models.InputGroupType)6, 1004, "", 1005, "d-none", 1006, "align-items-center d-flex p-2", 1007, DateHareket2, 1008, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => DateHareket2 = __value, DateHareket2)), 1009, () => DateHareket2);
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(1010, "\r\n                        ");
            // Second row holds the branch selector; the label caption is localized, while its
            // tooltip text is a fixed string.
            __builder2.OpenElement(1011, "div");
            __builder2.AddAttribute(1012, "class", "d-flex flex-column flex-md-row justify-content-center");
            __builder2.OpenElement(1013, "div");
            __builder2.AddAttribute(1014, "class", "align-items-center d-flex flex-nowrap");
            __builder2.OpenComponent<Client.Components.General.TooltipLabel>(1015);
            __builder2.AddComponentParameter(1016, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["sube"]));
            __builder2.AddComponentParameter(1017, "LabelCssClass", (object)"quavinex-default-input-text col-2 pe-2");
            __builder2.AddComponentParameter(1018, "TooltipEnabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(1019, "TooltipText", (object)"Şube");
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(1020, "\r\n                                ");
            // Branch picker lists the Subeler collection, using each SubeModel's adi property as
            // display text; SelectAll is set to true.
            __builder2.OpenComponent<Client.Components.General.QuavinexDropdownBox<QUAVINEXModels.Models.Api.SubeModel>>(1021);
            __builder2.AddComponentParameter(1022, "TextFieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("adi"));
            __builder2.AddComponentParameter(1023, "ListBoxData", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<QUAVINEXModels.Models.Api.SubeModel>>(Subeler));
            __builder2.AddComponentParameter(1024, "SelectedValues", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(seciliSubeler));
            // The selection arrives as object and is cast to List<SubeModel>. A null passes the
            // cast, but any other runtime type would throw InvalidCastException, so the dropdown
            // must report its selection as that list type.
            __builder2.AddComponentParameter(1025, "SelectedValuesChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>(this, (object items) => { seciliSubeler = (List<SubeModel>)items; })));
            __builder2.AddComponentParameter(1026, "SelectAll", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(1027, "\r\n                        ");
            __builder2.OpenElement(1028, "div");
            __builder2.AddAttribute(1029, "class", "d-flex flex-center p-2");
            // Search button; its RenderStyle comes from an enum cast rather than a named member.
            __builder2.OpenComponent<DevExpress.Blazor.DxButton>(1030);
            __builder2.AddComponentParameter(1031, "RenderStyle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>((DevExpress.Blazor.ButtonRenderStyle)(2)));
            __builder2.AddComponentParameter(1032, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["bul"]));
            __builder2.AddComponentParameter(1033, "Attributes", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.Dictionary<string, object>>(new Dictionary<string, object> { ["title"] = "Bul" }));
            // Clicking runs HareketİrsaliyeGetir, which sees the dates and branches already
            // written back by the callbacks above, because each callback fires as soon as its
            // control changes.
            __builder2.AddComponentParameter(1034, "Click", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, HareketİrsaliyeGetir)));
            __builder2.AddComponentParameter(1035, "IconCssClass", (object)"dxbl-image fs-2x fas fa-magnifying-glass me-1");
            __builder2.AddComponentParameter(1036, "CssClass", (object)"w-100px btn btn-light-primary hover-elevate-up form-control me-2 p-21 d-flex align-items-center justify-content-center");
            __builder2.CloseComponent();
            // Plain HTML button with no Blazor handler; it depends on Bootstrap's data-bs-toggle
            // script to open the following ul as its dropdown, so the menu has to stay its next
            // sibling.
            __builder2.AddMarkupContent(1037, "\r\n                            <button type=\"button\" class=\"btn btn-light-success hover-elevate-up ms-2 fas fa-ellipsis-vertical\" data-bs-toggle=\"dropdown\" aria-expanded=\"false\"></button>\r\n                            ");
            __builder2.OpenElement(1038, "ul");
            __builder2.AddAttribute(1039, "class", "dropdown-menu");
            __builder2.OpenElement(1040, "li");
            __builder2.OpenElement(1041, "a");
            __builder2.AddAttribute(1042, "class", "dropdown-item");
            __builder2.AddAttribute(1043, "href", "#");
            __builder2.AddContent(1044, ((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["islemidetaygoster"]);
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(1045, "\r\n                                ");
            __builder2.OpenElement(1046, "li");
            __builder2.OpenElement(1047, "a");
            __builder2.AddAttribute(1048, "class", "dropdown-item");
            // This menu entry is bound to a Blazor handler: its onclick runs RaporGoster, while
            // its caption comes from the hareketiyazdir resource key.
            __builder2.AddAttribute(1049, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, RaporGoster));
            __builder2.AddContent(1050, ((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["hareketiyazdir"]);
            __builder2.CloseElement();
            __builder2.CloseElement();
            // Closes the dropdown ul, then the button row, then the outer wrapper opened at the
            // start, unwinding the open stack in reverse order.
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.CloseElement();
        }
    }
}
