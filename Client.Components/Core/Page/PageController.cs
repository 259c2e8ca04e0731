using Microsoft.AspNetCore.Components;

namespace Client.Components.Page
{
    /// <summary>
    /// A screen with a loading panel that its parts can close when they have drawn.
    /// </summary>
    public abstract class PageController : ComponentBase
    {
        protected bool LoaderVisible { get; set; } = true;

        public void CloseLoader()
        {
            if (!LoaderVisible)
                return;
            LoaderVisible = false;
            InvokeAsync(StateHasChanged);
        }
    }
}
