/*
 * Shows who created and last changed a record, and when, in a popup. Init turns each loosely typed
 * value into display text, re-renders and opens the popup.
 */
using Client.Components.General;
using Microsoft.AspNetCore.Components;

namespace Client.Pages.SatisDagitim.Components
{
    public partial class KayitBilgisi : ComponentBase
    {
        protected Popup? popup { get; set; }

        protected string Ekleyen { get; set; } = "";
        protected string Degistiren { get; set; } = "";
        protected string EklenmeTarihi { get; set; } = "";
        protected string EklenmeSaati { get; set; } = "";
        protected string DegistirilmeTarihi { get; set; } = "";
        protected string DegistirilmeSaati { get; set; } = "";

        // Cards keep the user as an id (int?) and documents as a name; dates and times come as
        // text, some cards hand the current time instead.
        public void Init(object? ekleyen, object? degistiren, object? eklenmeTarihi, object? eklenmeSaati, object? degistirilmeTarihi, object? degistirilmeSaati)
        {
            // User values are passed with no format pattern, so an int id becomes its plain number
            // text and a name string passes through unchanged.
            Ekleyen = Yazi(ekleyen, null);
            Degistiren = Yazi(degistiren, null);
            EklenmeTarihi = Yazi(eklenmeTarihi, "dd.MM.yyyy");
            EklenmeSaati = Yazi(eklenmeSaati, "HH:mm:ss");
            DegistirilmeTarihi = Yazi(degistirilmeTarihi, "dd.MM.yyyy");
            DegistirilmeSaati = Yazi(degistirilmeSaati, "HH:mm:ss");
            StateHasChanged();
            popup?.Show();
        }

        /// <summary>
        /// Null gives an empty string. A DateTime with a pattern is formatted with it, as
        /// dd.MM.yyyy or HH:mm:ss. Any other value, including a DateTime without a pattern or text
        /// the card already formatted, falls back to ToString.
        /// </summary>
        private static string Yazi(object? deger, string? bicim) => deger switch
        {
            null => "",
            DateTime tarih when bicim != null => tarih.ToString(bicim),
            _ => deger.ToString() ?? ""
        };
    }
}
