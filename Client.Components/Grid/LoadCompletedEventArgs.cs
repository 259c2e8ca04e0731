/*
 * Event arguments that carry no data and only mark that a load finished.
 */
namespace Client.Components.General
{
    public class LoadCompletedEventArgs : EventArgs
    {
    }
}
