namespace Starterkit._keenthemes.libs
{
    /// <summary>
    /// The theme of the pages: where its files are, its colour mode and its text direction.
    /// </summary>
    public interface IKTTheme
    {
        string GetAssetPath(string path);
        string GetModeDefault();
        void SetModeDefault(string mode);
        string GetDirection();
        void SetDirection(string direction);
    }
}
