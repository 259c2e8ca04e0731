/*
 * Handles callbacks that JavaScript invokes on the opportunity pool page and applies them to the
 * component's in-memory state. A calendar drop changes an opportunity's expected closing date. A
 * theme change sets dark mode, and Escape closes an open drawer. A card move updates the stage and
 * order in Firsatlar, renumbers the affected columns, and then either opens the reason dialog for
 * won or lost stages or shows a toast. Only OnCardMovedBackend saves the column order.
 */
using System.Net.Http.Headers;
using Client.Components.General;
using Client.Components.Interface;
using Client.Pages.CRM.Firsat;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Collections.Concurrent;
using System.Net.Http.Json;

namespace Client.Pages.CRM.Firsat
{
    public partial class FirsatHavuzu : ComponentBase, IAsyncDisposable, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// An unknown id or a string that DateTime.TryParse rejects under the current culture ends
        /// the call with no change and no toast.
        /// </summary>
        [JSInvokable]
        public async Task OnTakvimEventDrop(int firsatId, string newDateIso)
        {
            FirsatVm firsat = Firsatlar.FirstOrDefault(x => x.Id == firsatId);
            if (firsat == null)
                return;
            if (!DateTime.TryParse(newDateIso, out DateTime yeniTarih))
                return;

            firsat.BeklenenKapanis = yeniTarih;
            ShowToast($"Kapanış tarihi: {yeniTarih:dd MMM}", "success");
            await InvokeAsync(StateHasChanged);
        }

        [JSInvokable]
        public void OnThemeChanged(string theme)
        {
            // Comparison ignores case, and any other value, null included, means light; the early
            // return avoids a re-render when the mode is unchanged.
            bool dark = string.Equals(theme, "dark", StringComparison.OrdinalIgnoreCase);
            if (IsDarkMode == dark)
                return;
            IsDarkMode = dark;
            InvokeAsync(StateHasChanged);
        }




        [JSInvokable]
        public Task OnEscapePressed()
        {
            // Escape does something only while the drawer is open; otherwise it returns a
            // completed task without re-rendering.
            if (DrawerVisible)
            {
                CloseDrawer();
                return InvokeAsync(StateHasChanged);
            }
            return Task.CompletedTask;
        }
       
        [JSInvokable]
        public async Task OnCardMovedBackend(int firsatId, int yeniAsamaId, int yeniSira)
        {
            FirsatVm firsat = Firsatlar.FirstOrDefault(x => x.Id == firsatId);
            if (firsat == null) return;

            FirsatAsamaMetadata meta = GetMeta(yeniAsamaId);
            if (meta == null) return;

            // The old stage is read before being overwritten because it picks the source column to
            // renumber and is kept in _nedenDialogPrevAsama.
            int eskiAsama = firsat.AsamaId;
            firsat.AsamaId = yeniAsamaId;
            firsat.Sira = yeniSira;

            // A reorder within one column needs only the single renumbering below.
            if (eskiAsama != yeniAsamaId)
                ResequenceColumn(eskiAsama);

            ResequenceColumn(yeniAsamaId);

            // A move into a won or lost stage opens the reason dialog and returns before
            // KaydetKolonSirasiAsync, so nothing is saved at this point; reordering inside such a
            // column does not open it.
            if (eskiAsama != yeniAsamaId && (meta.Tip == FirsatAsamaTipi.Kazanilmis || meta.Tip == FirsatAsamaTipi.Kaybedilmis))
            {
                NedenDialogTip = meta.Tip;
                NedenDialogFirsat = firsat;
                NedenDialogText = "";
                _nedenDialogPrevAsama = eskiAsama;
                NedenDialogVisible = true;
                await InvokeAsync(StateHasChanged);
                return;
            }

            bool ok = await KaydetKolonSirasiAsync(eskiAsama, yeniAsamaId);
            // If saving reports failure, the method returns with no toast and no re-render.
            if (!ok) return;

            if (eskiAsama != yeniAsamaId)
                ShowToast("Aşama: " + meta.Ad, "success");
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Runs the same local steps as OnCardMovedBackend but never calls KaydetKolonSirasiAsync
        /// and does not await the re-render.
        /// </summary>
        [JSInvokable]
        public void OnCardMoved(int firsatId, int yeniAsamaId, int yeniSira)
        {
            FirsatVm firsat = Firsatlar.FirstOrDefault(x => x.Id == firsatId);
            if (firsat == null) return;

            FirsatAsamaMetadata meta = GetMeta(yeniAsamaId);
            if (meta == null) return;

            int eskiAsama = firsat.AsamaId;
            firsat.AsamaId = yeniAsamaId;
            firsat.Sira = yeniSira;

            if (eskiAsama != yeniAsamaId)
                ResequenceColumn(eskiAsama);

            ResequenceColumn(yeniAsamaId);

            if (eskiAsama != yeniAsamaId && (meta.Tip == FirsatAsamaTipi.Kazanilmis || meta.Tip == FirsatAsamaTipi.Kaybedilmis))
            {
                NedenDialogTip = meta.Tip;
                NedenDialogFirsat = firsat;
                NedenDialogText = "";
                _nedenDialogPrevAsama = eskiAsama;
                NedenDialogVisible = true;
                InvokeAsync(StateHasChanged);
                return;
            }

            if (eskiAsama != yeniAsamaId)
                ShowToast("Aşama: " + meta.Ad, "success");
            InvokeAsync(StateHasChanged);
        }
        protected void ShowToast(string msg, string tip = "success")
        {
            // "warn" shows an error toast, and any unrecognised kind falls back to success; with
            // no Toast component set, nothing is shown.
            switch (tip)
            {
                case "warn": Toast?.ShowError(msg); break;
                case "info": Toast?.ShowInfo(msg); break;
                default: Toast?.ShowSuccess(msg); break;
            }
        }


    }
}
