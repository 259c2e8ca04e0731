/*
 * Queues dialog requests and completes each one with the button the user picks. Every public Show
 * variant builds a Request and passes it to Enqueue, which runs on the component's dispatcher.
 * There the request becomes current if no dialog is open, or joins the waiting queue, and the
 * caller then awaits the request's completion source. Answer promotes the next waiting request
 * before it completes the answered one, so only one dialog shows at a time and requests are
 * answered in arrival order. ShowPrompt, ShowMessageAsync and ShowYesNoDialog turn the raw
 * DialogResult into an int or string, a bool callback or a MessageBoxResult.
 */
using System.Globalization;
using Client.Components.Models;
using MessageBoxResult = BYMModels.Enums.MessageBoxResult;
using Client.Components.Resources;
using Client.Components.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using ButtonSet = Client.Components.Utilities.MessageBoxButtons;

namespace Client.Components.General
{
    /// <summary>
    /// A modal message box. Each Show call waits for the user's button; calls made while one is
    /// open wait their turn.
    /// </summary>
    public partial class MessageBox : ComponentBase
    {
        /// <summary>
        /// ShowMessageAsync checks this for null and then shows the message number itself as the
        /// text.
        /// </summary>
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }

        [Parameter] public EventCallback SaveCallBack { get; set; }
        [Parameter] public EventCallback SaveCloseCallBack { get; set; }

        /// <summary>
        /// One pending dialog: its display settings, the text typed into a prompt, and the
        /// completion source its caller awaits.
        /// </summary>
        private class Request
        {
            public string Text { get; init; }
            public string Caption { get; init; }
            public ButtonSet Buttons { get; init; }
            public bool Prompt { get; init; }
            /// <summary>
            /// Settable, unlike the other fields, so the typed text can be stored on the request;
            /// ShowPrompt reads it only after Ok.
            /// </summary>
            public string Input { get; set; } = "";
            public MessageBoxIcon Icon { get; init; }
            /// <summary>
            /// RunContinuationsAsynchronously stops the awaiting caller from resuming inside
            /// Answer, so Answer finishes its state change and render before caller code runs.
            /// </summary>
            public TaskCompletionSource<DialogResult> Result { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);
        }

        /// <summary>
        /// Requests that arrived while a dialog was open, in arrival order; Enqueue changes it only
        /// inside InvokeAsync.
        /// </summary>
        private readonly Queue<Request> waiting = new();
        /// <summary>
        /// The dialog on screen, or null when none is open.
        /// </summary>
        private Request current;

        /// <summary>
        /// Button choices for ShowYesNoDialog, kept separate from the ButtonSet alias and mapped
        /// onto it there.
        /// </summary>
        public enum MessageBoxButtons
        {
            Yes_No,
            Yes_No_Cancel,
            Ok
        }

        /// <summary>
        /// A null text or caption becomes an empty string, so no Request built here or in
        /// ShowPrompt holds null in either field.
        /// </summary>
        public Task<DialogResult> Show(string text, string caption, ButtonSet buttons, MessageBoxIcon icon)
            => Enqueue(new Request { Text = text ?? "", Caption = caption ?? "", Buttons = buttons, Icon = icon });

        private async Task<DialogResult> Enqueue(Request request)
        {
            // Runs on the component's dispatcher, so current and the queue change on the render
            // context even when Show is called from elsewhere. StateHasChanged then draws the
            // request if it became current.
            await InvokeAsync(() =>
            {
                if (current == null)
                    current = request;
                else
                    waiting.Enqueue(request);
                StateHasChanged();
            });
            // Completes only when Answer settles this request, so a queued request waits until
            // every dialog ahead of it has been answered.
            return await request.Result.Task;
        }

        /// <summary>
        /// The default captions are fixed Turkish texts and are not passed through Localizer.
        /// </summary>
        public Task<DialogResult> ShowQuestion(string text, string caption = "Soru") => Show(text, caption, ButtonSet.YesNo, MessageBoxIcon.Question);

        public Task<DialogResult> ShowError(string text, string caption = "Hata") => Show(text, caption, ButtonSet.Ok, MessageBoxIcon.Error);

        public Task<DialogResult> ShowSuccess(string text, string caption = "Başarılı") => Show(text, caption, ButtonSet.Ok, MessageBoxIcon.Success);

        public Task<DialogResult> ShowInfo(string text, string caption = "Bilgi") => Show(text, caption, ButtonSet.Ok, MessageBoxIcon.Info);

        public Task<DialogResult> ShowWarning(string text, string caption = "Uyarı") => Show(text, caption, ButtonSet.Ok, MessageBoxIcon.Warning);

        /// <summary>
        /// Shows a tracking link with copy, mail and WhatsApp choices.
        /// </summary>
        public Task<DialogResult> ShowCariLink(string link, string caption) => Show(link, caption, ButtonSet.Ok, MessageBoxIcon.Link);

        /// <summary>
        /// Asks for a value. Answers the typed number as int (other text as string), or null when
        /// cancelled.
        /// </summary>
        public async Task<object> ShowPrompt(string text, string caption = "")
        {
            // Goes straight to Enqueue because Show has no way to set Prompt, which marks the
            // request as needing a text box.
            var request = new Request { Text = text ?? "", Caption = caption ?? "", Buttons = ButtonSet.Ok, Icon = MessageBoxIcon.Question, Prompt = true };
            var result = await Enqueue(request);
            // Any answer other than Ok yields null.
            if (result != DialogResult.Ok)
                return null;
            var value = request.Input?.Trim() ?? "";
            // Trimmed text that parses as an integer in the current culture comes back boxed as an
            // int, e.g. " 42 " gives 42. Text such as "4.2" or "" stays a string, because
            // NumberStyles.Integer allows no decimal point, so callers must test the returned
            // type.
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.CurrentCulture, out var number) ? number : value;
        }

        /// <summary>
        /// Asks the question whose text is the translation of the message number (formatted with
        /// the parameters) and hands the answer, Yes or not, to onConfirmed.
        /// </summary>
        public async Task ShowMessageAsync(decimal messageId, Func<bool, Task> onConfirmed, params object[] messageParams)
        {
            // Invariant formatting keeps the resource key the same in every culture, e.g. 1012.5m
            // gives "1012.5". A decimal keeps its scale, so 12m and 12.0m look up different keys,
            // "12" and "12.0".
            var key = messageId.ToString(CultureInfo.InvariantCulture);
            // The indexer formats the localized text with the parameters, and a null params array
            // is replaced by an empty one. A key with no resource yields the key itself as the
            // text.
            var text = Localizer != null ? (string)Localizer[key, messageParams ?? Array.Empty<object>()] : key;
            var result = await ShowQuestion(text);
            // onConfirmed runs for every answer, with true only for Yes; a null callback is
            // skipped.
            if (onConfirmed != null)
                await onConfirmed(result == DialogResult.Yes);
        }

        public async Task<MessageBoxResult> ShowYesNoDialog(string title, string message, MessageBoxButtons buttons)
        {
            // Yes_No_Cancel maps to YesNoCancel and Ok to Ok; any other value falls back to YesNo.
            var result = await Show(message, title, buttons == MessageBoxButtons.Ok ? ButtonSet.Ok : buttons == MessageBoxButtons.Yes_No_Cancel ? ButtonSet.YesNoCancel : ButtonSet.YesNo, MessageBoxIcon.Question);
            // Cancel, Ok and every other result become None.
            return result switch
            {
                DialogResult.Yes => MessageBoxResult.Yes,
                DialogResult.No => MessageBoxResult.No,
                _ => MessageBoxResult.None
            };
        }

        /// <summary>
        /// Settles the dialog on screen with the user's choice.
        /// </summary>
        private void Answer(DialogResult result)
        {
            var answered = current;
            // The next request is promoted before the answered one completes, so a dialog the
            // caller opens right away lines up behind those already waiting.
            current = waiting.Count > 0 ? waiting.Dequeue() : null;
            StateHasChanged();
            // TrySetResult and the null check make a call with no current dialog, or on an already
            // completed request, do nothing.
            answered?.Result.TrySetResult(result);
        }

        /// <summary>
        /// Maps the icon kind to Font Awesome and Bootstrap classes; Info and any unlisted value
        /// get the info icon.
        /// </summary>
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
