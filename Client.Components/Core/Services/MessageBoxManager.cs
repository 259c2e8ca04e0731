using Client.Components.Utilities;

namespace Client.Services
{
    /// <summary>
    /// Session-wide message box: the app's MessageBoxModal draws the request. A question waits for
    /// the button the user chose; a plain message (error, info, ...) returns once it is on the
    /// screen, so callers that block on it do not hold up the page. Without a modal on the page
    /// every call answers None.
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

        public Task<DialogResult> ShowError(string text, string caption = "Hata") => Notify(text, caption, MessageBoxIcon.Error);

        public Task<DialogResult> ShowWarning(string text, string caption = "Uyarı") => Notify(text, caption, MessageBoxIcon.Warning);

        public Task<DialogResult> ShowInfo(string text, string caption = "Bilgi") => Notify(text, caption, MessageBoxIcon.Info);

        public Task<DialogResult> ShowSuccess(string text, string caption = "Başarılı") => Notify(text, caption, MessageBoxIcon.Success);

        private Task<DialogResult> Notify(string text, string caption, MessageBoxIcon icon)
        {
            if (Handler == null)
                return Task.FromResult(DialogResult.None);
            _ = Handler(text, caption, MessageBoxButtons.Ok, icon);
            return Task.FromResult(DialogResult.Ok);
        }
    }
}
