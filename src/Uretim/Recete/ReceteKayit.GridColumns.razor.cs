/*
 * Builds the route grid for the ReceteKayit page in code and supplies the editors for its cells.
 * BuildGridColumns emits one DxGridDataColumn per call to AddGridColumn. GridCellEditTemplate
 * renders a station select box or a text input for the ReceteRotaYonetimiModel row being edited,
 * and writes each change straight back into that row. The remaining members are thin adapters:
 * setters that copy header editor values into ModelObject, key-up handlers that all forward to
 * KeyUpDetInputs, and callbacks that keep the grid component references in grid and grid3.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Comps;
using Client.Services;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Client.Pages.Uretim.Recete;
public partial class ReceteKayit : ComponentBase, ITabLayoutPage, IDisposable
{

    /// <summary>
    /// Each of these 23 handlers only forwards to KeyUpDetInputs, so every input bound to one
    /// shares the same key handling, and any change to that behaviour belongs in KeyUpDetInputs.
    /// </summary>
    private Task OnDetInputKeyUp1(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp2(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp3(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp4(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp5(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp6(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp7(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp8(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp9(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp10(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp11(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp12(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp13(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp14(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp15(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp16(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp17(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp18(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp19(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp20(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp21(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp22(KeyboardEventArgs key) => KeyUpDetInputs(key);
    private Task OnDetInputKeyUp23(KeyboardEventArgs key) => KeyUpDetInputs(key);

    /// <summary>
    /// The cast throws InvalidCastException if the captured component is not a GridView.
    /// </summary>
    private void CaptureGridReference(object value)
    {
        grid = (GridView)value;
    }

    /// <summary>
    /// Each setter assigns one ModelObject field without checks, so a null from the editor clears
    /// that field.
    /// </summary>
    private void SetMuhasebeMahsupFisiKarsiHesapPlaniKodu(string value) => ModelObject.muhasebe_mahsup_fisi_karsi_hesap_plani_kodu = value;
    private void SetMamulSarfHesaplama(int? value) => ModelObject.mamul_sarf_hesaplama = value;
    private void SetEtiketId(int? value) => ModelObject.etiket_id = value;
    private void SetKaliteFrm(int? value) => ModelObject.kalite_frm = value;
    /// <summary>
    /// This writes the same mamul_sarf_hesaplama field as SetMamulSarfHesaplama, so two editors
    /// bound to these setters share one value and the last write wins.
    /// </summary>
    private void SetMamulSarfHesaplama2(int? value) => ModelObject.mamul_sarf_hesaplama = value;
    private void SetAciklama1(string value) => ModelObject.aciklama1 = value;
    private void SetAciklama2(string value) => ModelObject.aciklama2 = value;
    private void SetAciklama3(string value) => ModelObject.aciklama3 = value;
    private void SetAciklama4(string value) => ModelObject.aciklama4 = value;
    private void SetAciklama5(string value) => ModelObject.aciklama5 = value;
    private void SetAciklama6(string value) => ModelObject.aciklama6 = value;
    private void SetAciklama7(string value) => ModelObject.aciklama7 = value;
    private void SetAciklama8(string value) => ModelObject.aciklama8 = value;
    private void SetAciklama9(string value) => ModelObject.aciklama9 = value;
    private void SetAciklama10(string value) => ModelObject.aciklama10 = value;
    private void SetRotaId(int? value) => ModelObject.rota_id = value;

    private void BuildGridColumns(RenderTreeBuilder builder)
    {
        // Column sequences are spaced 20 apart because AddGridColumn uses offsets up to +10.
        // operasyon_id and istasyon_id are each bound twice, as a hidden id column and a visible
        // one. The names oprsid/oprs and istid/ist tell them apart, and GridCellEditTemplate
        // relies on "ist".
        AddGridColumn(builder, 1, "sirano", "operasyon_sira", editorVisible: false, sortAscending: true);
        AddGridColumn(builder, 21, "operasyonid", "operasyon_id", name: "oprsid", visible: false, editorVisible: false);
        AddGridColumn(builder, 41, "operasyon", "operasyon_id", name: "oprs", editorVisible: false);
        AddGridColumn(builder, 61, "istasyonid", "istasyon_id", name: "istid", visible: false, editorVisible: false);
        AddGridColumn(builder, 81, "istasyon", "istasyon_id", name: "ist");
        AddGridColumn(builder, 101, "aciklama", "aciklama");
    }

    /// <summary>
    /// Every optional parameter keeps a fixed offset even when it is skipped, so each attribute
    /// keeps the same sequence number across renders. For example, the operasyon column at 41 uses
    /// 42, 43, 44 for the name, 45, 46, and 51 to hide its editor.
    /// </summary>
    private void AddGridColumn(RenderTreeBuilder builder, int sequence, string captionKey, string fieldName,
        string name = null, bool visible = true, bool editorVisible = true, bool sortAscending = false)
    {
        builder.OpenComponent<DxGridDataColumn>(sequence);
        // The caption is the localized text for captionKey, not the key itself.
        builder.AddComponentParameter(sequence + 1, "Caption", (string)Localizer[captionKey]);
        builder.AddComponentParameter(sequence + 2, "FieldName", fieldName);
        if (name != null)
        {
            builder.AddComponentParameter(sequence + 3, "Name", name);
        }
        builder.AddComponentParameter(sequence + 4, "Width", "auto");
        builder.AddComponentParameter(sequence + 5, "MinWidth", 100);
        // Sorting is enabled only for the requested column, and it sorts ascending on the raw
        // value.
        if (sortAscending)
        {
            builder.AddComponentParameter(sequence + 6, "AllowSort", true);
            builder.AddComponentParameter(sequence + 7, "SortOrder", GridColumnSortOrder.Ascending);
            builder.AddComponentParameter(sequence + 8, "SortMode", GridColumnSortMode.Value);
        }
        if (!visible)
        {
            builder.AddComponentParameter(sequence + 9, "Visible", false);
        }
        if (!editorVisible)
        {
            builder.AddComponentParameter(sequence + 10, "DataRowEditorVisible", false);
        }
        builder.CloseComponent();
    }

    /// <summary>
    /// Only the visible station column and the aciklama column get an editor here, and any other
    /// column renders nothing from this fragment. Both branches assume the edit model is a
    /// ReceteRotaYonetimiModel.
    /// </summary>
    private RenderFragment GridCellEditTemplate(GridDataColumnCellEditTemplateContext context) => builder =>
    {
        string fieldName = context.DataColumn.FieldName;
        string columnName = context.DataColumn.Name;
        ReceteRotaYonetimiModel model = context.EditModel as ReceteRotaYonetimiModel;
        // Checking the name as well as the field picks only the visible station column, because
        // the hidden istid column is also bound to istasyon_id.
        if (fieldName == "istasyon_id" && columnName == "ist")
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
            builder.AddAttribute(2, "tabindex", "-1");
            builder.OpenElement(3, "span");
            builder.AddAttribute(4, "class", "align-items-center d-flex h-100 w-100");
            // The select box gets this page as CurrentPage and gets the shared popup functions, so
            // its selection popup runs in the page's context.
            builder.OpenComponent<QuavinexPageSelectBox<IstasyonModel, MamulSelectBoxPage<IstasyonModel>>>(5);
            builder.AddComponentParameter(6, "InGrid", true);
            builder.AddComponentParameter(7, "ShowValidationIcon", false);
            builder.AddComponentParameter(8, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
            builder.AddComponentParameter(9, "CurrentPage", (ITabLayoutPage)this);
            builder.AddComponentParameter(10, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(11, "Value", model.istasyon_id);
            // The chosen station id is written straight into the row being edited.
            builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => model.istasyon_id = value));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            // Returning here ends the fragment after the station editor, so the code below runs
            // only for other fields.
            return;
        }
        if (fieldName == "aciklama")
        {
            // The expression names model.aciklama as the bound field, so the input can tie its
            // value to that member.
            Expression<Func<string>> valueExpression = () => model.aciklama;
            // Sequence numbers start at 20 so they stay apart from those used in the station
            // branch.
            builder.OpenComponent<QUAVINEXInput<string>>(20);
            builder.AddComponentParameter(21, "InGrid", true);
            builder.AddComponentParameter(22, "InputGroupType", InputGroupType.Text);
            // Input is capped at 99 characters.
            builder.AddComponentParameter(23, "MaxLength", (int?)99);
            builder.AddComponentParameter(24, "Value", model.aciklama);
            builder.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.aciklama = value));
            builder.AddComponentParameter(26, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }
    };

    private void CaptureGrid3Reference(object value)
    {
        // The cast works the same way as for grid and throws if the captured component is not a
        // GridView.
        grid3 = (GridView)value;
    }
}
