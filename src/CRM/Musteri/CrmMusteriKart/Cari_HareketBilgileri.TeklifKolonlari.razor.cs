/*
 * Builds the column set of the offers grid on this customer card in code instead of markup. It
 * emits a command column and a date column sorted newest first. It then emits a visible core of
 * document, account, amount, approval, status and description columns, followed by a long run of
 * hidden columns. Every data column after the date goes through AddTeklifColumn, which wraps each
 * one in its own render region so the helper's fixed sequence numbers never clash. Cell templates
 * show the approval flag as a disabled checkbox and turn the document type code into a name via
 * GetIslemTuruAdi.
 */
using QUAVINEXModels.Genel;
using Client.Services;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.DataAccess.Native.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Net.Http.Json;
using QUAVINEXModels;
using QUAVINEXModels.CRM;
using QUAVINEXModels.Fatura;
using QUAVINEXModels.InsanKaynaklari;
using QUAVINEXModels.SSM;
using QUAVINEXModels.Stok;
using ClosedXML.Excel;
using Client;
using Client.Components.General.Y_Grid;
using Microsoft.Extensions.Localization;
using System.Net.Http;
namespace Client.Pages.CRM.Musteri.CrmMusteriKart;
public partial class Cari_HareketBilgileri
{
    /// <summary>
    /// Sequence numbers 0–15 are used directly here, while 20–52 become region sequences inside
    /// AddTeklifColumn. Keeping each one constant per column lets Blazor's diffing match columns
    /// between renders, so a new column needs its own unused number.
    /// </summary>
    private void RenderTekliflerGridColumns(RenderTreeBuilder builder)
    {
        // Command column with row actions
        builder.OpenComponent<DxGridCommandColumn>(0);
        // The command column is kept narrow and left out of the column chooser, so the row actions
        // cannot be hidden by the user.
        builder.AddComponentParameter(1, "Width", "20px");
        builder.AddComponentParameter(2, "ShowInColumnChooser", false);
        // Empty fragments replace the default filter-row cell and header content of the command
        // column, leaving both blank.
        builder.AddAttribute(3, "FilterRowCellTemplate", (RenderFragment<GridCommandColumnFilterRowCellTemplateContext>)(context => b => { }));
        builder.AddAttribute(4, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => b => { }));
        builder.AddAttribute(5, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => b =>
        {
            b.OpenComponent<GridCommandColumnTemplate>(0);
            b.AddComponentParameter(1, "Context", context);
            // The grid instance is handed to the row action template so its actions can operate on
            // this grid.
            b.AddComponentParameter(2, "Grid", gridTeklifler);
            b.CloseComponent();
        }));
        builder.CloseComponent();

        // Date column, sorted newest first
        builder.OpenComponent<DxGridDataColumn>(10);
        builder.AddComponentParameter(11, "Caption", (string)Localizer["tarih"]);
        builder.AddComponentParameter(12, "FieldName", "a_tarih");
        builder.AddComponentParameter(13, "MinWidth", 90);
        // SortIndex 0 makes the date the primary sort key, so the newest offers appear first by
        // default.
        builder.AddComponentParameter(14, "SortOrder", GridColumnSortOrder.Descending);
        builder.AddComponentParameter(15, "SortIndex", 0);
        builder.CloseComponent();

        AddTeklifColumn(builder, 20, Localizer["belgeno"], "a_bno");
        AddTeklifColumn(builder, 21, Localizer["islemno"], "a_kod");
        AddTeklifColumn(builder, 22, Localizer["chkodu"], "c_kod");
        AddTeklifColumn(builder, 23, Localizer["chadi"], "c_adi");
        // N2 shows two decimals, so 1234.5 appears as 1,234.50 under an en-US culture.
        AddTeklifColumn(builder, 24, Localizer["tutar"], "a_tuttop", alignRight: true, displayFormat: "N2");

        RenderFragment<GridDataColumnCellDisplayTemplateContext> onayTemplate = context => b =>
        {
            // The cast expects a_kesin to hold a non-null bool.
            bool val = (bool)context.Value;
            b.OpenComponent<DxCheckBox<bool>>(0);
            // The expression over the captured value satisfies the checkbox binding, and Enabled
            // false makes it a read-only display of the flag.
            b.AddComponentParameter(1, "CheckedExpression", (Expression<Func<bool>>)(() => val));
            b.AddComponentParameter(2, "Checked", val);
            b.AddComponentParameter(3, "Enabled", false);
            b.CloseComponent();
        };
        AddTeklifColumn(builder, 25, Localizer["onay"], "a_kesin", cellTemplate: onayTemplate);

        // a_durum is bound here as the visible status and again further down as a hidden status id
        // column.
        AddTeklifColumn(builder, 26, Localizer["durum"], "a_durum");
        AddTeklifColumn(builder, 27, Localizer["teklifaciklamasi"], "Aciklama");

        RenderFragment<GridDataColumnCellDisplayTemplateContext> islemTuruTemplate = context => b =>
        {
            b.OpenElement(0, "span");
            b.AddAttribute(1, "class", "fs-6 ps-1");
            // The cast expects a_tur to hold a non-null int before its name is looked up.
            b.AddContent(2, GetIslemTuruAdi((int)context.Value));
            b.CloseElement();
        };
        AddTeklifColumn(builder, 28, Localizer["evraktur"], "a_tur", visible: false, cellTemplate: islemTuruTemplate);

        AddTeklifColumn(builder, 29, Localizer["evrakid"], "a_id", visible: false);
        AddTeklifColumn(builder, 30, Localizer["durumid"], "a_durum", visible: false);
        AddTeklifColumn(builder, 31, Localizer["turadi"], "tur_adi", visible: false);
        AddTeklifColumn(builder, 32, Localizer["teklifchadi"], "a_fcari", visible: false);
        // Both address columns share one localized caption and are told apart by the appended " 1"
        // and " 2".
        AddTeklifColumn(builder, 33, (string)Localizer["teklifchadres1"] + " 1", "a_fadres1", visible: false);
        AddTeklifColumn(builder, 34, (string)Localizer["teklifchadres1"] + " 2", "a_fadres2", visible: false);
        AddTeklifColumn(builder, 35, Localizer["teklifchvd"], "a_fvda", visible: false);
        AddTeklifColumn(builder, 36, Localizer["teklifchvno"], "a_fvno", visible: false);
        AddTeklifColumn(builder, 37, Localizer["dovizturu"], "doviz", visible: false);
        AddTeklifColumn(builder, 38, Localizer["dovizkuru"], "a_dkur", visible: false, alignRight: true, displayFormat: "N2");
        AddTeklifColumn(builder, 39, Localizer["doviztutar"], "a_dtut", visible: false, alignRight: true, displayFormat: "N2");
        AddTeklifColumn(builder, 40, Localizer["dovizid"], "a_did", visible: false);
        AddTeklifColumn(builder, 41, Localizer["tevkifatturu"], "a_tevtur", visible: false);
        AddTeklifColumn(builder, 42, Localizer["ekleyenkullanici"], "Cusername", visible: false);
        AddTeklifColumn(builder, 43, Localizer["eklemetarihi"], "a_cdate", visible: false);
        // HH:mm:ss gives a 24-hour time of day, for example 14:05:09.
        AddTeklifColumn(builder, 44, Localizer["eklemezamani"], "a_ctime", visible: false, displayFormat: "HH:mm:ss");
        AddTeklifColumn(builder, 45, Localizer["duzenleyenkullanici"], "Musername", visible: false);
        AddTeklifColumn(builder, 46, Localizer["duzenlemetarihi"], "a_mdate", visible: false);
        AddTeklifColumn(builder, 47, Localizer["duzenlemezamani"], "a_mtime", visible: false, displayFormat: "HH:mm:ss");
        AddTeklifColumn(builder, 48, Localizer["carivergid"], "a_vd", visible: false);
        AddTeklifColumn(builder, 49, Localizer["carivno"], "a_vn", visible: false);
        AddTeklifColumn(builder, 50, Localizer["personel"], "a_personel", visible: false);
        AddTeklifColumn(builder, 51, Localizer["projeadi"], "proje_adi", visible: false);
        AddTeklifColumn(builder, 52, Localizer["projekodu"], "proje_kod", visible: false);
    }

    /// <summary>
    /// Only the sequence, caption and field are required. The other options default to a visible,
    /// left-aligned, unformatted column with the grid's standard cell.
    /// </summary>
    private static void AddTeklifColumn(RenderTreeBuilder builder, int sequence, string caption, string fieldName,
        bool visible = true, bool alignRight = false, string displayFormat = null,
        RenderFragment<GridDataColumnCellDisplayTemplateContext> cellTemplate = null)
    {
        // Opening a region per column scopes the inner sequences 0–8. This lets every call reuse
        // them without duplicates in the parent tree.
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxGridDataColumn>(0);
        builder.AddComponentParameter(1, "Caption", caption);
        builder.AddComponentParameter(2, "FieldName", fieldName);
        builder.AddComponentParameter(3, "Width", "auto");
        // Optional parameters are added only when requested, so omitted options leave the grid's
        // own behavior in place.
        if (alignRight)
            builder.AddComponentParameter(4, "TextAlignment", GridTextAlignment.Right);
        builder.AddComponentParameter(5, "MinWidth", 90);
        if (!visible)
            builder.AddComponentParameter(6, "Visible", false);
        if (displayFormat != null)
            builder.AddComponentParameter(7, "DisplayFormat", displayFormat);
        if (cellTemplate != null)
            builder.AddAttribute(8, "CellDisplayTemplate", cellTemplate);
        builder.CloseComponent();
        // The region closes after the component, keeping open and close calls properly nested.
        builder.CloseRegion();
    }
}
