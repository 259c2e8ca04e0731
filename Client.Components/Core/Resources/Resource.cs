namespace Client.Components.Resources
{
    /// <summary>
    /// Marker type of the screens' localizer (IStringLocalizer&lt;Resource&gt;); the texts come from the
    /// server's translations through the program's localizer factory. The static members are text
    /// keys the screens name with nameof.
    /// </summary>
    public class Resource
    {
        public static string satirlarinprojebilgisiguncellensinmi => nameof(satirlarinprojebilgisiguncellensinmi);
        public static string belgeolusturuldubelgeyegitmekistermisiniz => nameof(belgeolusturuldubelgeyegitmekistermisiniz);
    }
}
