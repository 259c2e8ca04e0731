/*
 * Renders the e-commerce tab of a stock card and loads the stock's marketplace settings once,
 * after the first render. The view builds four collapsible sections: text inputs two-way bound to
 * fields of the Stok parameter, two groups of checkboxes, and a marketplace group whose inputs are
 * bound to StokInsertModel.jetstok. On the first render, OnAfterRenderAsync requests the
 * marketplace record for Stok.id and stores it in both the jetstok property and
 * StokInsertModel.jetstok, so edits land in one shared object. It then re-renders and asks the
 * parent StokPage to close its loader. Every input also receives the parent's Kilit flag, which
 * the checkboxes get negated as ReadOnly.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Models.Results;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Linq.Expressions;

namespace Client.Pages.Stok.StokKart
{
    /// <summary>
    /// Tab component hosted by the stock page; it owns no persistence and only edits the objects
    /// passed in as parameters.
    /// </summary>
    public class Stok_ETicaret : ComponentBase
    {
        #region Parameters

        /// <summary>
        /// Stock record whose a_ekod, a_eadi, a_kresim and a_bresim fields are edited in place by
        /// the first section; its id also keys the marketplace request.
        /// </summary>
        [Parameter]
        public QUAVINEXModels.Models.Api.StokModel Stok { get; set; } = new();

        /// <summary>
        /// Insert model shared with the parent; its jetstok member is replaced after loading and is
        /// the binding target of the marketplace section.
        /// </summary>
        [Parameter]
        public StokInsertModel StokInsertModel { get; set; } = new();

        /// <summary>
        /// Parent stock page; this component reads its Kilit flag while rendering and calls its
        /// CloseLoader after the load attempt, so it must be set before the first render.
        /// </summary>
        [Parameter]
        public Stok StokPage { get; set; }

        /// <summary>
        /// Holds the loaded marketplace record; after loading it is the same instance as
        /// StokInsertModel.jetstok.
        /// </summary>
        public JetStokBagModel jetstok { get; set; } = new ();

        #endregion

        #region Injections

        /// <summary>
        /// Supplies every label and tooltip text, looked up by resource key on each render.
        /// </summary>
        [Inject]
        IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }

        [Inject]
        Components.Utilities.PermissionManager permissionManager { get; set; }

        [Inject]
        Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject]
        Services.MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }


        [Inject]
        HttpClient HttpClient { get; set; }

        [Inject]
        Components.Utilities.TabLayoutManager TabPageManager { get; set; }

        [Inject]
        Services.EnumService EnumService { get; set; }

        [Inject]
        Services.DateTimeService DateTimeService { get; set; }

        [Inject]
        IJSRuntime JsRuntime { get; set; }

        [Inject]
        Services.AuthStateMonitorService AuthMonitor { get; set; }

        [Inject]
        Services.ParametreService parametreler { get; set; }

        [Inject]
        NavigationManager Navigation { get; set; }

        [Inject]
        Components.Utilities.ShortcutManager ShortcutManager { get; set; }

        /// <summary>
        /// Used only in OnAfterRenderAsync to fetch the marketplace record.
        /// </summary>
        [Inject]
        Services.ApiService Api { get; set; }

        [Inject]
        Services.LoadingManager LoadingManager { get; set; }

        [Inject]
        Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        #endregion

        private bool jetstokYayın = false;


        /// <summary>
        /// Builds the tab as nested divs around four QuavinexTreeContent sections, all opened by
        /// default. Each open call must be matched by a close, and the sequence numbers must stay
        /// fixed and unique, because Blazor's diffing matches frames by these numbers between
        /// renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            __builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "w-100 overflow-hidden");
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", "row mx-0");
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "class", "row mt-4 mx-2");
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "d-flex flex-column flex-md-row gap-10");
            __builder.OpenElement(11, "div");
            __builder.AddAttribute(12, "class", "row w-100");
            // First section: the e-commerce code, name and two image fields, all stored on the
            // Stok parameter.
            __builder.OpenComponent<Components.General.QuavinexTreeContent>(13);
            __builder.AddComponentParameter(14, "Title", (string)((IStringLocalizer)Localizer)["eticaretbilgileri"]);
            __builder.AddComponentParameter(15, "TreeViewOpened", true);
            __builder.AddAttribute(16, "ChildContent", (RenderFragment)((__builder2) =>
            {
                // Each input call passes a localized tooltip, an input type, a number, a localized
                // label, the parent's Kilit flag, the current value, a change callback that writes
                // the new value back to the same field, and an expression naming that field.
                global::__Blazor.Client.Pages.Stok.StokKart.Stok_ETicaret.TypeInference.CreateQUAVINEXInput_0(__builder2, 17, 18, (string)((IStringLocalizer)Localizer)["tooltip_stok_eticaret_ekodu"], 19, global::Client.Components.Models.InputGroupType.Parold, 20, 15
                , 21, (string)((IStringLocalizer)Localizer)["ekodu"], 22, StokPage.Kilit, 23, Stok.a_ekod
                , 24, EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Stok.a_ekod = __value, Stok.a_ekod
                )), 25, ()=> Stok.a_ekod
                );
                // Literal whitespace text nodes between inputs reproduce the spacing of the markup
                // layout.
                __builder2.AddMarkupContent(26, "\r\n                            ");
                global::__Blazor.Client.Pages.Stok.StokKart.Stok_ETicaret.TypeInference.CreateQUAVINEXInput_1(__builder2, 27, 28, (string)((IStringLocalizer)Localizer)["tooltip_stok_eticaret_eadi"], 29, global::Client.Components.Models.InputGroupType.Parold, 30, 15
                , 31, (string)((IStringLocalizer)Localizer)["eadi"], 32, StokPage.Kilit, 33, Stok.a_eadi
                , 34, EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Stok.a_eadi = __value, Stok.a_eadi
                )), 35, ()=> Stok.a_eadi
                );
                __builder2.AddMarkupContent(36, "\r\n                            ");
                // The preview image field a_kresim and the original image field a_bresim follow
                // the same pattern with a different numeric argument.
                global::__Blazor.Client.Pages.Stok.StokKart.Stok_ETicaret.TypeInference.CreateQUAVINEXInput_2(__builder2, 37, 38, (string)((IStringLocalizer)Localizer)["tooltip_stok_eticaret_onizlemeresmi"], 39, global::Client.Components.Models.InputGroupType.Parold, 40, 99
                , 41, (string)((IStringLocalizer)Localizer)["onizlemeresmi"], 42, StokPage.Kilit, 43, Stok.a_kresim
                , 44, EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Stok.a_kresim = __value, Stok.a_kresim
                )), 45, ()=> Stok.a_kresim
                );
                __builder2.AddMarkupContent(46, "\r\n                            ");
                global::__Blazor.Client.Pages.Stok.StokKart.Stok_ETicaret.TypeInference.CreateQUAVINEXInput_3(__builder2, 47, 48, (string)((IStringLocalizer)Localizer)["tooltip_stok_eticaret_orjinalresmi"], 49, global::Client.Components.Models.InputGroupType.Parold, 50, 99
                , 51, (string)((IStringLocalizer)Localizer)["orjinalresmi"], 52, StokPage.Kilit, 53, Stok.a_bresim
                , 54, EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Stok.a_bresim = __value, Stok.a_bresim
                )), 55, ()=> Stok.a_bresim
                );
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
            // Closes the first row; the next row places the product settings and product type
            // sections side by side inside a d-flex div.
            __builder.AddMarkupContent(56, "\r\n                    ");
            __builder.OpenElement(57, "div");
            __builder.AddAttribute(58, "class", "row w-100");
            __builder.OpenElement(59, "div");
            __builder.AddAttribute(60, "class", "d-flex");
            // Product settings section: three checkboxes that are read-only when the parent's
            // Kilit is false.
            __builder.OpenComponent<Components.General.QuavinexTreeContent>(61);
            __builder.AddComponentParameter(62, "Title", (string)((IStringLocalizer)Localizer)["eticareturunayarlari"]);
            __builder.AddComponentParameter(63, "TreeViewOpened", true);
            __builder.AddAttribute(64, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<Components.InputGroups.QUAVINEXCheckboxInput>(65);
                __builder2.AddComponentParameter(66, "Label", (string)((IStringLocalizer)Localizer)["internetteyayinla"]);
                // ReadOnly is the negation of Kilit, so each checkbox is editable only while Kilit
                // is true.
                __builder2.AddComponentParameter(67, "ReadOnly", !StokPage.Kilit
                );
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(68, "\r\n                                ");
                __builder2.OpenComponent<Components.InputGroups.QUAVINEXCheckboxInput>(69);
                __builder2.AddComponentParameter(70, "Label", (string)((IStringLocalizer)Localizer)["erpdekigruplarikullan"]);
                __builder2.AddComponentParameter(71, "ReadOnly", !StokPage.Kilit
                );
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(72, "\r\n                                ");
                __builder2.OpenComponent<Components.InputGroups.QUAVINEXCheckboxInput>(73);
                __builder2.AddComponentParameter(74, "Label", (string)((IStringLocalizer)Localizer)["webdeaktif"]);
                __builder2.AddComponentParameter(75, "ReadOnly", !StokPage.Kilit
                );
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(76, "\r\n                            ");
            // Product type section, built the same way as the settings section, with three
            // localized checkboxes.
            __builder.OpenComponent<Components.General.QuavinexTreeContent>(77);
            __builder.AddComponentParameter(78, "Title", (string)((IStringLocalizer)Localizer)["eticareturunturleri"]);
            __builder.AddComponentParameter(79, "TreeViewOpened", true);
            __builder.AddAttribute(80, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<Components.InputGroups.QUAVINEXCheckboxInput>(81);
                __builder2.AddComponentParameter(82, "Label", (string)((IStringLocalizer)Localizer)["ucuzurun"]);
                __builder2.AddComponentParameter(83, "ReadOnly", !StokPage.Kilit
                );
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(84, "\r\n                                ");
                __builder2.OpenComponent<Components.InputGroups.QUAVINEXCheckboxInput>(85);
                __builder2.AddComponentParameter(86, "Label", (string)((IStringLocalizer)Localizer)["yeniurun"]);
                __builder2.AddComponentParameter(87, "ReadOnly", !StokPage.Kilit
                );
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(88, "\r\n                                ");
                __builder2.OpenComponent<Components.InputGroups.QUAVINEXCheckboxInput>(89);
                __builder2.AddComponentParameter(90, "Label", (string)((IStringLocalizer)Localizer)["indirimdekiurun"]);
                __builder2.AddComponentParameter(91, "ReadOnly", !StokPage.Kilit
                );
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            // Closes the d-flex div and the second row before the marketplace section, which
            // follows as a sibling.
            __builder.CloseElement();
            __builder.AddMarkupContent(92, "\r\n                        ");
            // Marketplace section; its inputs are bound through StokInsertModel.jetstok rather
            // than the jetstok property, so values typed here reach the parent's insert model
            // directly.
            __builder.OpenComponent<Components.General.QuavinexTreeContent>(93);
            __builder.AddComponentParameter(94, "Title", (string)((IStringLocalizer)Localizer)["pazaryeribilgileri"]);
            __builder.AddComponentParameter(95, "TreeViewOpened", true);
            __builder.AddAttribute(96, "ChildContent", (RenderFragment)((__builder2) =>
            {
                // Maximum sale quantity, a nullable int: clearing the field writes null into
                // a_maxsatis through the int? callback.
                global::__Blazor.Client.Pages.Stok.StokKart.Stok_ETicaret.TypeInference.CreateQUAVINEXInput_4(__builder2, 97, 98, (string)((IStringLocalizer)Localizer)["tooltip_stok_eticaret_maksimumsatisadeti"], 99, global::Client.Components.Models.InputGroupType.Number, 100, 30
                , 101, (string)((IStringLocalizer)Localizer)["maksimumsatisadeti"], 102, StokPage.Kilit, 103, StokInsertModel.jetstok.a_maxsatis
                , 104, EventCallback.Factory.Create<int?>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => StokInsertModel.jetstok.a_maxsatis = __value, StokInsertModel.jetstok.a_maxsatis
                )), 105, ()=> StokInsertModel.jetstok.a_maxsatis
                );
                __builder2.AddMarkupContent(106, "\r\n                            ");
                // Preparation time, bound to a_hazsuresi as a nullable int in the same way.
                global::__Blazor.Client.Pages.Stok.StokKart.Stok_ETicaret.TypeInference.CreateQUAVINEXInput_5(__builder2, 107, 108, (string)((IStringLocalizer)Localizer)["tooltip_stok_eticaret_urunhazirlamasuresi"], 109, global::Client.Components.Models.InputGroupType.Number, 110, 30
                , 111, (string)((IStringLocalizer)Localizer)["urunhazirlamasuresi"], 112, StokPage.Kilit, 113, StokInsertModel.jetstok.a_hazsuresi
                , 114, EventCallback.Factory.Create<int?>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => StokInsertModel.jetstok.a_hazsuresi = __value, StokInsertModel.jetstok.a_hazsuresi
                )), 115, ()=> StokInsertModel.jetstok.a_hazsuresi
                );
                __builder2.AddMarkupContent(116, "\r\n                            ");
                // This checkbox stores its state as an int? in a_akpas through the
                // CheckboxValueInt and CheckboxValueIntChanged pair, with custom layout classes
                // for the label and the container.
                __builder2.OpenComponent<Client.Components.InputGroups.QUAVINEXCheckboxInput>(117);
                __builder2.AddComponentParameter(118, "Label", (string)((IStringLocalizer)Localizer)["pazaryeriaktarilsinmi"]);
                __builder2.AddComponentParameter(119, "DivCssClass", "align-items-center d-flex mb-0 p-2");
                __builder2.AddComponentParameter(120, "LabelCssClass", "quavinex-default-input-text col-2 me-4 text-start");
                __builder2.AddComponentParameter(121, "ReadOnly", !StokPage.Kilit
                );
                __builder2.AddComponentParameter(122, "CheckboxValueInt", StokInsertModel.jetstok.a_akpas
                );
                __builder2.AddComponentParameter(123, "CheckboxValueIntChanged", EventCallback.Factory.Create<int?>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => StokInsertModel.jetstok.a_akpas = __value, StokInsertModel.jetstok.a_akpas
                )));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        /// <summary>
        /// Runs the load only on the first render, so the view first draws with whatever
        /// StokInsertModel.jetstok holds and is filled in afterwards.
        /// </summary>
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            if(firstRender)
            {
                try
                {
                    // Api.Send returns its result directly and is not awaited, so this call blocks
                    // until the response arrives. The stock id travels as the sid query pair; for
                    // Stok.id 42 the pair is ("sid", "42").
                    RequestResultModel<JetStokBagModel> response = this.Api.Send<JetStokBagModel>(EndPoints.JetStokStokGet, new (string, string)[]
                        {
                            ("sid", Stok.id.ToString())
                        });

                    // When the response or its ICERIK payload is null, an empty model is used so
                    // the bound inputs never dereference null. This local shadows the property,
                    // which is why the next lines qualify with this.
                    JetStokBagModel jetstok = response.Response?.ICERIK ?? new JetStokBagModel();
                    this.jetstok = jetstok;
                    // Pointing the insert model at the same instance keeps the jetstok property
                    // and the marketplace inputs in step; edits through either one reach both.
                    this.StokInsertModel.jetstok = this.jetstok;
                    // Needed because the data arrives after the first render has finished; without
                    // it the loaded values would not show until some other event re-rendered the
                    // component.
                    StateHasChanged();
                    // Closes the parent's loader on success; the catch block does the same, so the
                    // loader is closed whether or not the request succeeds.
                    StokPage.CloseLoader();
                }
                catch (Exception ex)
                {
                    // The exception is only written to standard error and StokInsertModel.jetstok
                    // keeps its previous value, so the tab stays usable without loaded data.
                    Console.Error.WriteLine(ex);
                    StokPage.CloseLoader();
                }
            }

            // Returns the base implementation's task for every render, including ones that skip
            // the load.
            return base.OnAfterRenderAsync(firstRender);
        }
    }
}
