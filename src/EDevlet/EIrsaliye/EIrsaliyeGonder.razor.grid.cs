/*
 * Supplies the grid's settings and its column list for the EIrsaliyeGonder page. GridConfig is
 * read on every render of the YGrid, and InitializeColumnConfigs fills GridColumns once from
 * OnInitializedAsync. The columns bind by nameof to EIrsaliyeGonderResultModel fields, so renaming
 * a model property renames the bound field too.
 */
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Utilities;
using Client.Components.FilterComponent;
using Client.Pages.EDevlet.Components;
using Client.Components.Resources;
using QUAVINEXModels.Models.Api;
using Client.Components.Grid;
namespace Client.Pages.EDevlet.EIrsaliye;
public partial class EIrsaliyeGonder

{
    /// <summary>
    /// Expression-bodied, so each read builds a new GridConfig and a change to FromPopup shows up
    /// on the next render. Multiple selection with a selection column is what feeds EfaturaIslem,
    /// and DetailRowDisplayMode.Always shows the detail template under every row.
    /// </summary>
    protected GridConfig GridConfig => new GridConfig
        {
            Id = "grid-edevlet-eirsaliyegonder",
            Height = FromPopup? "calc(80vh - 110px);": "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            ShowCommandColumn = true,
            SelectionMode = GridSelectionMode.Multiple,
            DetailRowDisplayMode = DevExpress.Blazor.GridDetailRowDisplayMode.Always,
            };
    /// <summary>
    /// Adds the open-document command column at visible index 0, then read-only columns whose
    /// indexes come from indexCounter in the order they are added.
    /// </summary>
    protected void InitializeColumnConfigs()
    {
        var columnsBuilder = new GridColumnsBuilder();
            // Incremented once per data column, so inserting a column shifts the index of every
            // column after it.
            int indexCounter = 0;
            columnsBuilder.AddOpenDocumentCommandColumn(visibleIndex: 0
            );
            // Rows sort by a_tarih descending, newest first, as the primary sort (SortIndex 0).
            columnsBuilder.AddReadOnlyColumn(Localizer["tarih"], nameof(EIrsaliyeGonderResultModel.a_tarih), indexCounter++)
                .Width("auto")
                .MinWidth(100)
                .SortOrder(GridColumnSortOrder.Descending)
                .SortIndex(0);

            columnsBuilder.AddReadOnlyColumn(Localizer["belgenumarasi"], nameof(EIrsaliyeGonderResultModel.irsno), indexCounter++)
                .Width("auto")
                .MinWidth(90);

            // Hidden columns are not displayed. The send and preview code reads fields such as
            // a_id and a_tur from the row model, not from these columns.
            columnsBuilder.AddReadOnlyColumn(Localizer["id"], nameof(EIrsaliyeGonderResultModel.a_id), indexCounter++)
                .Width("auto")
                .MinWidth(90)
                .Hidden();
            columnsBuilder.AddReadOnlyColumn(Localizer["tur"], nameof(EIrsaliyeGonderResultModel.a_tur), indexCounter++)
                .Width("auto")
                .MinWidth(90)
                .Hidden();
            columnsBuilder.AddReadOnlyColumn(Localizer["senaryo"], nameof(EIrsaliyeGonderResultModel.Senaryo), indexCounter++)
                .Width("auto")
                .MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["vergino"], nameof(EIrsaliyeGonderResultModel.a_fvno), indexCounter++)
                .Width("auto")
                .MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["aliciadi"], nameof(EIrsaliyeGonderResultModel.a_fcari), indexCounter++)
                .Width("auto")
                .MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["parabirimi"], nameof(EIrsaliyeGonderResultModel.Para_Birimi), indexCounter++)
                .Width("auto")
                .MinWidth(90);
            // Right-aligned with format N2, two decimals with group separators; 1234.5 shows as
            // 1,234.50 under an en-US culture.
            columnsBuilder.AddReadOnlyColumn(Localizer["malhizmettutari"], nameof(EIrsaliyeGonderResultModel.a_tuttop), indexCounter++)
                .Width("auto")
                .MinWidth(90)
                .AlignRight()
                .Format("N2");
            columnsBuilder.AddReadOnlyColumn(Localizer["tasiyicituru"], nameof(EIrsaliyeGonderResultModel.Tasiyici_Tur), indexCounter++)
                .Width("auto")
                .MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["tasiyiciunvan"], nameof(EIrsaliyeGonderResultModel.Tasiyici_Unvan), indexCounter++)
                .Width("auto")
                .MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["tasiyicivkn"], nameof(EIrsaliyeGonderResultModel.Tasiyici_Vkn), indexCounter++)
                .Width("auto")
                .Hidden()
                .MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["surucuadi"], nameof(EIrsaliyeGonderResultModel.Sur_Ad), indexCounter++)
                .Width("auto")
                .MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["surucuvkn"], nameof(EIrsaliyeGonderResultModel.Sur_Vkn), indexCounter++)
                .Width("auto")
                .Hidden()
                .MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["surucutelefon"], nameof(EIrsaliyeGonderResultModel.Sur_Tel), indexCounter++)
                .Width("auto")
                .MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["plaka"], nameof(EIrsaliyeGonderResultModel.Plaka), indexCounter++)
                .Width("auto")
                .MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["sevktarihi"], nameof(EIrsaliyeGonderResultModel.Sevk_Tarih), indexCounter++)
                .Width("auto")
                .MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["xslt"], nameof(EIrsaliyeGonderResultModel.xslt), indexCounter++)
                .Width("auto")
                .Hidden()
                .MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["gonderimsekli"], nameof(EIrsaliyeGonderResultModel.GonderimSekli), indexCounter++)
                .Width("auto")
                .Hidden()
                .MinWidth(90);
            columnsBuilder.AddReadOnlyColumn(Localizer["senaryoid"], nameof(EIrsaliyeGonderResultModel.SenaryoId), indexCounter++)
                .Width("auto")
                .Hidden()
                .MinWidth(90);
        // Replaces the whole list in one assignment; YGrid receives it through the Columns
        // parameter.
        GridColumns = columnsBuilder.Build();
    }
}
