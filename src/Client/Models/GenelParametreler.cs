namespace Client.Models
{
    /// <summary>
    /// Shared parameters of the costing pages (imported with using static; they read none yet).
    /// </summary>
    public static class GenelParametreler
    {
    }
}
