/*
 * Adds protected MessageBox and GridView fields to this partial popup class.
 */
using Client.Components.General;

namespace Client.Pages.ServisYonetimi;

public partial class ServisIslemleriPopup
{
    protected MessageBox MessageBox;
    protected GridView KullanilanMalzemelerIscilikGrid;
}
