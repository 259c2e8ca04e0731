/*
 * Backs the opportunity-pool page's kanban and list views and its side drawer. Stage helpers look
 * up each stage's metadata and turn it into column progress, CSS classes and won/lost labels. The
 * drawer, the activity planner and the activity popover are opened and closed by resetting shared
 * page fields such as DrawerFirsat, SelectedFirsatId and the ActivityPlanner values. Cari and
 * Personel select boxes get grid data sources built on first use. Card edits are saved by sending
 * the card through sendModel under "FirsatUpdate", and deletes go under "FirsatSil".
 */
using QUAVINEXModels.Models.Api;
using Client.Components;
using Client.Components.Interface;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Pages.FinansYonetimi.Personel;
using DevExpress.Blazor;
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Collections.Generic;
using System.Linq;

namespace Client.Pages.CRM.Firsat
{
    public partial class FirsatHavuzu : ITabLayoutPage, IAsyncDisposable, IDisposable
    {

        [Inject] NavigationManager Nav { get; set; }

        #region Aşama Metadata Helper'ları (Kanban + Liste)
        /// <summary>
        /// Falls back to the first stage when the id is null or matches no stage, so Asamalar must
        /// hold at least one entry or the indexer throws.
        /// </summary>
        private FirsatAsamaMetadata GetMetaOrDefault(int? asamaId) =>
            Asamalar.FirstOrDefault(a => a.Id == asamaId) ?? Asamalar[0];

        /// <summary>
        /// Builds a new list on each call, with the stage's cards ordered by Sira.
        /// </summary>
        private List<FirsatVm> GetFirsatlarFor(int asamaId) =>
            Firsatlar.Where(f => f.AsamaId == asamaId).OrderBy(f => f.Sira).ToList();

        /// <summary>
        /// Won and lost columns always report 100 and an empty column reports 0. Otherwise the
        /// result is the average of each card's own stage Yukseklik, truncated to int. With a list
        /// from GetFirsatlarFor every card shares one stage, so a stage with Yukseklik 40 gives 40.
        /// </summary>
        private int ProgressFor(List<FirsatVm> fList, FirsatAsamaMetadata meta)
        {
            if (meta.Tip == FirsatAsamaTipi.Kazanilmis)
                return 100;
            if (meta.Tip == FirsatAsamaTipi.Kaybedilmis)
                return 100;
            return fList.Count == 0
                ? 0
                : (int)fList.Average(f => GetMetaOrDefault(f.AsamaId).Yukseklik);
        }

        private string ColumnTipClass(FirsatAsamaMetadata meta) => meta.Tip switch
        {
            FirsatAsamaTipi.Kazanilmis => "fh-column--won",
            FirsatAsamaTipi.Kaybedilmis => "fh-column--lost",
            _ => "fh-column--active"
        };

        /// <summary>
        /// Default stages are never deletable, and any other stage is deletable only while no card
        /// in Firsatlar points at it.
        /// </summary>
        private bool CanDeleteStage(FirsatAsamaMetadata meta)
        {
            if (meta.Default)
                return false;
            return !Firsatlar.Any(f => f.AsamaId == meta.Id);
        }

        /// <summary>
        /// An unknown id resolves to the first stage, so it counts as terminal only when that stage
        /// is won or lost.
        /// </summary>
        private bool IsTerminal(int? asamaId)
        {
            var meta = GetMetaOrDefault(asamaId);
            return meta.Tip == FirsatAsamaTipi.Kazanilmis || meta.Tip == FirsatAsamaTipi.Kaybedilmis;
        }

        /// <summary>
        /// Any type other than Kazanilmis yields the lost label, so this and TerminalClass are only
        /// meaningful for ids that pass IsTerminal.
        /// </summary>
        private string TerminalLabel(int? asamaId)
        {
            var meta = GetMetaOrDefault(asamaId);
            return meta.Tip == FirsatAsamaTipi.Kazanilmis ? "Kazanıldı" : "Kaybedildi";
        }

        private string TerminalClass(int? asamaId)
        {
            var meta = GetMetaOrDefault(asamaId);
            return meta.Tip == FirsatAsamaTipi.Kazanilmis ? "fh-positive" : "fh-negative";
        }
        #endregion

        #region Durum Yardımcıları (Quick Add / Drawer Form)
        private void SelectCard(FirsatVm firsat)
        {
            SelectedFirsatId = firsat.Id;
        }

        /// <summary>
        /// DrawerFirsat is set before the three loads start because they read it. The loads are
        /// started without awaiting, so the drawer opens at once and they fill in cari, personel
        /// and stage data later.
        /// </summary>
        private void OpenDrawer(FirsatVm firsat)
        {
            DrawerFirsat = firsat;
            DrawerActiveTab = "Genel";
            DrawerVisible = true;
            ActivityPlannerOpen = false;
            ActivityPlannerTitle = null;
            ActivityPlannerNote = null;
            ActivityPlannerType = FirsatAktiviteTipi.Gorev;
            ActivityPlannerDate = DateTime.Today.AddHours(10);
            SelectedFirsatId = firsat.Id;
            _ = LoadDrawerCariFromSelectedAsync();
            _ = LoadDrawerPersonelFromSelectedAsync();
            _ = LoadStageNamesAsync(firsat);
        }
        private void CloseDrawer()
        {
            DrawerVisible = false;
            DrawerFirsat = null;
        }

        private void CancelQuickAdd()
        {
            QuickAddVisible = false;
        }

        /// <summary>
        /// Asks for confirmation first. The card is removed locally by id only after the delete
        /// request has been awaited, and then the drawer closes.
        /// </summary>
        private async Task DeleteCardFromDrawerAsync()
        {
            if (DrawerFirsat == null) return;
            if (!await MessageService.ShowConfirmationAsync("Kartı Sil", $"'{DrawerFirsat.Baslik}' kartını silmek istiyor musunuz?"))
                return;

            await sendModel(new SendModel("FirsatSil", DrawerFirsat, 0));

            Firsatlar.RemoveAll(f => f.Id == DrawerFirsat.Id);
            CloseDrawer();
        }
        #endregion

        #region Durum Yardımcıları (Liste Görünümü)
        private async Task LoadStageNamesAsync(FirsatVm firsat) { }
        #endregion





        // ── Modern SelectBox grid data sources (Datagrid API) ────────
        private QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Cari> _cariDataSource = null!;
        private QuavinexSelectBoxGridDataSource<PersonelModel, PersonelAra> _personelDataSource = null!;

        /// <summary>
        /// Saves only when the chosen record has an Id. Clearing the selection nulls the card's
        /// cari fields locally without sending an update.
        /// </summary>
        private async void OnDrawerCariChanged(CariModel model)
        {
            DrawerFirsat!.CariId = model?.Id;
            DrawerFirsat.CariUnvani = model?.Unvani;
            if (model?.Id != null)
                await sendModel(new SendModel("FirsatUpdate", DrawerFirsat, 0));
            StateHasChanged();
        }

        private async void OnDrawerPersonelChanged(PersonelModel model)
        {
            DrawerFirsat!.SorumluPersonelId = model?.Id;
            DrawerFirsat.SorumluPersonel = model?.AdSoyad ?? "";
            // Takes the uppercased first letter of at most two words of Adi, so "ali veli can"
            // gives "AV". A null model or name gives an empty string.
            DrawerFirsat.SorumluKisaltma = model?.Adi?.Trim().Split(' ')
                .Where(s => s.Length > 0).Select(s => char.ToUpper(s[0])).Take(2).Aggregate("", (a, b) => a + b) ?? "";
            if (model?.Id != null)
                await sendModel(new SendModel("FirsatUpdate", DrawerFirsat, 0));
            StateHasChanged();
        }

        /// <summary>
        /// With a CariId, both the detail and list records are fetched by id. Without one,
        /// CariUnvani is looked up as a TcNo, and on a hit the list record is fetched by the found
        /// id.
        /// </summary>
        private async Task LoadDrawerCariFromSelectedAsync()
        {
            if (DrawerFirsat is null)
                return;

            await EnsureCariDataSourceAsync();
            _cariDataSource?.Reload();

            CariModel? cari = null;
            CariListModel? cariList = null;

            if (DrawerFirsat.CariId is int cariId)
            {
                cari = await APIWorker<CariModel>.Instance().Get(
                    APIWorker<CariModel>.CreateApi("api/Cari/GetById"),
                    "Id", cariId);

                cariList = await APIWorker<CariListModel>.Instance().Get(
                    APIWorker<CariListModel>.CreateApi("api/Cari/CariGetir"),
                    "Id", cariId);
            }
            else if (!string.IsNullOrWhiteSpace(DrawerFirsat.CariUnvani))
            {
                cari = await APIWorker<CariModel>.Instance().Get(
                    APIWorker<CariModel>.CreateApi("api/Cari/GetCariByTcNo"),
                    "TcNo", DrawerFirsat.CariUnvani);

                if (cari?.Id is int foundCariId)
                {
                    cariList = await APIWorker<CariListModel>.Instance().Get(
                        APIWorker<CariListModel>.CreateApi("api/Cari/CariGetir"),
                        "Id", foundCariId);
                }
            }

            // CariId becomes null whenever no record is found, while the previous title is kept in
            // that case.
            DrawerFirsat.CariId = cari?.Id;
            DrawerFirsat.CariUnvani = cari?.Unvani ?? DrawerFirsat.CariUnvani;

            // The ??= operator fills contact fields only when they are empty, preferring
            // list-record values over detail-record ones, and never overwrites user-entered data.
            DrawerFirsat.IletisimEmail ??= cariList?.Email ?? cari?.Email ?? cari?.EvEmail;
            DrawerFirsat.IletisimTelefon ??= cariList?.CepTel ?? cariList?.Tel1 ?? cari?.CepTel ?? cari?.Tel1;

            // Syncs the select box's displayed text with the resolved CariId.
            await _cariDataSource.UpdateValueTextAsync(DrawerFirsat.CariId);
        }

        /// <summary>
        /// Stops without changes when the card has no responsible person or the lookup returns
        /// nothing. The avatar colour is generated only when the card has none yet.
        /// </summary>
        private async Task LoadDrawerPersonelFromSelectedAsync()
        {
            if (DrawerFirsat is null)
                return;

            await EnsurePersonelDataSourceAsync();
            _personelDataSource?.Reload();

            if (DrawerFirsat.SorumluPersonelId is null)
                return;

            var personel = await APIWorker<PersonelModel>.Instance().Get(
                APIWorker<PersonelModel>.CreateApi("api/Personel/GetById"),
                "Id", DrawerFirsat.SorumluPersonelId.Value);

            if (personel is null)
                return;

            DrawerFirsat.SorumluPersonel = personel.AdSoyad;
            DrawerFirsat.SorumluKisaltma = MakeInitials(personel.Adi);

            if (string.IsNullOrWhiteSpace(DrawerFirsat.AvatarRenk))
                DrawerFirsat.AvatarRenk = MakeAvatarColor(DrawerFirsat.SorumluPersonel);

            await _personelDataSource.UpdateValueTextAsync(DrawerFirsat.SorumluPersonelId);
        }

        /// <summary>
        /// Creates the data source once and preloads its first item. Later calls return
        /// immediately, and the caller reloads it.
        /// </summary>
        private async Task EnsureCariDataSourceAsync()
        {
            if (_cariDataSource is not null)
                return;

            _cariDataSource = new QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Cari>(
                apiSubPath: "api/Cari/GetCariForDatagrid");

            await _cariDataSource.LoadFirstItemAsync(new CariModel());
        }

        private async Task EnsurePersonelDataSourceAsync()
        {
            if (_personelDataSource is not null)
                return;

            _personelDataSource = new QuavinexSelectBoxGridDataSource<PersonelModel, PersonelAra>(
                apiSubPath: "api/Personel/GetPersonelForDatagrid");

            await _personelDataSource.LoadFirstItemAsync(new PersonelModel());
        }

        /// <summary>
        /// Works like OpenDrawer but opens on the activities tab with the planner shown, and it
        /// starts no cari or personel loads. It renders first and waits 40 ms so the form exists in
        /// the DOM before it is scrolled into view.
        /// </summary>
        private async void OpenActivityPlannerAsync(FirsatVm? firsat)
        {
            if (firsat == null) return;
            DrawerFirsat = firsat;
            DrawerActiveTab = "Aktiviteler";
            DrawerVisible = true;
            ActivityPlannerOpen = true;
            ActivityPlannerTitle = null;
            ActivityPlannerNote = null;
            ActivityPlannerType = FirsatAktiviteTipi.Gorev;
            ActivityPlannerDate = DateTime.Today.AddHours(10);
            SelectedFirsatId = firsat.Id;
            StateHasChanged();
            await Task.Delay(40);
            await ScrollActivityFormIntoViewAsync();
        }

        private void CancelActivityPlanner() => ActivityPlannerOpen = false;

        /// <summary>
        /// Anchors the popover at the click's viewport coordinates and always opens it with its
        /// planner collapsed.
        /// </summary>
        private void OpenActivityPopover(FirsatVm firsat, Microsoft.AspNetCore.Components.Web.MouseEventArgs e)
        {
            ActivityPopoverFirsat = firsat;
            ActivityPopoverVisible = true;
            ActivityPopoverPlannerOpen = false;
            ActivityPopoverX = e.ClientX;
            ActivityPopoverY = e.ClientY;
            SelectedFirsatId = firsat.Id;
        }

        /// <summary>
        /// Clicking the same card while its popover is shown closes it. Clicking another card
        /// reopens the popover for that card at the new position.
        /// </summary>
        private void ToggleActivityPopover(FirsatVm firsat, Microsoft.AspNetCore.Components.Web.MouseEventArgs e)
        {
            if (ActivityPopoverVisible && ActivityPopoverFirsat?.Id == firsat.Id)
                ActivityPopoverVisible = false;
            else
                OpenActivityPopover(firsat, e);
        }

        /// <summary>
        /// Also clears the popover card so a later toggle cannot match a stale id.
        /// </summary>
        private void CloseActivityPopover()
        {
            ActivityPopoverVisible = false;
            ActivityPopoverPlannerOpen = false;
            ActivityPopoverFirsat = null;
        }

        /// <summary>
        /// Needs an open drawer card and a non-blank title. The activity is inserted at index 0 so
        /// the newest shows first, and the planner closes before the save is awaited. Sorumlu falls
        /// back to "Sistem" and KullaniciId falls back to 0 when there is no authenticated user.
        /// </summary>
        private async void SavePlannedActivityAsync()
        {
            if (DrawerFirsat == null) return;
            if (string.IsNullOrWhiteSpace(ActivityPlannerTitle)) return;

            var aktivite = new FirsatAktiviteVm
            {
                FirsatId = DrawerFirsat.Id,
                Baslik = ActivityPlannerTitle.Trim(),
                Aciklama = ActivityPlannerNote?.Trim() ?? "",
                Tip = ActivityPlannerType,
                Tarih = ActivityPlannerDate,
                Sorumlu = DrawerFirsat.SorumluPersonel ?? "Sistem",
                KullaniciId = ClientPageInfo?.GetAuthenticatedUser()?.Id ?? 0,
                Planli = true
            };
            DrawerFirsat.Aktiviteler.Insert(0, aktivite);
            ActivityPlannerOpen = false;
            await sendModel(new SendModel("FirsatUpdate", DrawerFirsat, 0));
        }
    }
}
