/*
 * Builds the read-only special-code, invoice and shipping sections of the order revision page by
 * writing Blazor components straight into a RenderTreeBuilder. RenderOzelKodlar,
 * RenderFaturaBilgileri and RenderSevkBilgileri each call one of two helpers per field, passing a
 * base sequence number, localized texts and a value, setter and expression over the shared Siparis
 * model. Each helper opens one component, adds its parameters at the sequence numbers right after
 * the base, and closes it. So each caller must leave room for those numbers before the next field.
 * The markup between fields only adds whitespace.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using QUAVINEXModels.Models.Api;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
namespace Client.Pages.SatisDagitim.Siparis {
    public partial class SiparisRevizyonDetay : ComponentBase, ITabLayoutPage, IDisposable {
        /// <summary>
        /// Emits four select boxes, one for each special code field 1 to 4, and each box gets its
        /// own group id (36 to 39). Each helper call uses base through base+7, so the spacer after
        /// it takes base+8. For the first box that is 1020 to 1027, 1028 for the spacer, and 1029
        /// as the base of the next box.
        /// </summary>
        private void RenderOzelKodlar(RenderTreeBuilder __builder2) {
            AddOzelKodSelectBox(__builder2, 1020, 1, 36, Siparis.ozelkod1, __value => Siparis.ozelkod1 = __value, () => Siparis.ozelkod1);
            __builder2.AddMarkupContent(1028, "\r\n                                        ");
            AddOzelKodSelectBox(__builder2, 1029, 2, 37, Siparis.ozelkod2, __value => Siparis.ozelkod2 = __value, () => Siparis.ozelkod2);
            __builder2.AddMarkupContent(1037, "\r\n                                        ");
            AddOzelKodSelectBox(__builder2, 1038, 3, 38, Siparis.ozelkod3, __value => Siparis.ozelkod3 = __value, () => Siparis.ozelkod3);
            __builder2.AddMarkupContent(1046, "\r\n                                        ");
            AddOzelKodSelectBox(__builder2, 1047, 4, 39, Siparis.ozelkod4, __value => Siparis.ozelkod4 = __value, () => Siparis.ozelkod4);
        }

        /// <summary>
        /// Renders one read-only select box over GruplarModel items and uses sequence through
        /// sequence+7, so no sibling may reuse those numbers. The tooltip key and the label are
        /// both built from ozelKodNo. For 2, the label is the localized "ozelkod" text followed by
        /// " 2", and the tooltip key ends in "ozelkod2".
        /// </summary>
        private void AddOzelKodSelectBox(RenderTreeBuilder __builder2, int sequence, int ozelKodNo, int grupId, int? value, Action<int?> setValue, Expression<Func<int?>> forExpression) {
            __builder2.OpenComponent<QUAVINEXSelectBoxInput<GruplarModel>>(sequence);
            __builder2.AddComponentParameter(sequence + 1, "InfoTooltip", Localizer["tooltip_satisdagitim_siparisrevizyondetay_ozelkod" + ozelKodNo].Value);
            __builder2.AddComponentParameter(sequence + 2, "Label", Localizer["ozelkod"].Value + " " + ozelKodNo);
            __builder2.AddComponentParameter(sequence + 3, "For", forExpression);
            __builder2.AddComponentParameter(sequence + 4, "ReadOnly", true);
            // The list is not fetched here. The component instead receives a delegate that calls
            // SelectBox_GetOzelKodList with this box's grupId each time the component invokes it.
            __builder2.AddComponentParameter(sequence + 5, "CustomListAction", new Func<List<GruplarModel>>(() => SelectBox_GetOzelKodList(grupId)));
            __builder2.AddComponentParameter(sequence + 6, "Value", value);
            // The callback is created with this page as receiver, so after setValue writes the new
            // value into Siparis, Blazor re-renders the page and the next Value matches the model.
            __builder2.AddComponentParameter(sequence + 7, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            __builder2.CloseComponent();
        }

        /// <summary>
        /// Renders ten read-only invoice fields from the a_f members of Siparis. Most are text
        /// boxes with max width 99. The postal code uses PhoneInput with width 50, the phone uses
        /// MaskInput, and the tax number uses NumberInput. Each field takes nine sequence numbers
        /// plus one for its spacer, so the bases step by ten: 1075, 1085, and so on up to 1165.
        /// </summary>
        private void RenderFaturaBilgileri(RenderTreeBuilder __builder2) {
            AddReadOnlyInput(__builder2, 1075, Localizer["tooltip_satisdagitim_siparisrevizyondetay_cariadi"].Value, InputGroupType.TextBox, 99, Localizer["cariadi"].Value, Siparis.a_fcari, __value => Siparis.a_fcari = __value, () => Siparis.a_fcari);
            __builder2.AddMarkupContent(1084, "\r\n                                    ");
            AddReadOnlyInput(__builder2, 1085, Localizer["tooltip_satisdagitim_siparisrevizyondetay_adres1"].Value, InputGroupType.TextBox, 99, Localizer["adres"].Value + " 1", Siparis.a_fadres1, __value => Siparis.a_fadres1 = __value, () => Siparis.a_fadres1);
            __builder2.AddMarkupContent(1094, "\r\n                                    ");
            AddReadOnlyInput(__builder2, 1095, Localizer["tooltip_satisdagitim_siparisrevizyondetay_adres2"].Value, InputGroupType.TextBox, 99, Localizer["adres"].Value + " 2", Siparis.a_fadres2, __value => Siparis.a_fadres2 = __value, () => Siparis.a_fadres2);
            __builder2.AddMarkupContent(1104, "\r\n                                    ");
            AddReadOnlyInput(__builder2, 1105, Localizer["tooltip_satisdagitim_siparisrevizyondetay_il"].Value, InputGroupType.TextBox, 99, Localizer["il"].Value, Siparis.a_fsehir, __value => Siparis.a_fsehir = __value, () => Siparis.a_fsehir);
            __builder2.AddMarkupContent(1114, "\r\n                                    ");
            AddReadOnlyInput(__builder2, 1115, Localizer["tooltip_satisdagitim_siparisrevizyondetay_ilce"].Value, InputGroupType.TextBox, 99, Localizer["ilce"].Value, Siparis.a_filce, __value => Siparis.a_filce = __value, () => Siparis.a_filce);
            __builder2.AddMarkupContent(1124, "\r\n                                    ");
            AddReadOnlyInput(__builder2, 1125, Localizer["tooltip_satisdagitim_siparisrevizyondetay_eposta"].Value, InputGroupType.TextBox, 99, Localizer["eposta"].Value, Siparis.a_femail, __value => Siparis.a_femail = __value, () => Siparis.a_femail);
            __builder2.AddMarkupContent(1134, "\r\n                                    ");
            AddReadOnlyInput(__builder2, 1135, Localizer["tooltip_satisdagitim_siparisrevizyondetay_postakodu"].Value, InputGroupType.PhoneInput, 50, Localizer["postakodu"].Value, Siparis.a_fpkod, __value => Siparis.a_fpkod = __value, () => Siparis.a_fpkod);
            __builder2.AddMarkupContent(1144, "\r\n                                    ");
            AddReadOnlyInput(__builder2, 1145, Localizer["tooltip_satisdagitim_siparisrevizyondetay_telefon"].Value, InputGroupType.MaskInput, 99, Localizer["telefon"].Value, Siparis.a_ftel, __value => Siparis.a_ftel = __value, () => Siparis.a_ftel);
            __builder2.AddMarkupContent(1154, "\r\n                                    ");
            AddReadOnlyInput(__builder2, 1155, Localizer["tooltip_satisdagitim_siparisrevizyondetay_vergino"].Value, InputGroupType.NumberInput, 99, Localizer["vergino"].Value, Siparis.a_fvno, __value => Siparis.a_fvno = __value, () => Siparis.a_fvno);
            __builder2.AddMarkupContent(1164, "\r\n                                    ");
            AddReadOnlyInput(__builder2, 1165, Localizer["tooltip_satisdagitim_siparisrevizyondetay_vergidairesi"].Value, InputGroupType.TextBox, 99, Localizer["vergidairesi"].Value, Siparis.a_fvda, __value => Siparis.a_fvda = __value, () => Siparis.a_fvda);
        }

        /// <summary>
        /// Renders five read-only shipping fields from the a_s members. Here the tax number is a
        /// TextBox, not the NumberInput used in the invoice block. The customer name, tax number
        /// and tax office reuse the invoice tooltip keys.
        /// </summary>
        private void RenderSevkBilgileri(RenderTreeBuilder __builder2) {
            AddReadOnlyInput(__builder2, 1179, Localizer["tooltip_satisdagitim_siparisrevizyondetay_cariadi"].Value, InputGroupType.TextBox, 99, Localizer["cariadi"].Value, Siparis.a_scari, __value => Siparis.a_scari = __value, () => Siparis.a_scari);
            __builder2.AddMarkupContent(1188, "\r\n                                    ");
            AddReadOnlyInput(__builder2, 1189, Localizer["tooltip_satisdagitim_siparisrevizyondetay_sevkadresi1"].Value, InputGroupType.TextBox, 99, Localizer["sevkadres"].Value + " 1", Siparis.a_sadres1, __value => Siparis.a_sadres1 = __value, () => Siparis.a_sadres1);
            __builder2.AddMarkupContent(1198, "\r\n                                    ");
            AddReadOnlyInput(__builder2, 1199, Localizer["tooltip_satisdagitim_siparisrevizyondetay_sevkadresi2"].Value, InputGroupType.TextBox, 99, Localizer["sevkadres"].Value + " 2", Siparis.a_sadres2, __value => Siparis.a_sadres2 = __value, () => Siparis.a_sadres2);
            __builder2.AddMarkupContent(1208, "\r\n                                    ");
            AddReadOnlyInput(__builder2, 1209, Localizer["tooltip_satisdagitim_siparisrevizyondetay_vergino"].Value, InputGroupType.TextBox, 99, Localizer["vergino"].Value, Siparis.a_svno, __value => Siparis.a_svno = __value, () => Siparis.a_svno);
            __builder2.AddMarkupContent(1218, "\r\n                                    ");
            AddReadOnlyInput(__builder2, 1219, Localizer["tooltip_satisdagitim_siparisrevizyondetay_vergidairesi"].Value, InputGroupType.TextBox, 99, Localizer["vergidairesi"].Value, Siparis.a_svda, __value => Siparis.a_svda = __value, () => Siparis.a_svda);
        }

        /// <summary>
        /// Renders one read-only string input and uses sequence through sequence+8, one more number
        /// than the select-box helper. maxWidth is passed on as given, null included.
        /// </summary>
        private void AddReadOnlyInput(RenderTreeBuilder __builder2, int sequence, string tooltip, InputGroupType inputGroupType, int? maxWidth, string label, string value, Action<string> setValue, Expression<Func<string>> forExpression) {
            __builder2.OpenComponent<QUAVINEXInput<string>>(sequence);
            __builder2.AddComponentParameter(sequence + 1, "InfoTooltip", tooltip);
            __builder2.AddComponentParameter(sequence + 2, "InputGroupType", inputGroupType);
            __builder2.AddComponentParameter(sequence + 3, "MaxWidth", maxWidth);
            __builder2.AddComponentParameter(sequence + 4, "ReadOnly", true);
            __builder2.AddComponentParameter(sequence + 5, "Label", label);
            __builder2.AddComponentParameter(sequence + 6, "Value", value);
            // As with the select boxes, this page is the callback's receiver, so a change runs
            // setValue on Siparis and then re-renders the page.
            __builder2.AddComponentParameter(sequence + 7, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            // The expression names the bound Siparis member for the component, apart from the
            // current value passed under Value above.
            __builder2.AddComponentParameter(sequence + 8, "For", forExpression);
            __builder2.CloseComponent();
        }
    }
}
