/*
 * Builds the contents and the action button of a document-creation popup and keeps references to
 * several child components. BelgeOlusturFragment renders three inputs, each two-way bound to a
 * field of this partial class: a type combo box to BelgeOlusur_Tur, a record select box to
 * BelgeOlusur_Cari, and a text input to BelgeOlustur_FaturaBNO. BelgeOlusturButtonFragment renders
 * a button that calls BelgeOlustur with no arguments, so any popup input it uses must come from
 * shared state such as these fields. The _Ref methods take the instances handed over by component
 * references and store them in typed fields.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Pages.SatisDagitim.Components;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Client.Pages.SatinAlma.Talep
{
    public partial class TalepKayit
    {
        #region belge oluştur

        /// <summary>
        /// Stores the referenced component in DovizBilgisiPopup; the direct cast throws
        /// InvalidCastException if the value is of any other type.
        /// </summary>
        private void __DovizBilgisiPopup_Ref(object __value)
        {
            DovizBilgisiPopup = (DovizBilgisiPopup)__value;
        }

        /// <summary>
        /// Same pattern as the method above, for DepoSubeBazindaStokMiktariPopup.
        /// </summary>
        private void __DepoSubeBazindaStokMiktariPopup_Ref(object __value)
        {
            DepoSubeBazindaStokMiktariPopup = (DepoSubeBazindaStokMiktariPopup)__value;
        }

        /// <summary>
        /// Same pattern as the methods above, for KayitBilgisi.
        /// </summary>
        private void __KayitBilgisi_Ref(object __value)
        {
            KayitBilgisi = (KayitBilgisi)__value;
        }

        /// <summary>
        /// Returns a delegate instead of rendering at once, so the inputs are built each time the
        /// popup renders its body and always read the current field values.
        /// </summary>
        private RenderFragment BelgeOlusturFragment(IPopupElementInfo context)
        {
            return __builder2 =>
            {
                // The first numeric argument of each builder call is a render-tree sequence
                // number; Blazor's diffing expects each call site to keep the same number across
                // renders, so renumbering should keep them unique and in order.
                __builder2.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int?>>(1161);
                __builder2.AddComponentParameter(1162, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string> ((string)Localizer["belgeturu"]));
                __builder2.AddComponentParameter(1163, "AllowSearch", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool> (false));
                // A Dictionary enumerates as KeyValuePair<int, string>, so it can be passed
                // straight in as Data; the two fixed entries use keys 38 and 39.
                __builder2.AddComponentParameter(1164, "Data", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<KeyValuePair<int, string>>> ((IEnumerable<KeyValuePair<int, string>>)new Dictionary<int,string>() 
                {
                    {38,"Alınan Teklifler"},
                    {39,"Verilen Teklifler"},

                }));
                // Text comes from each pair's Value and the stored value from its Key, so choosing
                // "Verilen Teklifler" sets BelgeOlusur_Tur to 39, and clearing the choice leaves
                // it null.
                __builder2.AddComponentParameter(1165, "TextFieldName", (object)"Value");
                __builder2.AddComponentParameter(1166, "ValueFieldName", (object)"Key");
                __builder2.AddComponentParameter(1167, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?> (BelgeOlusur_Tur));
                // Writes the picked key back into BelgeOlusur_Tur; the callback is created with
                // this as its receiver, so the page re-renders after the change.
                __builder2.AddComponentParameter(1168, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<int?>> (Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int?>(this, __value => BelgeOlusur_Tur = __value, BelgeOlusur_Tur))));
                // Names the bound field, which the input can use to identify the field it edits.
                __builder2.AddComponentParameter(1169, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<int?>>> (() => BelgeOlusur_Tur));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(1170, "\r\n        ");
                // A paged select box for account records, typed by the detail model, the list
                // model and the Cari page type.
                __builder2.OpenComponent<QUAVINEXModernPageSelectBoxInput_1<QUAVINEXModels.Models.Api.CariModel, QUAVINEXModels.Models.Api.CariListModel, Client.Pages.FinansYonetimi.Cari.CariKart.Cari>>(1171);
                // Passes the shared PageSelectBox_PopupSelectFunctions list, whose asynchronous
                // functions each take an object.
                __builder2.AddComponentParameter(1172, "PageFunctions", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<Func<object, Task>>> (PageSelectBox_PopupSelectFunctions));
                __builder2.AddComponentParameter(1173, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string> ((string)Localizer["cari"]));
                __builder2.AddComponentParameter(1174, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string> ((string)Localizer["cari"]));
                __builder2.AddComponentParameter(1175, "NullText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string> ((string)Localizer["cariseciniz"]));
                __builder2.AddComponentParameter(1176, "PopupModelIsTModel", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool> (false));
                __builder2.AddComponentParameter(1177, "GridColumns", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<GridColumnConfig>> (ModernSelectBoxGridColumns.Cari()));
                // Rows for the grid come from the shared _cariDataSource field and are shown with
                // the column set from ModernSelectBoxGridColumns.Cari().
                __builder2.AddComponentParameter(1178, "DevExtremeDataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<QuavinexSelectBoxGridDataSource<QUAVINEXModels.Models.Api.CariModel, QUAVINEXModels.Models.Api.CariListModel, Cari>> (_cariDataSource));
                __builder2.AddComponentParameter(1179, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?> (BelgeOlusur_Cari));
                // Stores the selected record's int id in BelgeOlusur_Cari, which holds null until
                // something is chosen.
                __builder2.AddComponentParameter(1180, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<int?>> (Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int?>(this, __value => BelgeOlusur_Cari = __value, BelgeOlusur_Cari))));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(1181, "\r\n        ");
                // Helper that creates the text input; its arguments alternate a sequence number
                // with a value, ending with the label, the current BelgeOlustur_FaturaBNO, the
                // callback that writes edits back to it, and its value expression.
                __Blazor.Client.Pages.SatinAlma.Talep.TalepKayit.TypeInference.CreateQUAVINEXInput_31(__builder2, 1182, 1183, InputGroupType.TextInput, 1184, (( int? )99), 1185, (string)Localizer["belgeno"], 1186, BelgeOlustur_FaturaBNO, 1187, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => BelgeOlustur_FaturaBNO = __value, BelgeOlustur_FaturaBNO)), 1188, () => BelgeOlustur_FaturaBNO);
            };
        }

        /// <summary>
        /// Kept separate from the body fragment so the popup can place the action button in its own
        /// area.
        /// </summary>
        private RenderFragment BelgeOlusturButtonFragment(IPopupElementInfo context)
        {
            return __builder2 =>
            {
                __builder2.OpenComponent<DxButton>(1190);
                __builder2.AddComponentParameter(1191, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string> ((string)Localizer["belgeolustur"]));
                __builder2.AddComponentParameter(1192, "CssClass", (object)"btn btn-primary");
                // The click handler ignores the mouse arguments and just calls BelgeOlustur.
                __builder2.AddComponentParameter(1193, "Click", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>> (Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, () => BelgeOlustur())));

                __builder2.CloseComponent();
            };
        }

        /// <summary>
        /// Keeps the popup instance in BelgeOlusturPopup so other members of this class can act on
        /// it; the value must be a Popup or the cast throws.
        /// </summary>
        private void __BelgeOlusturPopup_Ref(object __value)
        {
            BelgeOlusturPopup = (Popup)__value;
        }
    }
    #endregion


}
