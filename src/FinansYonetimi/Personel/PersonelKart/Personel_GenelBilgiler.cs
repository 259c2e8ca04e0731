/*
 * Renders an edit panel for one PersonelModel record as nested div elements holding two
 * QuavinexTreeContent sections, both titled with the "genelbilgiler" localized text and given
 * TreeViewOpened set to true. The first section holds six text inputs bound to a_adres1, a_adres2,
 * a_adres3, a_tel, a_fax and a_gsm. The second holds three fixed-choice combo boxes, three page
 * select boxes for a_meslekid, a_gorevid and a_bolumid, and a text input for a_sirano. Each input
 * reads its field from PersonelModel when it renders and writes the edited value back through a
 * change callback, so the parent must supply PersonelModel before the first render. The text
 * inputs are opened through the TypeInference helpers at the end, one helper per input.
 */
#pragma warning disable 1591

namespace Client.Pages.FinansYonetimi.Personel.PersonelKart
{
    using DevExpress.Printing.Core;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Http;
    using Microsoft.Extensions.Localization;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Net.Http.Json;
    using System.Net.Mail;
    using System.Threading.Tasks;
    using global::Client.Pages;
    using global::Client.Services;
    using global::Client.Utilities;
    using global::Client.Components.Resources;
    using global::Client;
    using global::Client.Components;
    using global::Client.Components.General;
    using global::Client.Components.Models;
    using global::Client.Pages.FinansYonetimi.Personel.Meslek;
    using global::Client.Pages.FinansYonetimi.Personel.Gorev;
    using global::Client.Pages.FinansYonetimi.Personel.Bolum;
    using global::QUAVINEXModels.Models.Api;
    /// <summary>
    /// Blazor component with no fields beyond its three parameters and its injected services. Edits
    /// land directly in the PersonelModel object supplied by the parent. The callbacks assign
    /// fields through the PersonelModel property, which the language allows only when the type is a
    /// reference type. So the parent's own instance is the one that changes, and no copy is made
    /// here.
    /// </summary>
    public class Personel_GenelBilgiler : ComponentBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Builds the whole tree on every render, and Blazor diffs it against the previous tree by
        /// sequence number. Each number must therefore stay a fixed constant tied to its place in
        /// this method. Reordering or reusing numbers would make the diff match old and new frames
        /// poorly, so it would replace elements instead of updating them. Every OpenElement or
        /// OpenComponent needs a matching close in reverse nesting order.
        /// </summary>
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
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

            // Container for both section columns. Each section sits in its own "row w-100" div
            // inside it, opened at sequence 11 for the first section and 71 for the second.
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "d-flex flex-column flex-md-row gap-10");
            __builder.OpenElement(11, "div");
            __builder.AddAttribute(12, "class", "row w-100");
            // The first section's inputs are passed as the ChildContent fragment. That fragment
            // runs when QuavinexTreeContent renders its content, not while this method runs, so
            // the PersonelModel fields are read at that moment.
            __builder.OpenComponent<Client.Components.General.QuavinexTreeContent>(13);
            // The (string) cast turns the LocalizedString from the indexer into its text through
            // the type's implicit conversion. Both sections look up the same "genelbilgiler" key,
            // so they show the same title.
            __builder.AddComponentParameter(14, "Title", (string)(Localizer["genelbilgiler"]));
            __builder.AddComponentParameter(15, "TreeViewOpened", true);
            // The lambda receives the child's builder as __builder2 and captures this component.
            // Its sequence numbers, 17 to 69, continue from the outer ones, so every number in the
            // method stays unique.
            __builder.AddAttribute(16, "ChildContent", (RenderFragment)((__builder2) => {
                // Arguments come in pairs of a sequence number and a value. 17 opens the input,
                // then 18 is InfoTooltip, 19 Input_GroupType, 20 Input_MaxLength (99), 21 Label,
                // 22 Text, 23 TextChanged and 24 TextExpression. The label joins the localized
                // "adres" text with " 1". TextChanged is created with this component as receiver,
                // so after it writes the new string into a_adres1, Blazor re-renders this
                // component and the next render reads the updated value.
                __Blazor.Client.Pages.FinansYonetimi.Personel.PersonelKart.Personel_GenelBilgiler.TypeInference.CreateQUAVINEXInput_0(__builder2, 17, 18, 
#nullable restore
#line 79 "PersonelKart\Personel_GenelBilgiler.razor"
                          (string)(Localizer["tooltip_finans_personel_genelbilgiler_adres"])

#line default
#line hidden
#nullable disable
                    , 19, 
#nullable restore
#line 80 "PersonelKart\Personel_GenelBilgiler.razor"
                          InputGroupType.alan

#line default
#line hidden
#nullable disable
                    , 20, 
#nullable restore
#line 81 "PersonelKart\Personel_GenelBilgiler.razor"
                          99

#line default
#line hidden
#nullable disable
                    , 21, (Localizer["adres"] + " 1"), 22, 
#nullable restore
#line 82 "PersonelKart\Personel_GenelBilgiler.razor"
                          PersonelModel.a_adres1

#line default
#line hidden
#nullable disable
                    , 23, EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PersonelModel.a_adres1 = __value, PersonelModel.a_adres1)), 24, () => PersonelModel.a_adres1
                    );
                // Whitespace text between two inputs, kept as its own markup frame with a fixed
                // sequence number. The diff then finds it in the same place on each render.
                __builder2.AddMarkupContent(25, "\r\n                            ");
                // Same shape as the a_adres1 input, using sequence numbers 26 to 33. Only the
                // tooltip key, the " 2" label suffix and the bound field a_adres2 differ.
                __Blazor.Client.Pages.FinansYonetimi.Personel.PersonelKart.Personel_GenelBilgiler.TypeInference.CreateQUAVINEXInput_1(__builder2, 26, 27, 
#nullable restore
#line 84 "PersonelKart\Personel_GenelBilgiler.razor"
                          (string)(Localizer["tooltip_finans_personel_genelbilgiler_adres2"])

#line default
#line hidden
#nullable disable
                    , 28, 
#nullable restore
#line 85 "PersonelKart\Personel_GenelBilgiler.razor"
                          InputGroupType.alan

#line default
#line hidden
#nullable disable
                    , 29, 
#nullable restore
#line 86 "PersonelKart\Personel_GenelBilgiler.razor"
                          99

#line default
#line hidden
#nullable disable
                    , 30, (Localizer["adres"] + " 2"), 31, 
#nullable restore
#line 87 "PersonelKart\Personel_GenelBilgiler.razor"
                          PersonelModel.a_adres2

#line default
#line hidden
#nullable disable
                    , 32, EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PersonelModel.a_adres2 = __value, PersonelModel.a_adres2)), 33, () => PersonelModel.a_adres2
                    );
                __builder2.AddMarkupContent(34, "\r\n                            ");
                // Third address input on sequence numbers 35 to 42, labelled with the "adres" text
                // plus " 3" and bound to a_adres3.
                __Blazor.Client.Pages.FinansYonetimi.Personel.PersonelKart.Personel_GenelBilgiler.TypeInference.CreateQUAVINEXInput_2(__builder2, 35, 36, 
#nullable restore
#line 89 "PersonelKart\Personel_GenelBilgiler.razor"
                          (string)(Localizer["tooltip_finans_personel_genelbilgiler_adres3"])

#line default
#line hidden
#nullable disable
                    , 37, 
#nullable restore
#line 90 "PersonelKart\Personel_GenelBilgiler.razor"
                          InputGroupType.alan

#line default
#line hidden
#nullable disable
                    , 38, 
#nullable restore
#line 91 "PersonelKart\Personel_GenelBilgiler.razor"
                          99

#line default
#line hidden
#nullable disable
                    , 39, (Localizer["adres"] + " 3"), 40, 
#nullable restore
#line 92 "PersonelKart\Personel_GenelBilgiler.razor"
                          PersonelModel.a_adres3

#line default
#line hidden
#nullable disable
                    , 41, EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PersonelModel.a_adres3 = __value, PersonelModel.a_adres3)), 42, () => PersonelModel.a_adres3
                    );
                __builder2.AddMarkupContent(43, "\r\n                            ");
                // Phone input on sequence numbers 44 to 51 that uses InputGroupType.telefon
                // instead of alan. Its label is the plain localized "tel" text with no suffix,
                // converted to the string Label parameter implicitly.
                __Blazor.Client.Pages.FinansYonetimi.Personel.PersonelKart.Personel_GenelBilgiler.TypeInference.CreateQUAVINEXInput_3(__builder2, 44, 45, 
#nullable restore
#line 94 "PersonelKart\Personel_GenelBilgiler.razor"
                          (string)(Localizer["tooltip_finans_personel_genelbilgiler_tel"])

#line default
#line hidden
#nullable disable
                    , 46, 
#nullable restore
#line 95 "PersonelKart\Personel_GenelBilgiler.razor"
                          InputGroupType.telefon

#line default
#line hidden
#nullable disable
                    , 47, 
#nullable restore
#line 96 "PersonelKart\Personel_GenelBilgiler.razor"
                          99

#line default
#line hidden
#nullable disable
                    , 48, (Localizer["tel"]), 49, 
#nullable restore
#line 97 "PersonelKart\Personel_GenelBilgiler.razor"
                          PersonelModel.a_tel

#line default
#line hidden
#nullable disable
                    , 50, EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PersonelModel.a_tel = __value, PersonelModel.a_tel)), 51, () => PersonelModel.a_tel
                    );
                __builder2.AddMarkupContent(52, "\r\n                            ");
                // Same telefon-type input as the a_tel one, on sequence numbers 53 to 60 and bound
                // to a_fax.
                __Blazor.Client.Pages.FinansYonetimi.Personel.PersonelKart.Personel_GenelBilgiler.TypeInference.CreateQUAVINEXInput_4(__builder2, 53, 54, 
#nullable restore
#line 99 "PersonelKart\Personel_GenelBilgiler.razor"
                          (string)(Localizer["tooltip_finans_personel_genelbilgiler_fax"])

#line default
#line hidden
#nullable disable
                    , 55, 
#nullable restore
#line 100 "PersonelKart\Personel_GenelBilgiler.razor"
                          InputGroupType.telefon

#line default
#line hidden
#nullable disable
                    , 56, 
#nullable restore
#line 101 "PersonelKart\Personel_GenelBilgiler.razor"
                          99

#line default
#line hidden
#nullable disable
                    , 57, (Localizer["fax"]), 58, 
#nullable restore
#line 102 "PersonelKart\Personel_GenelBilgiler.razor"
                          PersonelModel.a_fax

#line default
#line hidden
#nullable disable
                    , 59, EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PersonelModel.a_fax = __value, PersonelModel.a_fax)), 60, () => PersonelModel.a_fax
                    );
                __builder2.AddMarkupContent(61, "\r\n                            ");
                // Last input of the first section, on sequence numbers 62 to 69 and bound to a_gsm
                // with the telefon group type. The outer builder resumes at 70 after this
                // fragment.
                __Blazor.Client.Pages.FinansYonetimi.Personel.PersonelKart.Personel_GenelBilgiler.TypeInference.CreateQUAVINEXInput_5(__builder2, 62, 63, 
#nullable restore
#line 104 "PersonelKart\Personel_GenelBilgiler.razor"
                          (string)(Localizer["tooltip_finans_personel_genelbilgiler_gsm"])

#line default
#line hidden
#nullable disable
                    , 64, 
#nullable restore
#line 105 "PersonelKart\Personel_GenelBilgiler.razor"
                          InputGroupType.telefon

#line default
#line hidden
#nullable disable
                    , 65, 
#nullable restore
#line 106 "PersonelKart\Personel_GenelBilgiler.razor"
                          99

#line default
#line hidden
#nullable disable
                    , 66, (Localizer["gsm"]), 67, 
#nullable restore
#line 107 "PersonelKart\Personel_GenelBilgiler.razor"
                          PersonelModel.a_gsm

#line default
#line hidden
#nullable disable
                    , 68, EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PersonelModel.a_gsm = __value, PersonelModel.a_gsm)), 69, () => PersonelModel.a_gsm
                    );
            }
            ));
            // Closes the first QuavinexTreeContent opened with sequence 13. The next line closes
            // its "row w-100" div, so the second section starts as a sibling column.
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(70, "\r\n                    ");
            __builder.OpenElement(71, "div");
            __builder.AddAttribute(72, "class", "row w-100");
            // Second section, opened with the same Title key and TreeViewOpened value as the
            // first. Its fragment uses sequence numbers 77 to 141.
            __builder.OpenComponent<Client.Components.General.QuavinexTreeContent>(73);
            __builder.AddComponentParameter(74, "Title", (string)(Localizer["genelbilgiler"]));
            __builder.AddComponentParameter(75, "TreeViewOpened", true);
            __builder.AddAttribute(76, "ChildContent", (RenderFragment)((__builder2) => {
                // Combo box whose items are KeyValuePair<int, string> entries and whose value type
                // is int. TextFieldName "Value" and ValueFieldName "Key" name the two properties
                // of KeyValuePair as strings.
                __builder2.OpenComponent<Client.Components.ComboBoxInput<KeyValuePair<int, string>, int>>(77);
                __builder2.AddComponentParameter(78, "InfoTooltip", (string)(Localizer["tooltip_finans_personel_genelbilgiler_cinsiyet"]));
                __builder2.AddComponentParameter(79, "Label", (string)(Localizer["cinsiyet"]));
                // AllowNull is false for this combo and for the other two built the same way
                // below.
                __builder2.AddComponentParameter(80, "AllowNull", false);
                __builder2.AddComponentParameter(81, "TextFieldName", "Value");
                __builder2.AddComponentParameter(82, "ValueFieldName", "Key");
                // A new Dictionary is built on every render, so a fresh Data instance is passed
                // each time. Keys 1 and 2 map to the localized "erkek" and "kadin" texts. A
                // duplicate key in this initializer would throw ArgumentException during
                // rendering. The cast to IEnumerable<KeyValuePair<int, string>> is a plain
                // reference conversion, because Dictionary already implements that interface.
                __builder2.AddComponentParameter(83, "Data", (IEnumerable<KeyValuePair<int, string>>)(new Dictionary<int, string> { {
                                        1, Localizer["erkek"]
                                    }, {
                                        2, Localizer["kadin"]
                                    } }));
                // a_cinsiyet is tied to the combo's string Text parameter, not to an int value.
                // The model therefore holds whatever string the combo sends back through
                // TextChanged.
                __builder2.AddComponentParameter(84, "Text", (string)(
#nullable restore
#line 120 "PersonelKart\Personel_GenelBilgiler.razor"
                          PersonelModel.a_cinsiyet

#line default
#line hidden
#nullable disable
                ));
                // As with the text inputs, the callback writes the string into a_cinsiyet. Because
                // this component is the receiver, Blazor re-renders it afterwards.
                __builder2.AddComponentParameter(85, "TextChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PersonelModel.a_cinsiyet = __value, PersonelModel.a_cinsiyet)));
                // TypeCheck forces the lambda to compile as Expression<Func<string>>. If
                // a_cinsiyet's type did not match, the error would surface at compile time instead
                // of when the parameter is set.
                __builder2.AddComponentParameter(86, "TextExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => PersonelModel.a_cinsiyet));

                __builder2.CloseComponent();
                __builder2.AddMarkupContent(87, "\r\n                            ");
                // Second combo, built like the a_cinsiyet one but bound through Text to a_mdnhal.
                __builder2.OpenComponent<Client.Components.ComboBoxInput<KeyValuePair<int, string>, int>>(88);
                __builder2.AddComponentParameter(89, "InfoTooltip", (string)(Localizer["tooltip_finans_personel_genelbilgiler_medenihali"]));
                __builder2.AddComponentParameter(90, "Label", (string)(Localizer["medenihali"]));
                __builder2.AddComponentParameter(91, "AllowNull", false);
                __builder2.AddComponentParameter(92, "TextFieldName", "Value");
                __builder2.AddComponentParameter(93, "ValueFieldName", "Key");
                // Three options keyed 1 to 3 with the "evli", "bekar" and "dul" texts. The
                // dictionary is rebuilt on each render, like the one above.
                __builder2.AddComponentParameter(94, "Data", (IEnumerable<KeyValuePair<int, string>>)(new Dictionary<int, string> { {
                                        1, Localizer["evli"]
                                    }, {
                                        2, Localizer["bekar"]
                                    }, {
                                        3, Localizer["dul"]
                                    } }));
                __builder2.AddComponentParameter(95, "Text", (string)(
#nullable restore
#line 130 "PersonelKart\Personel_GenelBilgiler.razor"
                          PersonelModel.a_mdnhal

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(96, "TextChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PersonelModel.a_mdnhal = __value, PersonelModel.a_mdnhal)));
                __builder2.AddComponentParameter(97, "TextExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => PersonelModel.a_mdnhal));

                __builder2.CloseComponent();
                __builder2.AddMarkupContent(98, "\r\n                            ");
                // Third combo, bound through Text to a_tahsil.
                __builder2.OpenComponent<Client.Components.ComboBoxInput<KeyValuePair<int, string>, int>>(99);
                __builder2.AddComponentParameter(100, "InfoTooltip", (string)(Localizer["tooltip_finans_personel_genelbilgiler_tahsili"]));
                __builder2.AddComponentParameter(101, "Label", (string)(Localizer["tahsili"]));
                __builder2.AddComponentParameter(102, "AllowNull", false);
                __builder2.AddComponentParameter(103, "TextFieldName", "Value");
                __builder2.AddComponentParameter(104, "ValueFieldName", "Key");
                // Five options keyed 1 to 5, from "yok" through "universite". All five strings are
                // looked up in the localizer on each render.
                __builder2.AddComponentParameter(105, "Data", (IEnumerable<KeyValuePair<int, string>>)(new Dictionary<int, string> { {
                                        1, Localizer["yok"]
                                    }, {
                                        2, Localizer["ilkokul"]
                                    }, {
                                        3, Localizer["ortaokul"]
                                    }, {
                                        4, Localizer["lise"]
                                    }, {
                                        5, Localizer["universite"]
                                    } }));
                __builder2.AddComponentParameter(106, "Text", (string)(
#nullable restore
#line 140 "PersonelKart\Personel_GenelBilgiler.razor"
                          PersonelModel.a_tahsil

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(107, "TextChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PersonelModel.a_tahsil = __value, PersonelModel.a_tahsil)));
                __builder2.AddComponentParameter(108, "TextExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => PersonelModel.a_tahsil));

                __builder2.CloseComponent();
                __builder2.AddMarkupContent(109, "\r\n                            ");
                // Select box typed by MeslekModel and the MeslekTanimlari page from the imported
                // Meslek namespace. It binds the nullable int a_meslekid through Value and
                // ValueChanged only, with no expression parameter.
                __builder2.OpenComponent<global::Client.Components.General.QuavinexPageSelectBox<MeslekModel, MeslekTanimlari>>(110);

                __builder2.AddComponentParameter(111, "InfoTooltip", (string)(Localizer["tooltip_finans_personel_genelbilgiler_meslegi"]));

                __builder2.AddComponentParameter(112, "Label", (string)(Localizer["meslegi"]));

                // An explicit cast from the Personel class to the interface compiles for any
                // non-sealed class. At run time it throws InvalidCastException if the instance
                // does not implement ITabLayoutPage. A null PersonelPage passes through as null.
                __builder2.AddComponentParameter(113, "CurrentPage", (global::Client.Components.Interface.ITabLayoutPage)(PersonelPage));

                // All three select boxes receive the very list object the parent passed. Casting a
                // List reference creates no copy.
                __builder2.AddComponentParameter(114, "PageFunctions", (List<Func<object, Task>>)(PageSelectBox_PopupSelectFunctions));

                __builder2.AddComponentParameter(115, "Value", (System.Nullable<int>)(
#nullable restore
#line 160 "PersonelKart\Personel_GenelBilgiler.razor"
                     PersonelModel.a_meslekid

#line default
#line hidden
#nullable disable
                ));

                // The callback stores the nullable id as it arrives, so a null from the select box
                // clears a_meslekid.
                __builder2.AddComponentParameter(116, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PersonelModel.a_meslekid = __value, PersonelModel.a_meslekid)));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(117, "\r\n                            ");
                // Same pattern as the a_meslekid box, typed by GorevModel and GorevTanimlari and
                // bound to a_gorevid on sequence numbers 118 to 124.
                __builder2.OpenComponent<global::Client.Components.General.QuavinexPageSelectBox<GorevModel, GorevTanimlari>>(118);

                __builder2.AddComponentParameter(119, "InfoTooltip", (string)(Localizer["tooltip_finans_personel_genelbilgiler_gorev"]));

                __builder2.AddComponentParameter(120, "Label", (string)(Localizer["gorev"]));

                __builder2.AddComponentParameter(121, "CurrentPage", (global::Client.Components.Interface.ITabLayoutPage)(PersonelPage));

                __builder2.AddComponentParameter(122, "PageFunctions", (List<Func<object, Task>>)(PageSelectBox_PopupSelectFunctions));

                __builder2.AddComponentParameter(123, "Value", (System.Nullable<int>)(
#nullable restore
#line 180 "PersonelKart\Personel_GenelBilgiler.razor"
                     PersonelModel.a_gorevid

#line default
#line hidden
#nullable disable
                ));

                __builder2.AddComponentParameter(124, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PersonelModel.a_gorevid = __value, PersonelModel.a_gorevid)));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(125, "\r\n                            ");
                // Same pattern again, typed by BolumModel and BolumTanimlari and bound to
                // a_bolumid on sequence numbers 126 to 132.
                __builder2.OpenComponent<global::Client.Components.General.QuavinexPageSelectBox<BolumModel, BolumTanimlari>>(126);

                __builder2.AddComponentParameter(127, "InfoTooltip", (string)(Localizer["tooltip_finans_personel_genelbilgiler_bolumu"]));

                __builder2.AddComponentParameter(128, "Label", (string)(Localizer["bolumu"]));

                __builder2.AddComponentParameter(129, "CurrentPage", (global::Client.Components.Interface.ITabLayoutPage)(PersonelPage));

                __builder2.AddComponentParameter(130, "PageFunctions", (List<Func<object, Task>>)(PageSelectBox_PopupSelectFunctions));

                __builder2.AddComponentParameter(131, "Value", (System.Nullable<int>)(
#nullable restore
#line 200 "PersonelKart\Personel_GenelBilgiler.razor"
                     PersonelModel.a_bolumid

#line default
#line hidden
#nullable disable
                ));

                __builder2.AddComponentParameter(132, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PersonelModel.a_bolumid = __value, PersonelModel.a_bolumid)));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(133, "\r\n                            ");
                // Last input of the second section. It is an alan-type text input on sequence
                // numbers 134 to 141, bound to a_sirano.
                __Blazor.Client.Pages.FinansYonetimi.Personel.PersonelKart.Personel_GenelBilgiler.TypeInference.CreateQUAVINEXInput_6(__builder2, 134, 135, 
#nullable restore
#line 202 "PersonelKart\Personel_GenelBilgiler.razor"
                          (string)(Localizer["tooltip_finans_personel_genelbilgiler_sirano"])

#line default
#line hidden
#nullable disable
                    , 136, 
#nullable restore
#line 203 "PersonelKart\Personel_GenelBilgiler.razor"
                          InputGroupType.alan

#line default
#line hidden
#nullable disable
                    , 137, 
#nullable restore
#line 204 "PersonelKart\Personel_GenelBilgiler.razor"
                          99

#line default
#line hidden
#nullable disable
                    , 138, (Localizer["sirano"]), 139, 
#nullable restore
#line 205 "PersonelKart\Personel_GenelBilgiler.razor"
                          PersonelModel.a_sirano

#line default
#line hidden
#nullable disable
                    , 140, EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PersonelModel.a_sirano = __value, PersonelModel.a_sirano)), 141, () => PersonelModel.a_sirano
                    );

            }
            ));
            // Closes the second QuavinexTreeContent. The next six calls close, in order, the
            // second column div and then the five outer divs opened at sequences 9, 7, 5, 3 and 0.
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
        #pragma warning restore 1998
#nullable restore
#line 234 "PersonelKart\Personel_GenelBilgiler.razor"
       

#line default
#line hidden
#nullable disable
        /// <summary>
        /// Defaults to null until the parent sets it. Every input dereferences it, so rendering
        /// without it throws NullReferenceException when the section fragments run.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute] public QUAVINEXModels.Models.Api.PersonelModel PersonelModel { get; set; } = default!;
        /// <summary>
        /// Used only as the CurrentPage passed to the three select boxes, after the cast to
        /// ITabLayoutPage.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute] public Personel PersonelPage { get; set; } = default!;
        /// <summary>
        /// Passed through unchanged as PageFunctions to all three select boxes.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute] public List<Func<object, System.Threading.Tasks.Task>> PageSelectBox_PopupSelectFunctions { get; set; } = default!;
        /// <summary>
        /// Supplies every title, label, tooltip and combo option text. Keys are looked up again on
        /// each render.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private IStringLocalizer<Resource> Localizer { get; set; } = default!;
        /// <summary>
        /// Injected properties are filled from the dependency injection container when the
        /// component is created. A type with no registration makes component creation throw.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private Client.Components.Utilities.PermissionManager permissionManager { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.MessageBoxManager messageBoxManager { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private HttpClient HttpClient { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.EnumService EnumService { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.DateTimeService DateTimeService { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.ParametreService parametreler { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.ApiService Api { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.LoadingManager LoadingManager { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = default!;
    }
}
namespace __Blazor.Client.Pages.FinansYonetimi.Personel.PersonelKart.Personel_GenelBilgiler
{
    #pragma warning disable 219
    /// <summary>
    /// Each helper opens one QUAVINEXInput&lt;T0&gt;, sets its seven parameters and closes it. T0 is
    /// taken from the type of the bound value and callback, so call sites need no explicit type
    /// argument. Every caller here passes strings.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Serves only the a_adres1 input. The caller passes seq 17 for the component and 18 to 24
        /// for the seven parameters. Parameter names are plain strings matched at run time against
        /// the parameters of QUAVINEXInput&lt;T0&gt;. A misspelled name would fail when Blazor sets
        /// the component's parameters, not at compile time.
        /// </summary>
        public static void CreateQUAVINEXInput_0<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, T0 __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<T0> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T0>> __arg6)
        {
        // Opens the component at the caller's seq. The seven AddComponentParameter calls that
        // follow must come before CloseComponent for them to attach to this component.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T0>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Input_GroupType", __arg1);
        // The caller's literal 99 arrives here lifted to int?, because Input_MaxLength is typed
        // that way in the signature.
        __builder.AddComponentParameter(__seq2, "Input_MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "Text", __arg4);
        __builder.AddComponentParameter(__seq5, "TextChanged", __arg5);
        __builder.AddComponentParameter(__seq6, "TextExpression", __arg6);
        // Ends this input's frame. Without it, later frames from the caller would nest inside the
        // input.
        __builder.CloseComponent();
        }
        /// <summary>
        /// Serves only the a_adres2 input, with seq 26 and parameter numbers 27 to 33. Its body is
        /// the same as CreateQUAVINEXInput_0.
        /// </summary>
        public static void CreateQUAVINEXInput_1<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, T0 __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<T0> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T0>> __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T0>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Input_GroupType", __arg1);
        __builder.AddComponentParameter(__seq2, "Input_MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "Text", __arg4);
        __builder.AddComponentParameter(__seq5, "TextChanged", __arg5);
        __builder.AddComponentParameter(__seq6, "TextExpression", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Serves only the a_adres3 input, with seq 35 and parameter numbers 36 to 42.
        /// </summary>
        public static void CreateQUAVINEXInput_2<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, T0 __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<T0> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T0>> __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T0>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Input_GroupType", __arg1);
        __builder.AddComponentParameter(__seq2, "Input_MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "Text", __arg4);
        __builder.AddComponentParameter(__seq5, "TextChanged", __arg5);
        __builder.AddComponentParameter(__seq6, "TextExpression", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Serves only the a_tel input, with seq 44 and parameter numbers 45 to 51. That caller
        /// passes InputGroupType.telefon as __arg1.
        /// </summary>
        public static void CreateQUAVINEXInput_3<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, T0 __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<T0> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T0>> __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T0>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Input_GroupType", __arg1);
        __builder.AddComponentParameter(__seq2, "Input_MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "Text", __arg4);
        __builder.AddComponentParameter(__seq5, "TextChanged", __arg5);
        __builder.AddComponentParameter(__seq6, "TextExpression", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Serves only the a_fax input, with seq 53 and parameter numbers 54 to 60, also with the
        /// telefon group type.
        /// </summary>
        public static void CreateQUAVINEXInput_4<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, T0 __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<T0> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T0>> __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T0>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Input_GroupType", __arg1);
        __builder.AddComponentParameter(__seq2, "Input_MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "Text", __arg4);
        __builder.AddComponentParameter(__seq5, "TextChanged", __arg5);
        __builder.AddComponentParameter(__seq6, "TextExpression", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Serves only the a_gsm input, with seq 62 and parameter numbers 63 to 69, also with the
        /// telefon group type.
        /// </summary>
        public static void CreateQUAVINEXInput_5<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, T0 __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<T0> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T0>> __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T0>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Input_GroupType", __arg1);
        __builder.AddComponentParameter(__seq2, "Input_MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "Text", __arg4);
        __builder.AddComponentParameter(__seq5, "TextChanged", __arg5);
        __builder.AddComponentParameter(__seq6, "TextExpression", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Serves only the a_sirano input in the second section, with seq 134 and parameter numbers
        /// 135 to 141, using the alan group type.
        /// </summary>
        public static void CreateQUAVINEXInput_6<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, T0 __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<T0> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T0>> __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T0>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Input_GroupType", __arg1);
        __builder.AddComponentParameter(__seq2, "Input_MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "Text", __arg4);
        __builder.AddComponentParameter(__seq5, "TextChanged", __arg5);
        __builder.AddComponentParameter(__seq6, "TextExpression", __arg6);
        __builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
