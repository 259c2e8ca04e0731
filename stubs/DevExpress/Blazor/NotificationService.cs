// Stand-in for DevExpress, written from the callers: a notification service that a screen injects (and calls nothing on).
namespace DevExpress.Blazor
{
    public interface INotificationService
    {
    }

    internal sealed class NotificationService : INotificationService
    {
    }
}
