namespace Client.Utilities
{
    /// <summary>
    /// A value held by reference, so markup can bind an editor to a copy of a model value
    /// (`Value="x.val" ValueExpression="() => x.val"`) and write the model back itself.
    /// </summary>
    public class ValueRef<T>
    {
        public T val;

        public ValueRef(T val)
        {
            this.val = val;
        }
    }
}
