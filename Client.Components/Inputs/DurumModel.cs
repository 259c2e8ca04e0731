namespace Client.Components.General
{
    /// <summary>
    /// An entry of the status combo boxes: the status value and its caption.
    /// </summary>
    public class DurumModel<T>
    {
        public T Value { get; set; }
        public string Text { get; set; }
    }
}
