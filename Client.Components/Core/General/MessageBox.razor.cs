using Client.Components.Utilities;
using Microsoft.AspNetCore.Components;

namespace Client.Components.General
{
    /// <summary>
    /// A modal message box. Each Show call waits for the user's button; calls made while one is
    /// open wait their turn.
    /// </summary>
    public partial class MessageBox : ComponentBase
    {
        [Parameter] public EventCallback SaveCallBack { get; set; }
        [Parameter] public EventCallback SaveCloseCallBack { get; set; }

        private class Request
        {
            public string Text { get; init; }
            public string Caption { get; init; }
            public MessageBoxButtons Buttons { get; init; }
            public MessageBoxIcon Icon { get; init; }
            public TaskCompletionSource<DialogResult> Result { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);
        }

        private readonly Queue<Request> waiting = new();
        private Request current;

        public async Task<DialogResult> Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            var request = new Request { Text = text ?? "", Caption = caption ?? "", Buttons = buttons, Icon = icon };
            await InvokeAsync(() =>
            {
                if (current == null)
                    current = request;
                else
                    waiting.Enqueue(request);
                StateHasChanged();
            });
            return await request.Result.Task;
        }

        public Task<DialogResult> ShowQuestion(string text, string caption = "Soru") => Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

        public Task<DialogResult> ShowError(string text, string caption = "Hata") => Show(text, caption, MessageBoxButtons.Ok, MessageBoxIcon.Error);

        public Task<DialogResult> ShowSuccess(string text, string caption = "Başarılı") => Show(text, caption, MessageBoxButtons.Ok, MessageBoxIcon.Success);

        public Task<DialogResult> ShowInfo(string text, string caption = "Bilgi") => Show(text, caption, MessageBoxButtons.Ok, MessageBoxIcon.Info);

        public Task<DialogResult> ShowWarning(string text, string caption = "Uyarı") => Show(text, caption, MessageBoxButtons.Ok, MessageBoxIcon.Warning);

        /// <summary>
        /// Shows a tracking link with copy, mail and WhatsApp choices.
        /// </summary>
        public Task<DialogResult> ShowCariLink(string link, string caption) => Show(link, caption, MessageBoxButtons.Ok, MessageBoxIcon.Link);

        private void Answer(DialogResult result)
        {
            var answered = current;
            current = waiting.Count > 0 ? waiting.Dequeue() : null;
            StateHasChanged();
            answered?.Result.TrySetResult(result);
        }

        private static string IconCss(MessageBoxIcon icon) => icon switch
        {
            MessageBoxIcon.Error => "fas fa-circle-xmark text-danger",
            MessageBoxIcon.Warning => "fas fa-triangle-exclamation text-warning",
            MessageBoxIcon.Success => "fas fa-circle-check text-success",
            MessageBoxIcon.Question => "fas fa-circle-question text-primary",
            MessageBoxIcon.Link => "fas fa-link text-primary",
            _ => "fas fa-circle-info text-info"
        };
    }
}
