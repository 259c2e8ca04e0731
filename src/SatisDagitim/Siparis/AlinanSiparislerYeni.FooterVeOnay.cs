/*
 * Carries the sales order page's footer actions: approving or withdrawing approval, and opening
 * the related order lists, invoices, stock movements, notes, revisions, offer linking and invoice
 * closing through the child component references held here. Popup picks flow through
 * PageSelectBox_PopupSelectFunctions, where pickers leave callbacks that OnPopupItemSelected runs
 * in order and then drops. Approval state lives in _belgeOnay and _belgeKullanimda and drives
 * BelgeKilit. OnayIslem flips BelgeOnay only after the server confirms. Most openers return
 * quietly when the order has no a_id yet or no tab layout is available.
 */
using System.Net;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;

namespace Client.Pages.SatisDagitim.Siparis
{
    /// <summary>
    /// The sales order's footer actions and document state, as on the purchase order, which has
    /// them for the same models.
    /// </summary>
    public partial class AlinanSiparislerYeni
    {
        protected DxContextMenu FooterExtraContextMenu { get; set; }
        /// <summary>
        /// The openers below call these child references with ?. or a null check, so an unset
        /// reference turns that action into a no-op.
        /// </summary>
        protected Popup FaturaKapatPopup;
        protected Client.Pages.SatisDagitim.Components.FaturaKapat FaturaKapat;
        protected Client.Pages.SatisDagitim.Components.KayitBilgisi KayitBilgisi;
        protected Client.Pages.SatisDagitim.Components.StokHareketKayitlariPopup StokHareketKayitlariPopup;
        protected EkNotlar EkNotlar;
        protected TeklifBagla TeklifBagla;
        protected Client.Pages.SatisDagitim.Teklifler.RevizyonDialog RevizyonDialog;
        protected SiparisStokYeterlilik SiparisStokYeterlilik;

        /// <summary>
        /// Drops the waiting callbacks without running them; there is no await, so it completes
        /// synchronously.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// The row picked in a popup list goes to the pickers that opened it (the account and line
        /// pickers), as on the order list.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            // ToList takes a snapshot, so a callback that changes the list does not break the
            // loop; anything a callback registers is cleared afterwards with the rest.
            foreach (var func in PageSelectBox_PopupSelectFunctions.ToList())
            {
                await func(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        private bool _belgeOnay = false;
        /// <summary>
        /// BelgeKilit is only recomputed in the BelgeOnay setter, so changing this flag alone takes
        /// effect the next time BelgeOnay is set.
        /// </summary>
        protected bool _belgeKullanimda = false;
        protected bool BelgeKapat { get; set; } = false;

        /// <summary>
        /// Approving an order also locks it; withdrawing the approval unlocks it unless the order
        /// is in use elsewhere.
        /// </summary>
        protected bool BelgeOnay
        {
            get => _belgeOnay;
            set
            {
                _belgeOnay = value;
                BelgeKilit = value || _belgeKullanimda;
            }
        }

        /// <summary>
        /// Without approval it saves and approves the order; with approval it withdraws it, after
        /// a question when documents are linked, sending the revision note from the dialog.
        /// </summary>
        protected async Task OnayIslem()
        {
            // A row still being edited is committed first, so its values are part of the save or
            // the withdrawal.
            if (SiparisGrid != null && (SiparisGrid.IsEditingNewRow() || SiparisGrid.IsEditing()))
                await SiparisGrid.SaveChangesAsync();

            // The lines are renumbered, then lines with no StokId are removed, on both branches
            // before anything is sent.
            SiparisSiraDuzelt(null);
            SiparisDetDataSource = SiparisDetDataSource.Where(x => x.StokId.HasValue).ToList();
            RequestResultModel<bool> result;
            if (BelgeOnay)
            {
                // The question is asked only when the order has linked documents; answering No
                // leaves the approval untouched.
                if (Siparis.sipbag && await MessageBox!.ShowQuestion(Localizer["siparisinbaglioldugubelgebulunuyoryinedeonayiptaledilsinmi"], "Soru") == DialogResult.No)
                    return;
                // Without a revision dialog, an empty revision note is sent.
                string revack = RevizyonDialog != null ? await RevizyonDialog.Init() : "";
                // Set before each call, so the API service holds this page's message box when
                // SendWithQuestion runs.
                Api.MessageBox = MessageBox;
                result = await Api.SendWithQuestion<bool>(EndPoints.SiparisOnayIptal,
                    ("id", Siparis.a_id.ToString()),
                    ("tur", Siparis.a_tur.ToString()),
                    ("revack", revack));
            }
            else
            {
                // A failed save stops here, so an order is never approved without first being
                // saved.
                if (!await SiparisKaydet(false, false))
                    return;
                Api.MessageBox = MessageBox;
                result = await Api.SendWithQuestion<bool>(EndPoints.SiparisOnay,
                    ("id", Siparis.a_id.ToString()),
                    ("tur", Siparis.a_tur.ToString()));
            }
            // Success needs an OK status and a DURUM equal to the Siparis_No message; ICERIK false
            // then means the server refused. Any other result shows the server's MESAJ or the
            // generic error.
            if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.Siparis_No))
            {
                if (!result.Response.ICERIK)
                    Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                else
                {
                    Toast?.ShowSuccess(Localizer["islembasariylagerceklestirildi"]);
                    // Flipped only on confirmed success; the setter then updates BelgeKilit too.
                    BelgeOnay = !BelgeOnay;
                }
            }
            else
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
            StateHasChanged();
        }

        /// <summary>
        /// Opens the order list of the given type (33 sales, 34 purchase orders) for this account.
        /// </summary>
        protected virtual async Task SiparislerAc(int siparisTur)
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout == null)
                return;
            // Only 34 opens the purchase order list; every other value opens the sales list. With
            // no account, 0 is passed as the account.
            if (siparisTur == 34)
                await layout.OpenPage<Client.Pages.SatinAlma.Siparis.VerilenSiparisler>(("tur", siparisTur), ("cari", SiparisCari?.id ?? 0));
            else
                await layout.OpenPage<AlinanSiparisler>(("tur", siparisTur), ("cari", SiparisCari?.id ?? 0));
        }

        protected virtual async Task FaturalarAc()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.OpenPage<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>(("tur", 11), ("cari", SiparisCari?.id ?? 0));
        }

        protected virtual void StokHareketKaydiAc()
        {
            // Nothing happens when there is no grid or the focused row is not an order line.
            if (SiparisGrid?.GetFocusedDataItem() is AlinanSiparisDetayResultModel satir)
                StokHareketKayitlariPopup?.Init(satir.StokId, SiparisCari?.id ?? 0, Siparis.a_tur);
        }

        protected virtual void EkNotlarAc()
        {
            if (Siparis.a_id != 0)
                EkNotlar?.Init(Siparis.a_id, Siparis.a_tur);
        }

        protected virtual async Task RevizyonAc()
        {
            var layout = TabPageManager.GetTabLayout();
            if (Siparis.a_id != 0 && layout != null)
                await layout.OpenPage<SiparisRevizyonDetay>(("id", Siparis.a_id), ("tur", Siparis.a_tur));
        }

        protected virtual async Task TeklifAktar()
        {
            // A missing branch or warehouse is passed as 0.
            TeklifBagla?.Init(Siparis.a_id, Siparis.a_tur, SiparisCari?.id ?? 0, Siparis.a_sube_id ?? 0, Siparis.a_ambar_id ?? 0);
            await Task.CompletedTask;
        }

        protected virtual async Task FaturaKapatAc()
        {
            // An unsaved order (a_id 0) cannot be closed against invoices.
            if (Siparis.a_id == 0)
                return;
            await FaturaKapatPopup.Show();
        }
    }
}
