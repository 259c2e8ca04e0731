/*
 * Pairs a field name with a delegate that reads that field's current editor text whenever it is
 * asked.
 */
namespace Client.Components.Grid
{
    public class GridFocusedColumn
    {
        private readonly Func<string> metin;

        public GridFocusedColumn(string fieldName, Func<string> editorText)
        {
            FieldName = fieldName;
            metin = editorText;
        }

        public string FieldName { get; }
        /// <summary>
        /// The text is read afresh on each call, and a null delegate yields null.
        /// </summary>
        public string GetEditorDisplayText() => metin?.Invoke();
    }
}
