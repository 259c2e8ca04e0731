/*
 * Collects the columns of one grid. Each Add method creates a GridColumnConfig with its caption,
 * field, index and type, applies that type's defaults, stores it and returns it, so the caller can
 * chain more settings. Build then returns the stored columns ordered by index.
 */
using Client.Components.General.Y_Grid.Configuration;

namespace Client.Components.General.Y_Grid
{
    public class GridColumnsBuilder
    {
        /// <summary>
        /// Shared by all Add calls and never cleared, so a second Build returns the same instances
        /// again.
        /// </summary>
        private readonly List<GridColumnConfig> columns = new();

        private GridColumnConfig Add(string caption, string fieldName, int index, GridColumnType type)
        {
            var column = new GridColumnConfig { Caption = caption, FieldName = fieldName, Index = index, ColumnType = type };
            columns.Add(column);
            return column;
        }

        public GridColumnConfig AddReadOnlyColumn(string caption, string fieldName, int index)
        {
            var column = Add(caption, fieldName, index, GridColumnType.ReadOnly);
            column.ReadOnly = true;
            return column;
        }

        public GridColumnConfig AddTextColumn(string caption, string fieldName, int index) => Add(caption, fieldName, index, GridColumnType.Text);
        /// <summary>
        /// Defaults are set before the caller's chain runs, so a later .Format("N0") or
        /// .AlignLeft() overrides them.
        /// </summary>
        public GridColumnConfig AddDoubleColumn(string caption, string fieldName, int index) => Add(caption, fieldName, index, GridColumnType.Double).AlignRight().Format("N2");
        public GridColumnConfig AddIntColumn(string caption, string fieldName, int index) => Add(caption, fieldName, index, GridColumnType.Int).AlignRight();
        public GridColumnConfig AddDateColumn(string caption, string fieldName, int index) => Add(caption, fieldName, index, GridColumnType.Date).Format("dd.MM.yyyy");
        public GridColumnConfig AddCheckboxColumn(string caption, string fieldName, int index) => Add(caption, fieldName, index, GridColumnType.Checkbox).AlignCenter();
        public GridColumnConfig AddComboBoxColumn(string caption, string fieldName, int index) => Add(caption, fieldName, index, GridColumnType.ComboBox);

        public GridColumnConfig AddPageSelectBoxColumn<TModel, TPage>(string caption, string fieldName, int colIndex)
        {
            var column = Add(caption, fieldName, colIndex, GridColumnType.PageSelectBox);
            column.ModelType = typeof(TModel);
            column.PageType = typeof(TPage);
            return column;
        }

        public GridColumnConfig AddPageSelectBoxColumn<TModel, TListModel, TPage>(string caption, string fieldName, int colIndex)
            => AddPageSelectBoxColumn<TModel, TPage>(caption, fieldName, colIndex);

        public GridColumnConfig AddOpenDocumentCommandColumn(int visibleIndex = 0)
        {
            // With a null FieldName, GetValue finds nothing and returns null unless a
            // ValueProvider is set.
            var column = Add("", null, visibleIndex, GridColumnType.OpenDocumentCommand);
            column.ReadOnly = true;
            column.ColumnWidth = "40px";
            return column;
        }

        /// <summary>
        /// OrderBy is stable, so equal indexes keep insertion order: indexes 2, 1, 2 come out as 1,
        /// then the first 2, then the second 2.
        /// </summary>
        public List<GridColumnConfig> Build() => columns.OrderBy(c => c.Index).ToList();
    }
}
