/*
 * Wraps DxPopup with a visible flag that both code and the parent's Visible parameter can drive.
 * Show sets the flag and reports the change through VisibleChanged. Close asks DxPopup to close,
 * or goes straight to OnVisibleChanged(false) when no popup reference exists. ShowWait stores a
 * completion source that every closing path completes: OnVisibleChanged after a user or code
 * close, and OnParametersSet when the parent switches Visible to false.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;

namespace Client.Components.General
{
    /// <summary>
    /// The screens' modal window: header, body and footer templates, opened with Show and closed
    /// with Close (or by the user, as the settings allow).
    /// </summary>
    public partial class Popup : QuavinexComponentBase
    {
        /// <summary>
        /// Null until assigned, which Close checks before using it.
        /// </summary>
        private DxPopup popup;
        /// <summary>
        /// The state actually shown. It can differ from Visible when Show or Close changed it
        /// without the parent binding the value back.
        /// </summary>
        private bool visible;

        [Parameter] public RenderFragment<IPopupElementInfo> Header { get; set; }
        [Parameter] public RenderFragment<IPopupElementInfo> Body { get; set; }
        [Parameter] public RenderFragment<IPopupElementInfo> FooterTemplate { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string HeaderText { get; set; }
        [Parameter] public string Title { get; set; }
        [Parameter] public string Content { get; set; }
        [Parameter] public bool ShowCloseButton { get; set; } = true;
        [Parameter] public bool CloseOnEscape { get; set; } = true;
        [Parameter] public bool CloseOnOutsideClick { get; set; } = true;
        [Parameter] public bool ShowFooter { get; set; }
        [Parameter] public bool AllowDrag { get; set; }
        [Parameter] public bool AllowResize { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public string Height { get; set; }
        [Parameter] public string MinWidth { get; set; }
        [Parameter] public string MaxWidth { get; set; }
        [Parameter] public string MinHeight { get; set; }
        [Parameter] public string MaxHeight { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public HorizontalAlignment? HorizontalAlignment { get; set; }
        [Parameter] public VerticalAlignment? VerticalAlignment { get; set; }
        [Parameter] public bool Visible { get; set; }
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        [Parameter] public EventCallback<PopupShownEventArgs> Shown { get; set; }
        [Parameter] public EventCallback<PopupClosingEventArgs> Closing { get; set; }
        [Parameter] public EventCallback<PopupClosedEventArgs> Closed { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }

        public bool IsVisible => visible;

        /// <summary>
        /// OnParametersSet reacts only when the parent changes Visible, not on re-renders that
        /// repeat the old value. For example, a parent that keeps passing false does not undo a
        /// Show.
        /// </summary>
        private bool lastVisibleParameter;

        protected override void OnParametersSet()
        {
            if (Visible != lastVisibleParameter)
            {
                lastVisibleParameter = Visible;
                // The parent's new value overrides any state that Show or Close set.
                visible = Visible;
                if (!visible)
                {
                    // The waiter is taken and cleared before it completes, so it completes only
                    // once even if another closing path runs later.
                    var waiter = closedWaiter;
                    closedWaiter = null;
                    waiter?.TrySetResult();
                }
            }
        }

        /// <summary>
        /// Body wins when set. Otherwise Content text and ChildContent render together, text first,
        /// and with neither the result is null.
        /// </summary>
        private RenderFragment<IPopupElementInfo> BodyOrContent => Body ?? (ChildContent != null || Content != null
            ? info => builder =>
            {
                builder.AddContent(0, Content);
                builder.AddContent(1, ChildContent);
            }
            : null);

        public async Task Show()
        {
            // Already visible: no render and no VisibleChanged event.
            if (visible)
                return;
            // InvokeAsync lets Show be called from any thread. The flag is set and rendered before
            // VisibleChanged tells the parent.
            await InvokeAsync(async () =>
            {
                visible = true;
                StateHasChanged();
                await VisibleChanged.InvokeAsync(true);
            });
        }

        private TaskCompletionSource closedWaiter;

        /// <summary>
        /// Shows the popup and returns when it has closed.
        /// </summary>
        public async Task ShowWait()
        {
            // RunContinuationsAsynchronously keeps the ShowWait caller from resuming inside the
            // close handler that completes it.
            var waiter = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            // A previous ShowWait that is still waiting is released now, so only the newest call
            // waits for the close.
            closedWaiter?.TrySetResult();
            closedWaiter = waiter;
            await Show();
            // If the popup was already visible, Show returns at once and this waits for the
            // current showing to close.
            await waiter.Task;
        }

        public async Task Close()
        {
            // Nothing happens when the popup is already hidden, so a pending ShowWait is not
            // completed here.
            if (!visible)
                return;
            await InvokeAsync(async () =>
            {
                // With a DxPopup reference, closing goes through CloseAsync; without one, the
                // state is reset directly.
                if (popup != null)
                    await popup.CloseAsync();
                else
                    await OnVisibleChanged(false);
            });
        }

        private async Task OnVisibleChanged(bool value)
        {
            // Repeated notifications are ignored, so VisibleChanged and the waiter fire once per
            // change.
            if (visible == value)
                return;
            visible = value;
            StateHasChanged();
            await VisibleChanged.InvokeAsync(value);
            // Any hide, by the user or by code, releases a ShowWait caller.
            if (!value)
            {
                var waiter = closedWaiter;
                closedWaiter = null;
                waiter?.TrySetResult();
            }
        }
    }
}
