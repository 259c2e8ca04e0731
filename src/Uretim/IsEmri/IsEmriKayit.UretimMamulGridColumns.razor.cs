/*
 * Builds the columns of a DevExpress Blazor grid for manufactured-product rows. A command column
 * comes first, with an add icon in its header and a delete icon in each row. It is followed by one
 * data column for each entry of the static MamulColumns table, in table order. Captions come from
 * Localizer. Each column flag adds a grid parameter only when it differs from the grid's default.
 * Clicks are sent to KeyUpMamulInputs, DeleteUretimMamul or grid.CancelEditAsync through anchors
 * built by MamulActionLink.
 */
using System;
using System.Threading.Tasks;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Client.Components.Interface;

namespace Client.Pages.Uretim.IsEmri;

public partial class IsEmriKayit : ComponentBase, ITabLayoutPage, IDisposable
{
    #region Template

    /// <summary>
    /// The defaults describe a visible, editable and unsorted column with no display format, so
    /// table entries only name what differs.
    /// </summary>
    private sealed record MamulColumn(
        string CaptionKey,
        string FieldName,
        string Width,
        string DisplayFormat = null,
        bool Visible = true,
        bool EditorVisible = true,
        bool SortAscending = false);

    /// <summary>
    /// Entry order sets the grid's column order, and CaptionKey is a Localizer key, not display
    /// text.
    /// </summary>
    private static readonly MamulColumn[] MamulColumns =
    {
        new("sirano", "sira_no", "70", "N0", EditorVisible: false, SortAscending: true),
        new("tur", "tur", "100", EditorVisible: false),
        new("stokid", "stok_id", "100", Visible: false, EditorVisible: false),
        new("kodu", "stok_kod", "100"),
        new("stokadi", "stok_adi", "160", EditorVisible: false),
        new("birimmiktar", "stok_birim_miktari", "90", "N2"),
        new("anabirimmiktar", "miktar", "90", "N2", Visible: false, EditorVisible: false),
        new("birim", "stok_birim", "100"),
        new("birimcarpani", "stok_birim_carpani", "90", "N2", Visible: false, EditorVisible: false),
        new("birimmaliyet", "birim_fiyati", "90", "N2"),
        new("anabirimmaliyet", "fiyat", "90", "N2", EditorVisible: false),
        new("en", "eni", "90"),
        new("boy", "boyu", "90"),
        new("yukseklik", "yukseklik", "90"),
        new("miktarm2", "miktar_metrekare", "90", EditorVisible: false),
        new("miktarm3", "miktar_metrekup", "90", EditorVisible: false),
        new("miktarorani", "miktar_oran", "90"),
        new("dovizlibirimmaliyet", "doviz_birim_fiyati", "90", "N2", EditorVisible: false),
        new("maliyet", "tutar", "90", "N2", EditorVisible: false),
        new("dovizlimaliyet", "doviz_tutar", "90", "N2", EditorVisible: false),
        new("maliyetdagilimorani", "maliyet_dagilim_orani", "90", "N2"),
        new("ekmaliyet", "ek_fiyat", "90", "N2"),
        new("ambar", "ambar_id", "90"),
        new("islemsirasi", "islem_sirasi", "90"),
        new("izleme", "izleme", "90"),
        new("ekaciklamalar", "aciklama", "90"),
        new("dovizturu", "doviz_id", "90"),
        new("dovizkuru", "doviz_kur", "90", "N2"),
    };

    private RenderFragment UretimMamulGridColumns => builder =>
    {
        builder.OpenComponent<DxGridCommandColumn>(0);
        builder.AddComponentParameter(1, "Width", "60px");
        // The header plus icon fakes an Insert key press, so adding a row goes through the same
        // path as the keyboard shortcut.
        builder.AddAttribute(2, "HeaderTemplate",
            (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context =>
                MamulActionLink("fa-plus", () => KeyUpMamulInputs(new KeyboardEventArgs { Key = "Insert" }))));
        // The delete call is synchronous, so it is wrapped to return a completed Task and fit the
        // Func<Task> that MamulActionLink expects.
        builder.AddAttribute(3, "CellDisplayTemplate",
            (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context =>
                MamulActionLink("fa-trash-alt", () =>
                {
                    DeleteUretimMamul(context.VisibleIndex);
                    return Task.CompletedTask;
                })));
        builder.AddAttribute(4, "CellEditTemplate",
            (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context =>
                MamulActionLink("fa-trash-alt", async () =>
                {
                    // A row still being inserted has no DataItem, so its edit is cancelled instead
                    // of deleting a stored row.
                    if (context.DataItem == null)
                    {
                        await grid.CancelEditAsync();
                    }
                    else
                    {
                        DeleteUretimMamul(context.VisibleIndex);
                    }
                })));
        builder.CloseComponent();

        foreach (var column in MamulColumns)
        {
            // The same sequence numbers are reused on every pass. Each conditional parameter has
            // its own number, so leaving one out does not shift the others during render diffing.
            builder.OpenComponent<DxGridDataColumn>(5);
            builder.AddComponentParameter(6, "Caption", (string)Localizer[column.CaptionKey]);
            builder.AddComponentParameter(7, "FieldName", column.FieldName);
            builder.AddComponentParameter(8, "Width", column.Width);
            if (column.SortAscending)
            {
                // Only the sira_no entry sets SortAscending, so the grid starts out sorted by
                // sequence number, ascending.
                builder.AddComponentParameter(9, "AllowSort", (bool?)true);
                builder.AddComponentParameter(10, "SortMode", GridColumnSortMode.Value);
                builder.AddComponentParameter(11, "SortOrder", GridColumnSortOrder.Ascending);
            }
            if (column.DisplayFormat != null)
            {
                builder.AddComponentParameter(12, "DisplayFormat", column.DisplayFormat);
            }
            if (!column.Visible)
            {
                // A hidden column stays declared; stok_id, for example, is not shown but is still
                // bound.
                builder.AddComponentParameter(13, "Visible", false);
            }
            if (!column.EditorVisible)
            {
                // The cell shows its value, but the edit row gets no editor for it, as with
                // computed fields such as tutar.
                builder.AddComponentParameter(14, "DataRowEditorVisible", false);
            }
            builder.CloseComponent();
        }
    };

    /// <summary>
    /// The EventCallback is created with this component as receiver, so the component re-renders
    /// after the async handler finishes.
    /// </summary>
    private RenderFragment MamulActionLink(string icon, Func<Task> onClick) => builder =>
    {
        builder.OpenElement(0, "a");
        builder.AddAttribute(1, "style", "text-decoration: none;");
        builder.AddAttribute(2, "class", "cursor-pointer");
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddMarkupContent(4, $"<i class=\"text-primary fas {icon} user-select-none fs-2\"></i>");
        builder.CloseElement();
    };

    #endregion
}
