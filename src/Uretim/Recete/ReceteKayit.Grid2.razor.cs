/*
 * Adds a protected GridView field, grid2, to the partial ReceteKayit page class.
 */
using System;
using QUAVINEXModels;
using Client.Components;
using Client.Components.General;
using Client.Components.Interface;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.Uretim.Recete
{
    public partial class ReceteKayit : IDisposable, ITabLayoutPage
    {
        /// <summary>
        /// Has no initializer, so it holds null until something assigns it.
        /// </summary>
        protected GridView grid2;
    }
}
