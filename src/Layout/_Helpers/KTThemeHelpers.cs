using Microsoft.JSInterop;

namespace Layout._Helpers
{
    /// <summary>
    /// Edits the page body through the browser. The calls are not awaited; a failed call (for
    /// example after the circuit is gone) is dropped.
    /// </summary>
    public class KTThemeHelpers : IKTThemeHelpers
    {
        private readonly IJSRuntime js;

        public KTThemeHelpers(IJSRuntime js)
        {
            this.js = js;
        }

        public void addBodyAttribute(string attribute, string value) => Call("document.body.setAttribute", attribute, value);

        public void removeBodyAttribute(string attribute) => Call("document.body.removeAttribute", attribute);

        public void addBodyClass(string className) => Call("document.body.classList.add", className);

        public void removeBodyClass(string className) => Call("document.body.classList.remove", className);

        private async void Call(string identifier, params object[] args)
        {
            try
            {
                await js.InvokeVoidAsync(identifier, args);
            }
            catch (JSException)
            {
            }
            catch (JSDisconnectedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
