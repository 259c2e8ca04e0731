using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.ProjeYonetimi;
using Client.Pages.SistemAraclari;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net;

namespace Client.Pages.FinansYonetimi.Cari
{
    public partial class CariHesapIslemi : ComponentBase
    {
        [Parameter]
        public EventCallback onClose { get; set; }

        [Inject]
        IStringLocalizer<Resource> Localizer { get; set; }

        [Inject]
        PermissionManager permissionManager { get; set; }

        [Inject]
        ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject]
        MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        AuthenticationStateProvider authProvider { get; set; } // Kullanıcı yetkilerini almak için CustomAuthStateProvider'ı kullanıyoruz

        [Inject]
        private HttpClient HttpClient { get; set; } // Enjekte edilen HttpClient

        [Inject]
        TabLayoutManager TabPageManager { get; set; } // ana sayfaya mesaj göndermek için bu bileşeni çağırıyoruz. Bu bileşen, sayfalar arasında mesajlaşma sağlar.

        [Inject]
        private EnumService EnumService { get; set; } // Enumları yönetmek için EnumService'ı kullanıyoruz.

        [Inject]
        DateTimeService DateTimeService { get; set; } // Tarih ve saat işlemleri için DateTimeService'i kullanıyoruz. Bu servis, tarih ve saat formatlarını yönetmek için kullanılır.

        [Inject]
        IJSRuntime JsRuntime { get; set; } // JavaScript çalıştırmak için IJSRuntime'ı kullanıyoruz.

        [Inject]
        AuthStateMonitorService AuthMonitor { get; set; }

        [Inject]
        ParametreService parametreler { get; set; } // Kullanıcı parametrelerini almak için ParametreService'ı kullanıyoruz.

        [Inject]
        NavigationManager Navigation { get; set; } // Sayfa yönlendirmalarını yapmak için NavigationManager'ı kullanıyoruz.

        [Inject]
        ShortcutManager ShortcutManager { get; set; } // Kısayol tuşlarını yönetmek için ShortcutManager'ı kullanıyoruz.

        [Inject]
        ApiService Api { get; set; } // API isteklerini yönetmek için ApiService'i kullanıyoruz.

        [Inject]
        LoadingManager LoadingManager { get; set; } // Yükleme ekranını yönetmek için LoadingManager'ı kullanıyoruz.

        [Inject]
        IKTTheme KTTheme { get; set; } // Buraya KeenThemes'e ait tema servisi inject ediliyor. Tema yönetimi için kullanılıyor.

        protected ToastProvider Toast; // Bildirim mesajları için Toast bileşeni

        protected int tur;

        protected int? id;

        protected CariHesapIslemiModel item { get; set; } = new CariHesapIslemiModel();

        protected MaxIdModel maxId { get; set; } = new MaxIdModel(); // maximum id ve tip adı alırken kullanacağım model

        protected MuhasebeModel muhpln { get; set; } = new MuhasebeModel(); // muhasebe plan bilgilerini almak için kullanacağım model

        protected KasaModel kasa { get; set; } = new KasaModel(); // kasa pentereleri çalışırken kullanacağım model

        protected KasaModel virmanKasa { get; set; } = new KasaModel(); // virman kasa işlemleri yaparken kullanacağım model

        protected string aciklama = "";
        [Parameter]
        public ITabLayoutPage CurrentPage { get; set; }

        [Parameter]
        public List<Func<dynamic, Task>> PageSelectBox_PopupSelectFunctions { get; set; }


        protected Popup? popup { get; set; }

        protected bool DateInput_ReadOnly { get; set; }
        /// <summary>
        /// Prepares and opens the popup. With an id it loads an existing record for editing;
        /// without one it builds a new record with defaults. tur is the document type passed to
        /// GetMaxId, whose response also supplies the title text (maxId.Adi).
        /// </summary>
        public async Task Init(int tur, int? id = null)
        {
            UserFrmModel UserFrm = ((CustomAuthStateProvider)authProvider).UserFrm;

            // Edit mode needs both a type and a record id. With tur == 0 neither branch runs and
            // the popup is never shown.
            if (tur != 0 && id != null)
            {
                //tip açıklamasını çekiyorum
                RequestResultModel<MaxIdModel> maxIdResult = Api.Send<MaxIdModel>(EndPoints.GetMaxId, ("id", tur.ToString()), ("fp", "P")); // belirtilen tip için maximum id'yi alıyoruz

                if (maxIdResult.Status == HttpStatusCode.OK)
                {
                    // Success needs both HTTP 200 and DURUM equal to the message of NUMARATOR
                    // value 1. On either failure the server's MESAJ is shown when present,
                    // otherwise the localized fallback.
                    if (maxIdResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        maxId = maxIdResult.Response.ICERIK!; // maximum id ve tip adı bilgilerini alıyoruz
                    }
                    else
                    {
                        Toast?.ShowError(maxIdResult.Response?.MESAJ ?? Localizer["belgeturugetirilirkenhataolustu"]);
                        return;
                    }
                }
                else
                {
                    Toast?.ShowError(maxIdResult.Response?.MESAJ ?? Localizer["belgeturugetirilirkenhataolustu"]);
                    return;
                }

                //düzenlenmek istenen sayfanın bilgilerini çekiyoruz
                RequestResultModel<CariHesapIslemiModel> result = Api.Send<CariHesapIslemiModel>(EndPoints.CariHesapIslemiGet, ("id", id.ToString()), ("tur", tur.ToString()));

                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        // A success response without ICERIK still opens the popup, with an empty
                        // model.
                        item = result.Response.ICERIK ?? new CariHesapIslemiModel(); // gelen veriyi item'e atıyoruz

                        tur = maxId?.Id ?? 0;
                        this.id = id; // id'yi burada atıyoruz

                        StateHasChanged(); // bileşeni yeniden oluşturuyoruz

                        await popup?.Show(); // popup'ı gösteriyoruz
                    }
                    else
                    {
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["belgegetirilirkenhataolustu"]);
                    }
                }
                else
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["belgegetirilirkenhataolustu"]);
                }
            }
            if (id == null && tur != 0)
            {
                //tip açıklamasını çekiyorum
                RequestResultModel<MaxIdModel> result = Api.Send<MaxIdModel>(EndPoints.GetMaxId, ("id", tur.ToString()), ("fp", "P")); // belirtilen tip için maximum id'yi alıyoruz

                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        maxId = result.Response.ICERIK ?? new MaxIdModel(); // maximum id ve tip adı bilgilerini alıyoruz

                        item = new CariHesapIslemiModel();// boş bir model oluşturuyoruz
                        item.tur = maxId.Id;
                        tur = maxId.Id;
                        this.id = null;
                        item.mebla = 0;
                        item.tarih = DateTime.Now.GetDate();
                        item.vade_tarihi = DateTime.Now.GetDate();
                        // New records get islem_no from GetBankaIslemKod; the F5 key on the field
                        // regenerates it through GetPeriyotZmxLastKod.
                        item.islem_no = Utilities.ApiManager.GetBankaIslemKod(Api, item.tur);
                        // Kasa and şube default to the logged-in user's values, or 0 when UserFrm
                        // is null.
                        item.ckasa_id = UserFrm?.KasaId ?? 0; // kullanıcının kasa id'sini alıyoruz
                        item.sube_id = UserFrm?.SubeId ?? 0; // kullanıcının şube id'sini alıyoruz
                        // cka and tip hold display text bound through @bind-Text, so these
                        // defaults are written as the same strings the razor dictionaries use
                        // ("Açık", "NAKİT").
                        item.cka = "Açık";
                        item.tip = "NAKİT"; // varsayılan olarak nakit seçiyoruz


                        StateHasChanged(); // bileşeni yeniden oluşturuyoruz
                        await popup?.Show(); // popup'ı gösteriyo
                    }
                    else
                    {
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["belgeturugetirilirkenhataolustu"]);
                        return;
                    }
                }
                else
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["belgeturugetirilirkenhataolustu"]);
                    return;
                }
            }

            // Reached only when neither branch returned early; after a failed lookup the flag
            // keeps its previous value. A null UserFrm, or any DegTari other than 1, makes the
            // document date read-only.
            if (UserFrm?.DegTari != 1)
            {
                DateInput_ReadOnly = true;

            }
            else
            {
                DateInput_ReadOnly = false;

            }

            // The flag is set after popup.Show has already rendered, so this extra render is what
            // applies it; it is queued, not awaited.
            _ = InvokeAsync(StateHasChanged); // bileşeni yeniden oluşturuyoruz
        }

        protected async void Submit()
        {
            // id doubles as the mode switch. When it is null the record is inserted, and the API
            // returns the new record's id as an int; 0 counts as failure even when DURUM reports
            // success. Otherwise the record is updated, and a bool comes back.
            if (id == null)
            {
                // Burada, işlemin kaydedilmesi için gerekli olan verileri göndereceğiz.
                RequestResultModel<int> result = Api.Send<int>(EndPoints.CariHesapIslemiInsert, item);

                // Sonuç başarılı ise, popup'ı kapatıyoruz ve kullanıcıya bilgi veriyoruz.
                if (result.Status == HttpStatusCode.OK)
                {
                    // Eğer giriş işlemi başarılı ise, popup'ı kapatıyoruz ve kullanıcıya bilgi veriyoruz.
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        // Eğer ICERIK 0 ise, bu bir hatadır.
                        if (result.Response.ICERIK == 0)
                        {
                            Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"]);
                            return; // Eğer hata varsa, işlemi burada sonlandırıyoruz.
                        }

                        popup?.Close(); // Popup'ı kapatıyoru
                        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value); // kullanıcıya işlemin başarıyla tamamlandığını belirten bir mesaj gösteriyoruz

                        StateHasChanged(); // bileşeni yeniden oluşturuyoruz
                    }
                    else
                    {
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                    }
                }
                else
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                }
            }
            else
            {
                // Burada, işlemin kaydedilmesi için gerekli olan verileri göndereceğiz.
                RequestResultModel<bool> result = Api.Send<bool>(EndPoints.CariHesapIslemiUpdate, item);

                // Sonuç başarılı ise, popup'ı kapatıyoruz ve kullanıcıya bilgi veriyoruz.
                if (result.Status == HttpStatusCode.OK)
                {
                    // Eğer giriş işlemi başarılı ise, popup'ı kapatıyoruz ve kullanıcıya bilgi veriyoruz.
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        // Eğer ICERIK false ise, bu bir hatadır.
                        if (result.Response.ICERIK == false)
                        {
                            Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"]);
                            return; // Eğer hata varsa, işlemi burada sonlandırıyoruz.
                        }

                        popup?.Close(); // Popup'ı kapatıyoruz
                        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value); // kullanıcıya işlemin başarıyla tamamlandığını belirten bir mesaj gösteriyoruz

                        StateHasChanged(); // bileşeni yeniden oluşturuyoruz
                    }
                    else
                    {
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                    }
                }
                else
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                }
            }
        }

        /// <summary>
        /// Runs on every focus of the document number field, but copies islem_no into belge_no only
        /// once per popup session. The flag is set only after a non-blank copy, so a blank islem_no
        /// lets a later focus try again. In edit mode the first focus also replaces the loaded
        /// belge_no.
        /// </summary>
        protected void Bno_FirstFocus(FocusEventArgs focus)// ilk focus olduğunda çalışacak fonksiyon
        {
            if (Bno_IsFirstFocused)
            {
                return;
            }

            if (item == null || item.tur == 0 || item.islem_no == null)
            {
                return;
            }

            if (item.islem_no.Trim() != "")
            {
                item.belge_no = item.islem_no;
                Bno_IsFirstFocused = true;
            }
        }

        protected bool Bno_IsFirstFocused;

        protected void MuhasebeSelectBoxSelected(MuhasebeModel e)
        {
            // Accounts whose a_tur is "A" cannot be chosen. The selection is cleared to
            // muhasebe_id 0 and muhpln is reset, so no earlier choice survives.
            if (e.a_tur == "A")
            {
                muhpln = new MuhasebeModel();
                item.muhasebe_id = 0;
                Toast?.ShowError(Localizer["anahesapmuhasebekoduolaraksecilemez"]);
                return;
            }

            muhpln = e;
            item.muhasebe_id = e.a_id;
        }


        /// <summary>
        /// Called from the popup's Closed event. Resetting item and the focus flag lets the next
        /// Init start from a blank form; onClose is started but not awaited.
        /// </summary>
        private void Dispose()
        {
            Bno_IsFirstFocused = false;
            item = new CariHesapIslemiModel(); // formun içindeki modeli sıfırlıyoruz

            if (onClose.HasDelegate)
            {
                onClose.InvokeAsync();
            }
        }
    }
}
