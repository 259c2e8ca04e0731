/*
 * Adds to the TalepKayit component a reference to a page select box that works with StokModel
 * items and StokAra search values.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Interface;
using Client.Pages.SatinAlma.Talep;
using Client.Pages.Stok;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.SatinAlma.Talep
{
    public partial class TalepKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Components

        /// <summary>
        /// The null! only silences the nullable warning, so this field stays null until something
        /// assigns it.
        /// </summary>
        QuavinexPageSelectBox<StokModel, StokAra> stokSecimi = null!;

        #endregion
    }
}
