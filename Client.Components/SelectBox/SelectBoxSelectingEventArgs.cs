/*
 * Describes a selection in progress: handlers may replace Model, or set Cancel to veto it.
 */
namespace Client.Components.Models
{
    public class SelectBoxSelectingEventArgs<T>
    {
        public SelectBoxSelectingEventArgs(T model) => Model = model;
        public T Model { get; set; }
        public bool Cancel { get; set; }
    }
}
