namespace Client.Components.Utilities
{
    /// <summary>
    /// Paths of the running program, set at start.
    /// </summary>
    public static class ProjectPathManager
    {
        public static string WWWROOT_PATH { get; set; }
    }
}
