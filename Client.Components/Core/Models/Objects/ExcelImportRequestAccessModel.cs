using Client.Components.Utilities;

namespace Client.Components.Models.Objects
{
    /// <summary>
    /// Leave for one Excel upload of a user: the program's import endpoint accepts a file only for a
    /// registered request and keeps it in the user's import folder (one file at a time).
    /// </summary>
    public class ExcelImportRequestAccessModel
    {
        public int UserID { get; set; }

        public string GetExcelFolderPath() => GetExcelFolderPath(UserID);

        public static string GetExcelFolderPath(int userId)
        {
            var root = string.IsNullOrEmpty(ProjectPathManager.WWWROOT_PATH) ? Path.GetTempPath() : Path.GetDirectoryName(ProjectPathManager.WWWROOT_PATH.TrimEnd(Path.DirectorySeparatorChar));
            return Path.Combine(root ?? Path.GetTempPath(), "ExcelImport", userId.ToString());
        }
    }
}
