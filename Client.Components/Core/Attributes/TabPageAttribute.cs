namespace Client.Components.Attributes
{
    /// <summary>
    /// Marks a screen that can also be reached by address: its tab title and route.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class TabPageAttribute : Attribute
    {
        public TabPageAttribute(string title, string route)
        {
            Title = title;
            Route = route;
        }

        public string Title { get; }
        public string Route { get; }
    }
}
