namespace Client.Services
{
    /// <summary>
    /// Shows and hides the page-wide loading overlay (LoadingModal) of the user's session. Calls
    /// nest: the overlay stays until every Show has its Hide.
    /// </summary>
    public class LoadingManager
    {
        private int count;

        public bool Visible => count > 0;

        public event Func<Task> Changed;

        public async Task Show()
        {
            Interlocked.Increment(ref count);
            await Raise();
        }

        public async Task Hide()
        {
            if (Interlocked.Decrement(ref count) < 0)
                Interlocked.Exchange(ref count, 0);
            await Raise();
        }

        private async Task Raise()
        {
            var handler = Changed;
            if (handler != null)
                await handler();
        }
    }
}
