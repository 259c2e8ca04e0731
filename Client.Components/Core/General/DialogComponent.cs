using Microsoft.AspNetCore.Components;

namespace Client.Components.General
{
    /// <summary>
    /// A dialog whose caller waits for the user: Show-style methods await WaitAsync, and the
    /// dialog's buttons finish the wait with EndWait. A new wait replaces one still pending.
    /// </summary>
    public abstract class DialogComponent<T> : ComponentBase
    {
        private TaskCompletionSource<T> waiter;

        protected Task<T> WaitAsync()
        {
            waiter?.TrySetResult(default);
            waiter = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            return waiter.Task;
        }

        protected void EndWait(T result)
        {
            var current = waiter;
            waiter = null;
            current?.TrySetResult(result);
        }
    }

    /// <summary>
    /// A dialog without a result: the caller waits until EndWait.
    /// </summary>
    public abstract class DialogComponent : ComponentBase
    {
        private TaskCompletionSource waiter;

        protected Task WaitAsync()
        {
            waiter?.TrySetResult();
            waiter = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            return waiter.Task;
        }

        protected void EndWait()
        {
            var current = waiter;
            waiter = null;
            current?.TrySetResult();
        }
    }
}
