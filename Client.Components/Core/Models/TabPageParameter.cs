namespace Client.Components.Models
{
    /// <summary>
    /// One opening parameter of a page written as OpenPage&lt;T&gt;(new("id", 5)). A target-typed new
    /// cannot build the (string, object)[] of the params overload, so that call comes here.
    /// </summary>
    public readonly struct TabPageParameter
    {
        public TabPageParameter(string key, object value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; }
        public object Value { get; }

        public static implicit operator (string, object)[](TabPageParameter parameter) => new[] { (parameter.Key, parameter.Value) };
    }
}
