/*
 * Builds the exit section of the service-record popup as a render fragment, writing into the
 * RenderTreeBuilder that its caller supplies. Each form field is either a QUAVINEXInput helper
 * call or a component opened by hand. Each one is given a current value, a change callback that
 * writes the edited value back, and an expression for that value, so edits flow straight back into
 * ModelObject. The staff select box and the service status field are the two exceptions: they bind
 * to the popup's own personelId and TextValue members instead of ModelObject.
 */
using Client.Components;
using Client.Components.Grid;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Tables;

namespace Client.Pages.ServisYonetimi;

partial class ServisIslemleriPopup : ComponentBase
{
    /// <summary>
    /// Must be called while the popup is rendering, with that render pass's builder. The order of
    /// the calls below is the order in which the fields are emitted.
    /// </summary>
    void CikisAlanlari(RenderTreeBuilder __builder3)
    {
        //[11]-Ana Aracın Çıkış Tarih ve Saatini Girdiğiniz Alan
        QUAVINEXInput<DateTime?>(__builder3, tooltip: Localizer["tooltip_servisyonetimi_servisislemlerikayit_cikistarihsaat"], groupType: InputGroupType.DateTime, placeHolder: "Cıkış Tarih / Saat", divCssClass: "align-items-center col-4 d-flex p-2", formKey: ModelObject.a_ciktar, formKeyChanged: (__value) => ModelObject.a_ciktar = __value, Expression: () => ModelObject.a_ciktar);

        //[14]- Aracı Götüren Kişinin İsmi Alanı
        //Araçt Teslim Alanın Bilgiler
        QUAVINEXInput<string>(__builder3, tooltip: Localizer["tooltip_servisyonetimi_servisislemlerikayit_goturenkisi"], groupType: InputGroupType.Text, maxLength: 50, placeHolder: "Götüren Kişi", divCssClass: "align-items-center col-4 d-flex p-2", formKey: ModelObject.a_cikgot, formKeyChanged: (__value) => ModelObject.a_cikgot = __value, Expression: () => ModelObject.a_cikgot);

        // Personeler
        __builder3.OpenComponent<QUAVINEXSelectBoxInput<PersonelModel>>(199);
        // Sequence numbers 199 to 204 must stay constant and unique within this method, because
        // Blazor's render diffing matches frames across renders by these numbers.
        __builder3.AddComponentParameter(200, "Label", "Teslim Eden");
        // Because the callback is created with this as its receiver, the popup re-renders after
        // each Selecting event runs.
        __builder3.AddComponentParameter(201, "Selecting", RuntimeHelpers.TypeCheck<EventCallback<SelectBoxSelectingEventArgs<PersonelModel>>>(
            EventCallback.Factory.Create<SelectBoxSelectingEventArgs<PersonelModel>>(this, (SelectBoxSelectingEventArgs<PersonelModel> e) =>
            {
                // Hands the picked PersonelModel to SelectboxSelected, separately from the id
                // binding set up below.
                SelectboxSelected(e.Model);
            })));
        // Uses the same column class as every other field here, so the select box lines up in the
        // three-per-row grid.
        __builder3.AddComponentParameter(202, "DivCssClass", "align-items-center col-4 d-flex p-2");
        // Value and ValueChanged together make a two-way binding on personelId, a field kept
        // outside ModelObject; a null value shows no staff member selected.
        __builder3.AddComponentParameter(203, "Value", RuntimeHelpers.TypeCheck<int?>(personelId));
        // Every change in the box assigns the new id, or null, to personelId.
        __builder3.AddComponentParameter(204, "ValueChanged", RuntimeHelpers.TypeCheck<EventCallback<int?>>(
            EventCallback.Factory.Create<int?>(this, (int? __value) => personelId = __value)));
        // Closes the frame opened for the select box; without it, the inputs that follow would be
        // nested inside that component.
        __builder3.CloseComponent();

        //[15]- Ana Aracın Çıkış Türünü Tutan Alan
        QUAVINEXInput<int?>(__builder3, tooltip: Localizer["tooltip_servisyonetimi_servisislemlerikayit_cikisturu"], groupType: InputGroupType.Text, maxLength: 50, placeHolder: "Çıkış Türü", divCssClass: "align-items-center col-4 d-flex p-2", formKey: ModelObject.a_ciktur, formKeyChanged: (__value) => ModelObject.a_ciktur = __value, Expression: () => ModelObject.a_ciktur);

        //[16]-Ana Aracın Çıkış Notu 1
        QUAVINEXInput<string>(__builder3, tooltip: Localizer["tooltip_servisyonetimi_servisislemlerikayit_not1"], groupType: InputGroupType.Text, maxLength: 50, placeHolder: "Not 1", divCssClass: "align-items-center col-4 d-flex p-2", formKey: ModelObject.a_cnot1, formKeyChanged: (__value) => ModelObject.a_cnot1 = __value, Expression: () => ModelObject.a_cnot1);

        //[17]-Ana Aracın Çıkış Notu 2
        QUAVINEXInput<string>(__builder3, tooltip: Localizer["tooltip_servisyonetimi_servisislemlerikayit_not2"], groupType: InputGroupType.Text, maxLength: 50, placeHolder: "Not 2", divCssClass: "align-items-center col-4 d-flex p-2", formKey: ModelObject.a_cnot2, formKeyChanged: (__value) => ModelObject.a_cnot2 = __value, Expression: () => ModelObject.a_cnot2);

        //[18]-Ana Aracın Çıkış Notu 3
        QUAVINEXInput<string>(__builder3, tooltip: Localizer["tooltip_servisyonetimi_servisislemlerikayit_not3"], groupType: InputGroupType.Text, maxLength: 50, placeHolder: "Not 3", divCssClass: "align-items-center col-4 d-flex p-2", formKey: ModelObject.a_cnot3, formKeyChanged: (__value) => ModelObject.a_cnot3 = __value, Expression: () => ModelObject.a_cnot3);

        //[19]-Servis Aracın Durumu
        QUAVINEXInput<string>(__builder3, tooltip: Localizer["tooltip_servisyonetimi_servisislemlerikayit_servisdurumu"], groupType: InputGroupType.Text, maxLength: 50, placeHolder: "Servis Durumu", divCssClass: "align-items-center col-4 d-flex p-2", formKey: TextValue, formKeyChanged: (__value) => TextValue = __value, Expression: () => TextValue);
    }
}
