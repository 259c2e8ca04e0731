/*
 * Releases the document lock through BelgeKilidiBirak when disposed.
 */
namespace Client.Pages.SatinAlma.Teklifler
{
    public partial class AlinanTekliflerYeni
    {
        public void Dispose()
        {
            BelgeKilidiBirak();
        }

        partial void BelgeKilidiBirak();
    }
}
