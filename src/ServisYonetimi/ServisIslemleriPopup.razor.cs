/*
 * Holds this popup component's references to two message boxes and five grid views, as protected
 * fields shared with the rest of the partial class.
 */
using QUAVINEXLocalizationResource;
using QUAVINEXModels.Servis;
using DevExpress.Data;
using DevExpress.Export;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;

namespace Client.Pages.ServisYonetimi
{
    public partial class ServisIslemleriPopup : ComponentBase
    {
        /// <summary>
        /// The null-forgiving default leaves each field null until it is assigned, so calling a
        /// member on one before then throws a NullReferenceException.
        /// </summary>
        protected Components.General.MessageBox MessageBox = default!;
        protected Components.General.MessageBox MessageBoxs = default!;
        protected Components.General.GridView HareketGrid = default!;
        protected Components.General.GridView ServiseGirisGrid = default!;
        protected Components.General.GridView PersonelİslemGrid = default!;
        protected Components.General.GridView YapilanIslemlerArizalarGrid = default!;
        protected Components.General.GridView KullanilanMalzemelerIscilikGrid = default!;
    }
}
