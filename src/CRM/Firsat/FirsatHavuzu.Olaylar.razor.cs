/*
 * Event handlers for an opportunity board page: a detail drawer, a quick-add form, a card context
 * menu, an activity popover and planner, a won/lost reason dialog, stage column add/delete, and a
 * calendar view driven through JS interop. Every handler works on the shared in-memory Firsatlar
 * list and keeps each stage column's Sira values contiguous through ResequenceColumn. Many actions
 * exist twice: a version that only changes local state, and an Async version that calls ApiClient
 * first and then persists column order with KaydetKolonSirasiAsync or reloads from the server.
 * Overlays close each other, so at most one of card menu and activity popover is open at a time.
 */
using QUAVINEXModels.Class.Api;
using QUAVINEXModels.Models.Api;
using Client.Components.Models;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Globalization;

namespace Client.Pages.CRM.Firsat
{
    public partial class FirsatHavuzu
    {
        protected void OnDrawerCariChanged(CariModel cari)
        {
            // A customer with no id, or an id of zero or less, is ignored, so the drawer keeps its
            // current customer.
            if (cari?.id > 0)
                ApplyCariToDrawer(cari);
        }

        private void ApplyPersonelToDrawer(PersonelModel personel)
        {
            // A null personel is allowed and resets the owner: the id becomes null, the name
            // becomes "—" and the avatar falls back to the neutral grey.
            if (DrawerFirsat == null) return;
            DrawerFirsat.SorumluPersonelId = personel?.a_id;
            DrawerFirsat.SorumluPersonel = personel?.a_adi?.Trim() ?? "—";
            DrawerFirsat.SorumluKisaltma = FirsatUiHelper.Kisalt(DrawerFirsat.SorumluPersonel);
            // Only a positive id gets a colour generated from the name; an unassigned owner keeps
            // the fixed grey even though a "—" label was set.
            DrawerFirsat.AvatarRenk = personel?.a_id > 0 ? FirsatUiHelper.AvatarRenkUret(DrawerFirsat.SorumluPersonel) : "#94a3b8";
        }

        protected void OnDrawerPersonelSelecting(SelectBoxSelectingEventArgs<PersonelModel> personel)
        {
            // Runs while the selection is still changing, so a cleared selection (null Model)
            // reaches ApplyPersonelToDrawer and resets the owner fields.
            ApplyPersonelToDrawer(personel.Model);
        }

        protected void OnDrawerPersonelChanged(PersonelModel personel)
        {
            // Unlike the selecting handler, this only applies a real person, so a change to an
            // empty value leaves the drawer owner untouched.
            if (personel?.a_id > 0)
                ApplyPersonelToDrawer(personel);
        }

        // ====================================================================
        // QUICK ADD
        // ====================================================================
        protected async Task ConfirmQuickAdd()
        {
            // In edit mode, blank title, contact and amount inputs keep the card's existing
            // values, while email, phone and priority are always overwritten.
            if (!CanSubmitQuickAdd) return;

            if (QuickEditMode && QuickEditId.HasValue)
            {
                var mevcut = Firsatlar.FirstOrDefault(x => x.Id == QuickEditId.Value);
                if (mevcut != null)
                {
                    mevcut.Baslik = string.IsNullOrWhiteSpace(QuickBaslik) ? mevcut.Baslik : QuickBaslik;
                    mevcut.CariId = QuickCariId ?? mevcut.CariId;
                    mevcut.MusteriAdi = string.IsNullOrWhiteSpace(QuickKontakArama) ? mevcut.MusteriAdi : QuickKontakArama.Trim();
                    mevcut.IletisimEmail = QuickEmail;
                    mevcut.IletisimTelefon = QuickTelefon;
                    mevcut.Tutar = QuickTutar ?? mevcut.Tutar;
                    mevcut.Oncelik = QuickOncelik;

                    var editKayit = await KaydetFirsatAsync(mevcut);
                    // On a failed save the method returns early, so the quick-add form stays open
                    // with its input for another attempt.
                    if (!editKayit) return;
                    ShowToast("Fırsat güncellendi.");
                }
            }
            else
            {
                // A new card's owner is the first entry of FirsatFakeData.Personeller, or
                // "Atanmadı" when that list is empty.
                var kolon = FirsatFakeData.Personeller.FirstOrDefault() ?? "Atanmadı";
                var yeniVm = new FirsatVm
                {
                    Baslik = string.IsNullOrWhiteSpace(QuickBaslik) ? (QuickSecilenCari.adi ?? "Yeni Fırsat") : QuickBaslik,
                    MusteriAdi = QuickSecilenCari.adi ?? "—",
                    IletisimEmail = QuickEmail,
                    IletisimTelefon = QuickTelefon,
                    Tutar = QuickTutar ?? 0,
                    Oncelik = QuickOncelik,
                    AsamaId = QuickAddAsamaId,
                    Sira = -1,
                    BeklenenKapanis = QuickAddPresetDate ?? DateTime.Today.AddDays(14),
                    SorumluPersonel = kolon,
                    SorumluKisaltma = FirsatFakeData.Kisalt(kolon),
                    AvatarRenk = FirsatFakeData.AvatarRenkUret(kolon),
                };
                // CariId is only set when a customer was picked, so otherwise the view model keeps
                // its default.
                if (QuickCariId.HasValue) yeniVm.CariId = QuickCariId.Value;
                var yeni = new CrmFirsatModel
                {
                    baslik = string.IsNullOrWhiteSpace(QuickBaslik) ? QuickKontakArama.Trim() : QuickBaslik.Trim(),
                    Baslik = string.IsNullOrWhiteSpace(QuickBaslik) ? (QuickSecilenCari.adi ?? "Yeni Fırsat") : QuickBaslik,
                    cari_id = QuickCariId,
                    MusteriAdi = QuickSecilenCari.adi ?? "—",
                    IletisimEmail = QuickEmail,
                    IletisimTelefon = QuickTelefon,
                    Tutar = QuickTutar ?? 0,
                    Oncelik = QuickOncelik,
                    AsamaId = QuickAddAsamaId,
                    Sira = -1,
                    BeklenenKapanis = QuickAddPresetDate ?? DateTime.Today.AddDays(14),
                    SorumluPersonel = kolon,
                    SorumluKisaltma = FirsatFakeData.Kisalt(kolon),
                    AvatarRenk = FirsatFakeData.AvatarRenkUret(kolon),
                    Kaynak = "Web Sitesi",
                };
                // The new card is only added to the local list here; it carries Sira -1 so the
                // renumbering below puts it at the top of its column.
                Firsatlar.Add(yeniVm);
                // Example: a column with Sira 0, 1, 2 plus the new card at -1 becomes 0 for the
                // new card and 1, 2, 3 for the others.
                ResequenceColumn(QuickAddAsamaId);
                ShowToast("Fırsat eklendi 🎉");
            }

            // This also runs when edit mode found no matching card, so the form closes without any
            // change.
            QuickAddVisible = false;
            ResetQuickAdd();
        }

        protected void OpenDrawerFromQuickAdd()
        {
            // In edit mode nothing is saved here; the existing card is opened in the drawer as it
            // stands.
            if (QuickEditMode && QuickEditId.HasValue)
            {
                var mevcut = Firsatlar.FirstOrDefault(x => x.Id == QuickEditId.Value);
                if (mevcut != null)
                    OpenDrawer(mevcut);
                return;
            }

            if (CanSubmitQuickAdd)
            {
                // ToList takes a separate snapshot, so cards added afterwards can be told apart
                // from the ones that were already there.
                var onceki = Firsatlar.ToList();
                ConfirmQuickAdd();
                // The card not present before the add is taken as the card just added.
                var ilk = Firsatlar.FirstOrDefault(x => !onceki.Contains(x));
                if (ilk != null)
                    OpenDrawer(ilk);
            }
            else if (SelectedFirsatId.HasValue)
            {
                // With nothing valid to submit, the currently selected card, if any, is opened
                // instead.
                var f = Firsatlar.FirstOrDefault(x => x.Id == SelectedFirsatId.Value);
                if (f != null) OpenDrawer(f);
            }
        }

        // ====================================================================
        // QUICK ADD (API)
        // ====================================================================
        protected async Task ConfirmQuickAddAsync()
        {
            // Validation is left to CanSubmitQuickAdd; when it fails, nothing is sent and the form
            // stays as it is.
            if (!CanSubmitQuickAdd)
                return;

            // The title falls back to the trimmed contact search text, and blank email or phone
            // are sent as null rather than empty strings.
            var model = new CrmFirsatModel
            {
                baslik = string.IsNullOrWhiteSpace(QuickBaslik) ? QuickKontakArama.Trim() : QuickBaslik.Trim(),
                cari_id = QuickCariId,
                musteri_adi = string.IsNullOrWhiteSpace(QuickKontakArama) ? "—" : QuickKontakArama.Trim(),
                eposta = string.IsNullOrWhiteSpace(QuickEmail) ? null : QuickEmail.Trim(),
                telefon = string.IsNullOrWhiteSpace(QuickTelefon) ? null : QuickTelefon.Trim(),
                tahmini_deger = QuickTutar ?? 0,
                oncelik = QuickOncelik,
                asama_id = QuickAddAsamaId,
                sira = Firsatlar.Count(x => x.AsamaId == QuickAddAsamaId),
                tahmini_kapanis_tarihi = QuickAddPresetDate ?? DateTime.Today.AddDays(14)
            };

            // On failure the form stays open and the API's error message, or the given fallback
            // text, is shown as a warning.
            var insertResult = ApiClient.Send<int>(EndPoints.CrmFirsatInsert, model);
            if (!ApiBasarili(insertResult))
            {
                ShowToast(ApiHataMesaji(insertResult, "Fırsat eklenemedi."), "warn");
                return;
            }

            QuickAddVisible = false;
            ResetQuickAdd();

            // ICERIK carries the new record's id; a missing response gives 0.
            int yeniId = insertResult.Response?.ICERIK ?? 0;

            // The whole list is reloaded from the server so the new card arrives with its
            // server-side id and fields.
            await YukleFirsatlarAsync(true);

            // Only a positive id changes the selection; otherwise the previous selection is kept.
            SelectedFirsatId = yeniId > 0 ? yeniId : SelectedFirsatId;

            ShowToast("Fırsat eklendi.");
        }

        protected async Task OpenDrawerFromQuickAddAsync()
        {
            // The drawer is opened from SelectedFirsatId, which ConfirmQuickAddAsync sets on
            // success; when the insert fails or returns no id, whatever card was already selected
            // is opened instead.
            await ConfirmQuickAddAsync();

            if (!SelectedFirsatId.HasValue)
                return;

            var yeni = Firsatlar.FirstOrDefault(x => x.Id == SelectedFirsatId.Value);
            if (yeni != null)
                OpenDrawer(yeni);
        }

        private void ResequenceColumn(int asamaId)
        {
            int sira = 0;
            // Cards are numbered 0 to n-1 in their current Sira order, so a card given Sira -1
            // moves to the front and any gaps or duplicates are closed up.
            foreach (var f in Firsatlar.Where(x => x.AsamaId == asamaId).OrderBy(x => x.Sira))
                f.Sira = sira++;
        }

        protected void SelectCard(FirsatVm f)
        {
            // A second click on the card that is already selected opens the drawer; a first click
            // only selects it.
            if (SelectedFirsatId == f.Id) { OpenDrawer(f); return; }
            CloseActivityPopover();
            SelectedFirsatId = f.Id;
        }

        protected void OpenDrawer(FirsatVm f)
        {
            CloseActivityPopover();
            // The owner picker's data source is rebuilt for this card's KayitTarihi each time a
            // drawer opens.
            _personelDataSource = modernSelectBoxGridDataSources.PersonelAktif(f.KayitTarihi);
            // Each opening starts on the "Genel" tab and hides the quick-add form, so the two
            // panels are never visible together.
            DrawerFirsat = f; DrawerActiveTab = "Genel"; DrawerVisible = true; QuickAddVisible = false;
        }
        protected void CloseDrawer()
        {
            DrawerVisible = false;
            DrawerFirsat = null;
            // The activity planner is cleared with the drawer so a draft never carries over to
            // another card.
            ResetActivityPlanner();
        }

        protected void OnDrawerKapanisChanged(ChangeEventArgs e)
        {
            if (DrawerFirsat == null) return;
            // Text that does not parse as a date leaves the previous closing date in place;
            // parsing follows the current culture.
            if (DateTime.TryParse(e.Value?.ToString(), out var d)) DrawerFirsat.BeklenenKapanis = d;
        }

        // ✅ Yalnızca demo kaydet: güncelleme işlemi
        protected void SaveDrawer()
        {
            // Burada gerçek bir API çağrısı yapılmıyor (sadece demo)
            CloseDrawer();
            ShowToast("Değişiklikler kaydedildi.");
        }

        // ✅ Yalnızca demo silme
        protected void DeleteCardFromDrawer()
        {
            if (DrawerFirsat == null) return;
            // The stage id is taken before the drawer is closed, because CloseDrawer sets
            // DrawerFirsat to null.
            var colId = DrawerFirsat.AsamaId;
            Firsatlar.Remove(DrawerFirsat);
            ResequenceColumn(colId);
            CloseDrawer();
            ShowToast("Fırsat silindi.", "warn");
        }

        protected void OpenCardMenu(FirsatVm f, Microsoft.AspNetCore.Components.Web.MouseEventArgs e)
        {
            CloseActivityPopover();
            // The menu is positioned at the click's viewport coordinates.
            CardMenuFirsat = f; CardMenuX = e.ClientX; CardMenuY = e.ClientY; CardMenuVisible = true;
        }
        protected void CloseCardMenu() { CardMenuVisible = false; CardMenuFirsat = null; }

        protected void ToggleActivityPopover(FirsatVm f, Microsoft.AspNetCore.Components.Web.MouseEventArgs e)
        {
            // Clicking the same card's activity button while its popover is open closes the
            // popover instead of reopening it.
            if (ActivityPopoverVisible && ActivityPopoverFirsat?.Id == f.Id)
            {
                CloseActivityPopover();
                return;
            }

            CloseCardMenu();
            ActivityPopoverFirsat = f;
            ActivityPopoverX = e.ClientX;
            ActivityPopoverY = e.ClientY;
            ActivityPopoverVisible = true;
        }

        protected void CloseActivityPopover()
        {
            ActivityPopoverVisible = false;
            ActivityPopoverFirsat = null;
            // A planner opened for the card shown in the drawer survives the popover closing; a
            // planner for any other card is discarded.
            if (!ReferenceEquals(ActivityPlannerFirsat, DrawerFirsat))
                ResetActivityPlanner();
        }

        protected void OpenActivityPlanner(FirsatVm f)
        {
            ActivityPlannerFirsat = f;
            ActivityPlannerTitle = "";
            ActivityPlannerNote = "";
            ActivityPlannerType = FirsatAktiviteTipi.Gorev;
            // A new plan defaults to a task at 10:00 tomorrow.
            ActivityPlannerDate = DateTime.Today.AddDays(1).AddHours(10);
        }

        protected void CancelActivityPlanner()
        {
            ResetActivityPlanner();
        }

        protected void SavePlannedActivity()
        {
            // A plan without a title is not saved and the planner stays open.
            if (ActivityPlannerFirsat == null || string.IsNullOrWhiteSpace(ActivityPlannerTitle))
                return;

            var hedef = ActivityPlannerFirsat;

            // The new id is one above the card's highest activity id, or the card id × 10 + 1 when
            // it has none; card 7 with no activities gets 71, and next 72.
            var yeniAktiviteId = (hedef.Aktiviteler.Max(a => (int?)a.Id) ?? hedef.Id * 10) + 1;

            hedef.Aktiviteler.Add(new FirsatAktiviteVm
            {
                Id = yeniAktiviteId,
                Baslik = ActivityPlannerTitle.Trim(),
                Aciklama = string.IsNullOrWhiteSpace(ActivityPlannerNote) ? null : ActivityPlannerNote.Trim(),
                Sorumlu = hedef.SorumluPersonel,
                Tarih = ActivityPlannerDate,
                Planli = true,
                Tip = ActivityPlannerType,
            });

            // The list is replaced with a date-sorted copy so the new activity shows in date
            // order.
            hedef.Aktiviteler = hedef.Aktiviteler.OrderBy(a => a.Tarih).ToList();
            ResetActivityPlanner();
            ShowToast("Aktivite planlandı.");
        }

        /// <summary>
        /// Compared by Id, so a different instance of the same card still counts as open.
        /// </summary>
        protected bool IsActivityPlannerOpen(FirsatVm f) => ActivityPlannerFirsat?.Id == f.Id;

        private void ResetActivityPlanner()
        {
            ActivityPlannerFirsat = null;
            ActivityPlannerTitle = "";
            ActivityPlannerNote = "";
            ActivityPlannerType = FirsatAktiviteTipi.Gorev;
            ActivityPlannerDate = DateTime.Today.AddDays(1).AddHours(10);
        }

        /// <summary>
        /// Returns Font Awesome class names; every type not listed, such as Gorev, uses the check
        /// icon.
        /// </summary>
        protected static string ActivityIcon(FirsatAktiviteTipi tip) => tip switch
        {
            FirsatAktiviteTipi.Arama => "fas fa-phone",
            FirsatAktiviteTipi.Eposta => "fas fa-envelope",
            FirsatAktiviteTipi.Toplanti => "fas fa-users",
            _ => "fas fa-check"
        };

        protected static string ActivityColor(FirsatAktiviteVm aktivite) => aktivite.Tip switch
        {
            FirsatAktiviteTipi.Arama => "#3b82f6",
            FirsatAktiviteTipi.Eposta => "#10b981",
            FirsatAktiviteTipi.Toplanti => "#f59e0b",
            _ => "#8b5cf6"
        };

        protected static string ActivityRelativeText(FirsatAktiviteVm aktivite)
        {
            // Only calendar days count, so the time of day is ignored: tomorrow at 23:00 and at
            // 01:00 both give 1, "Yarın".
            var diff = (aktivite.Tarih.Date - DateTime.Today).Days;
            if (diff == 0) return "Bugün";
            if (diff == 1) return "Yarın";
            if (diff > 1) return $"{diff} gün sonra";
            if (diff == -1) return "Dün";
            // Example: a diff of -3 gives "3 gün önce".
            return $"{Math.Abs(diff)} gün önce";
        }

        protected void EditFromCardMenu(FirsatVm f) { CloseCardMenu(); OpenDrawer(f); }

        // ✅ Yalnızca demo silme (CardMenu içinden)
        protected void DeleteCardFromMenu(FirsatVm f)
        {
            CloseCardMenu();
            var colId = f.AsamaId;
            // This deletion only touches the local list; nothing is sent to the server.
            Firsatlar.Remove(f);
            ResequenceColumn(colId);
            ShowToast("Fırsat silindi.", "warn");
        }

        protected void SetCardColor(FirsatVm f, string renk)
        {
            // Only the hex colour is set here, with no palette index and no save, unlike
            // SetCardColorAsync.
            f.KartRenk = renk;
        }

        protected void MoveCardToStage(FirsatVm f, int yeniAsamaId)
        {
            CloseCardMenu();
            // Moving to the same stage, or to a stage GetMeta does not know, does nothing beyond
            // closing the menu.
            if (f.AsamaId == yeniAsamaId) return;

            var meta = GetMeta(yeniAsamaId);
            if (meta == null) return;

            var prevAsama = f.AsamaId;
            f.AsamaId = yeniAsamaId;
            // Sira -1 puts the card at the top of the target column once it is renumbered.
            f.Sira = -1;
            ResequenceColumn(prevAsama);
            ResequenceColumn(yeniAsamaId);

            // Won and lost stages ask for a reason; the previous stage is kept so a cancel can
            // move the card back.
            if (meta.Tip == FirsatAsamaTipi.Kazanilmis || meta.Tip == FirsatAsamaTipi.Kaybedilmis)
            {
                NedenDialogTip = meta.Tip;
                NedenDialogFirsat = f;
                NedenDialogText = "";
                _nedenDialogPrevAsama = prevAsama;
                NedenDialogVisible = true;
            }
            else
            {
                ShowToast("Aşama: " + meta.Ad);
            }
        }

        protected void CancelNedenDialog()
        {
            NedenDialogVisible = false;
            // Aşamayı geri al
            if (NedenDialogFirsat != null && _nedenDialogPrevAsama > 0)
            {
                var currentAsama = NedenDialogFirsat.AsamaId;
                NedenDialogFirsat.AsamaId = _nedenDialogPrevAsama;
                // Both columns are renumbered after the move back. No API call is made because
                // neither move variant saves before opening this dialog.
                ResequenceColumn(currentAsama);
                ResequenceColumn(_nedenDialogPrevAsama);
            }
            NedenDialogFirsat = null;
            _nedenDialogPrevAsama = 0;
        }

        protected void ConfirmNedenDialog()
        {
            if (NedenDialogFirsat != null)
            {
                // The reason is appended to Aciklama on a new line with a [Kazanma] or [Kaybetme]
                // tag; the existing text is kept.
                if (NedenDialogTip == FirsatAsamaTipi.Kazanilmis)
                    NedenDialogFirsat.Aciklama = NedenDialogFirsat.Aciklama + "\n[Kazanma] " + NedenDialogText;
                else
                    NedenDialogFirsat.Aciklama = NedenDialogFirsat.Aciklama + "\n[Kaybetme] " + NedenDialogText;

                ShowToast(NedenDialogTip == FirsatAsamaTipi.Kazanilmis ? "🏆 Kazanıldı olarak işaretlendi" : "Kaybedildi olarak işaretlendi",
                          NedenDialogTip == FirsatAsamaTipi.Kazanilmis ? "success" : "warn");
            }
            NedenDialogVisible = false; NedenDialogFirsat = null; _nedenDialogPrevAsama = 0;
        }

        protected async Task SaveDrawerAsync()
        {
            if (DrawerFirsat == null)
                return;

            // On a failed save the drawer stays open with its edits.
            var saved = await KaydetFirsatAsync(DrawerFirsat);
            if (!saved)
                return;

            CloseDrawer();
            ShowToast("Değişiklikler kaydedildi.");
        }

        protected async Task DeleteCardFromDrawerAsync()
        {
            if (DrawerFirsat == null)
                return;

            // Id and stage are taken before the API call so they can still be used after the card
            // is removed.
            var silinecekId = DrawerFirsat.Id;
            var asamaId = DrawerFirsat.AsamaId;

            // The id is sent as a name/value pair; on failure the card stays on the board and a
            // warning is shown.
            var deleteResult = ApiClient.Send<bool>(EndPoints.CrmFirsatDelete, new[] { ("id", silinecekId.ToString()) });
            if (!ApiBasarili(deleteResult))
            {
                ShowToast(ApiHataMesaji(deleteResult, "Fırsat silinemedi."), "warn");
                return;
            }

            // After removal, the remaining cards are renumbered and the column order is saved; the
            // result of that save is not checked.
            Firsatlar.RemoveAll(x => x.Id == silinecekId);
            ResequenceColumn(asamaId);
            await KaydetKolonSirasiAsync(asamaId);
            CloseDrawer();
            ShowToast("Fırsat silindi.", "warn");
        }

        protected void OpenActivityPlannerAsync(FirsatVm f)
        {
            // Aktivite API endpoint'i henüz iş kuralına bağlı değil.
            // Bu alan backend netleşene kadar bilgilendirme ile devam eder.
            ShowToast("Aktivite entegrasyonu sonraki adımda bağlanacak.", "info");
        }

        protected void SavePlannedActivityAsync()
        {
            // The planner input is discarded and nothing is stored.
            ResetActivityPlanner();
            ShowToast("Aktivite backend bağlantısı henüz hazır değil.", "info");
        }

        protected async Task DeleteCardFromMenuAsync(FirsatVm f)
        {
            CloseCardMenu();

            var asamaId = f.AsamaId;

            // Same sequence as deleting from the drawer: delete on the server, remove locally,
            // renumber, then persist the column order.
            var deleteResult = ApiClient.Send<bool>(EndPoints.CrmFirsatDelete, new[] { ("id", f.Id.ToString()) });
            if (!ApiBasarili(deleteResult))
            {
                ShowToast(ApiHataMesaji(deleteResult, "Fırsat silinemedi."), "warn");
                return;
            }

            Firsatlar.RemoveAll(x => x.Id == f.Id);
            ResequenceColumn(asamaId);

            await KaydetKolonSirasiAsync(asamaId);
            ShowToast("Fırsat silindi.", "warn");
        }

        protected Task SetCardColorAsync(FirsatVm f, string renk)
        {
            f.KartRenk = renk;
            // The palette index is stored alongside the hex value. The local colour is set before
            // the save, so it stays even if the save fails.
            f.KartRenkId = PaletteHexToIndex(renk);
            return KaydetFirsatAsync(f);
        }

        protected Task MoveCardToStageAsync(FirsatVm f, int yeniAsamaId)
        {
            CloseCardMenu();
            if (f.AsamaId == yeniAsamaId)
                return Task.CompletedTask;

            var meta = GetMeta(yeniAsamaId);
            if (meta == null)
                return Task.CompletedTask;

            var prevAsama = f.AsamaId;
            f.AsamaId = yeniAsamaId;
            // The local move and renumbering match MoveCardToStage.
            f.Sira = -1;

            ResequenceColumn(prevAsama);
            ResequenceColumn(yeniAsamaId);

            // For won and lost stages nothing is saved yet; saving waits until the reason dialog
            // is confirmed in ConfirmNedenDialogAsync.
            if (meta.Tip == FirsatAsamaTipi.Kazanilmis || meta.Tip == FirsatAsamaTipi.Kaybedilmis)
            {
                NedenDialogTip = meta.Tip;
                NedenDialogFirsat = f;
                NedenDialogText = "";
                _nedenDialogPrevAsama = prevAsama;
                NedenDialogVisible = true;
                return Task.CompletedTask;
            }

            // For open stages, the order of both the old and the new column is persisted.
            return KaydetKolonSirasiAsync(prevAsama, yeniAsamaId);
        }

        protected async Task ConfirmNedenDialogAsync()
        {
            if (NedenDialogFirsat == null)
                return;

            // The outcome date is today. SonucTur is 1 for won and 2 for lost, and the reason for
            // the other outcome is cleared.
            NedenDialogFirsat.SonucKapanis = DateTime.Today;
            if (NedenDialogTip == FirsatAsamaTipi.Kazanilmis)
            {
                NedenDialogFirsat.SonucTur = 1;
                NedenDialogFirsat.KazanmaNedeni = string.IsNullOrWhiteSpace(NedenDialogText) ? null : NedenDialogText.Trim();
                NedenDialogFirsat.KaybetmeNedeni = null;
            }
            else
            {
                NedenDialogFirsat.SonucTur = 2;
                NedenDialogFirsat.KaybetmeNedeni = string.IsNullOrWhiteSpace(NedenDialogText) ? null : NedenDialogText.Trim();
                NedenDialogFirsat.KazanmaNedeni = null;
            }

            // Both affected columns are saved; on failure the dialog stays open with its fields.
            var saved = await KaydetKolonSirasiAsync(_nedenDialogPrevAsama, NedenDialogFirsat.AsamaId);
            if (!saved)
                return;

            NedenDialogVisible = false;
            NedenDialogFirsat = null;
            _nedenDialogPrevAsama = 0;

            // The toast still reads NedenDialogTip, which is not cleared above.
            ShowToast(NedenDialogTip == FirsatAsamaTipi.Kazanilmis ? "Kazanıldı olarak işaretlendi." : "Kaybedildi olarak işaretlendi.", NedenDialogTip == FirsatAsamaTipi.Kazanilmis ? "success" : "warn");
        }

        protected void OpenAddColumnForm()
        {
            // The colour cycles through CustomPalette by the number of open stages; with an
            // 8-entry palette, 9 open stages give index 1.
            var acikKolonSayisi = Asamalar.Count(a => a.Tip == FirsatAsamaTipi.Acik);
            YeniKolonRenk = FirsatAsamaMeta.CustomPalette[acikKolonSayisi % FirsatAsamaMeta.CustomPalette.Length];
            YeniKolonAdi = "";
            AddColumnFormVisible = true;
        }

        protected void CancelAddColumn()
        {
            AddColumnFormVisible = false;
            YeniKolonAdi = "";
        }

        protected async Task ConfirmAddColumnAsync()
        {
            // A null or blank name is ignored and the form stays open.
            var ad = YeniKolonAdi?.Trim();
            if (string.IsNullOrWhiteSpace(ad))
                return;

            var yeni = new CrmFirsatAsamaModel
            {
                adi = ad,
                renk = YeniKolonRenk,
                kazanma_yuzdesi = 50,
                tur = 1,
                sira = (Asamalar.Any() ? Asamalar.Max(a => a.Sira) : 0) + 1,
            };

            var insertResult = ApiClient.Send<int>(EndPoints.CrmFirsatAsamaInsert, yeni);
            if (!ApiBasarili(insertResult))
            {
                ShowToast(ApiHataMesaji(insertResult, "Aşama eklenemedi."), "warn");
                return;
            }

            AddColumnFormVisible = false;
            YeniKolonAdi = "";

            // Stages are reloaded from the server so the new column appears with its server id.
            await YukleAsamalarAsync(true);
            ShowToast("\"" + ad + "\" aşaması eklendi.");
        }

        protected async Task DeleteStageAsync(FirsatAsamaMetadata meta)
        {
            if (!CanDeleteStage(meta))
                return;

            // Cards from the deleted stage move to the stage GetFallbackStageId returns; if it
            // returns 0 or less, nothing is deleted.
            var tasinacakAsamaId = GetFallbackStageId(meta.Id);
            if (tasinacakAsamaId <= 0)
            {
                ShowToast("Kartları taşıyacak uygun açık aşama bulunamadı.", "warn");
                return;
            }

            var silinecekKart = Firsatlar.Where(f => f.AsamaId == meta.Id).ToList();
            // Cards are moved locally first; if saving the column order then fails, the method
            // stops before the stage is deleted.
            foreach (var k in silinecekKart)
                k.AsamaId = tasinacakAsamaId;

            if (silinecekKart.Any())
            {
                ResequenceColumn(meta.Id);
                ResequenceColumn(tasinacakAsamaId);
                var reorder = await KaydetKolonSirasiAsync(meta.Id, tasinacakAsamaId);
                if (!reorder)
                    return;
            }

            // The stage is deleted only after its cards were moved and saved, or when it held
            // none.
            var deleteResult = ApiClient.Send<bool>(EndPoints.CrmFirsatAsamaDelete, new[] { ("id", meta.Id.ToString()) });
            if (!ApiBasarili(deleteResult))
            {
                ShowToast(ApiHataMesaji(deleteResult, "Aşama silinemedi."), "warn");
                return;
            }

            await YukleAsamalarAsync(true);
            ShowToast("\"" + meta.Ad + "\" aşaması silindi.", "warn");
        }

        // ====================================================================
        // TAKVIM
        // ====================================================================
        protected object[] BuildTakvimEvents()
        {
            // Only cards with an expected closing date become calendar events.
            return Firsatlar
                .Where(f => f.BeklenenKapanis.HasValue)
                .Select(f =>
                {
                    var meta = GetMetaOrDefault(f.AsamaId);
                    // Events in stages that are not open are locked, so they cannot be dragged to
                    // another date.
                    bool locked = meta.Tip != FirsatAsamaTipi.Acik;
                    // The amount uses Turkish number formatting without decimals; 1250000 becomes
                    // "1.250.000 ₺".
                    string tutar = f.Tutar.ToString("N0", new CultureInfo("tr-TR")) + " ₺";
                    // Anonymous objects whose property names are the fields the JS calendar reads;
                    // dates are all-day yyyy-MM-dd strings.
                    return new
                    {
                        id = f.Id.ToString(),
                        title = f.Baslik + " — " + tutar,
                        start = f.BeklenenKapanis!.Value.ToString("yyyy-MM-dd"),
                        allDay = true,
                        backgroundColor = meta.Renk,
                        borderColor = meta.Renk,
                        textColor = "#ffffff",
                        editable = !locked,
                        startEditable = !locked,
                        durationEditable = false,
                        extendedProps = new
                        {
                            musteri = f.MusteriAdi,
                            personel = f.SorumluPersonel,
                            tutar = f.Tutar,
                            asama = meta.Ad,
                            locked,
                        }
                    };
                }).ToArray();
        }

        private async Task SyncTakvimEventsAsync()
        {
            // Nothing is pushed unless the calendar view is active and already initialized.
            if (ViewMode != FirsatGorunum.Takvim || !_takvimInitialized)
                return;
            // Interop errors are swallowed, so a failed calendar refresh never breaks the page.
            try { await JS.InvokeVoidAsync("firsatTakvim.updateEvents", takvimRef, BuildTakvimEvents()); }
            catch { }
        }

        // ====================================================================
        // TAKVIM — JS callback'leri
        // ====================================================================
        [JSInvokable]
        public void OnTakvimEventClick(int firsatId)
        {
            var f = Firsatlar.FirstOrDefault(x => x.Id == firsatId);
            if (f == null) return;
            OpenDrawer(f);
            // Called from JS outside Blazor's event handling, so a re-render has to be requested
            // explicitly.
            InvokeAsync(StateHasChanged);
        }

        [JSInvokable]
        public void OnTakvimDateClick(string dateIso)
        {
            if (!DateTime.TryParse(dateIso, out var d)) return;
            // Clicking an empty date opens quick add for the initial stage; nothing opens when
            // there is no such stage.
            var asamaId = GetInitialStageId();
            if (asamaId <= 0) return;
            OpenQuickAdd(asamaId, d);
            InvokeAsync(StateHasChanged);
        }

        [JSInvokable]
        public async Task OnTakvimEventDropBackend(int firsatId, string newDateIso)
        {
            var f = Firsatlar.FirstOrDefault(x => x.Id == firsatId);
            if (f == null) return;
            // An unknown card or an unparsable date is ignored.
            if (!DateTime.TryParse(newDateIso, out var newDate)) return;

            // The new date is set before saving; if the save fails it stays on the local card, and
            // no toast is shown.
            f.BeklenenKapanis = newDate;
            bool ok = await KaydetFirsatAsync(f);
            if (!ok) return;

            // The toast shows the new date as day and short month name in the current culture.
            ShowToast($"Kapanış tarihi: {newDate:dd MMM}");
            await InvokeAsync(StateHasChanged);
        }
    }
}
