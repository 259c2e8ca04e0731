using Client.Components.Utilities;

namespace Client.Services
{
    /// <summary>
    /// Session-wide message box: the app's MessageBoxModal draws the request and completes it with
    /// the button the user chose. Without a modal on the page every call answers None.
    /// </summary>
    public class MessageBoxManager
    {
        internal Func<string, string, MessageBoxButtons, MessageBoxIcon, Task<DialogResult>> Handler { get; set; }

        public Task<DialogResult> Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (Handler == null)
                return Task.FromResult(DialogResult.None);
            return Handler(text, caption, buttons, icon);
        }

        public Task<DialogResult> ShowQuestion(string text, string caption = "Soru") => Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

        public Task<DialogResult> ShowError(string text, string caption = "Hata") => Show(text, caption, MessageBoxButtons.Ok, MessageBoxIcon.Error);

        public Task<DialogResult> ShowWarning(string text, string caption = "Uyarı") => Show(text, caption, MessageBoxButtons.Ok, MessageBoxIcon.Warning);

        public Task<DialogResult> ShowInfo(string text, string caption = "Bilgi") => Show(text, caption, MessageBoxButtons.Ok, MessageBoxIcon.Info);

        public Task<DialogResult> ShowSuccess(string text, string caption = "Başarılı") => Show(text, caption, MessageBoxButtons.Ok, MessageBoxIcon.Success);
    }
}
