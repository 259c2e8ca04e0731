/*
 * Carries a page's Skip and Take along with a TotalCount.
 */
namespace Client.Components.General.Y_Grid
{
    public class PagingInfo
    {
        public int Skip { get; set; }
        public int Take { get; set; }
        public int TotalCount { get; set; }
    }
}
