/*
 * Keeps the list of toasts on screen. Each Show method adds one through InvokeAsync and starts a
 * detached timer that removes that same toast after Duration milliseconds. Dispose only sets a
 * flag that stops pending timers from touching the component, and the timers themselves run until
 * their delay ends.
 */
using Microsoft.AspNetCore.Components;

namespace Client.Components.General
{
    /// <summary>
    /// Short notices in the corner of the page; each one goes away by itself after a few seconds.
    /// </summary>
    public partial class ToastProvider : ComponentBase, IDisposable
    {
        /// <summary>
        /// Read when each timer starts, so a change affects only later toasts.
        /// </summary>
        [Parameter] public int Duration { get; set; } = 4000;

        private class Toast
        {
            public string Text { get; init; }
            public string Icon { get; init; }
            public string CssClass { get; init; }
        }

        private readonly List<Toast> toasts = new();
        private bool disposed;

        public Task ShowError(string text) => Add(text, "fas fa-circle-xmark text-white", "text-bg-danger");

        public Task ShowSuccess(string text) => Add(text, "fas fa-circle-check text-white", "text-bg-success");

        public Task ShowInfo(string text) => Add(text, "fas fa-circle-info text-white", "text-bg-info");

        public Task ShowWarning(string text) => Add(text, "fas fa-triangle-exclamation text-dark", "text-bg-warning");

        public Task ShowToast(string text, string icon = null) => Add(text, icon ?? "fas fa-circle-info", "text-bg-light");

        private async Task Add(string text, string icon, string cssClass)
        {
            var toast = new Toast { Text = text ?? "", Icon = icon, CssClass = cssClass };
            await InvokeAsync(() =>
            {
                toasts.Add(toast);
                StateHasChanged();
            });
            // Not awaited, so Show returns once the toast is displayed, not when it disappears.
            _ = RemoveLater(toast);
        }

        private async Task RemoveLater(Toast toast)
        {
            await Task.Delay(Duration);
            // A timer that ends after disposal skips the removal and the render.
            if (!disposed)
                await InvokeAsync(() => Remove(toast));
        }

        private void Remove(Toast toast)
        {
            // Renders only if the toast was still in the list.
            if (toasts.Remove(toast))
                StateHasChanged();
        }

        public void Dispose()
        {
            disposed = true;
        }
    }
}
