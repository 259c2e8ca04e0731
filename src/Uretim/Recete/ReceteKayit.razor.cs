/*
 * Loads an existing production recipe or prepares a new one when its tab is created, and fills
 * product rows from picked stock items. OnCreatingPage reads an "id" parameter. With an id it
 * fetches the recipe, fills the product, detail and operation grids, and then runs the product and
 * cost calculations. Without one it seeds a new recipe from the signed-in user's branch and depot.
 * MamulSelectboxSelected copies a stock item into a product row, converts its price by the
 * currency rate, and hands the row to MamulKalemHesapla.
 */
using QUAVINEXModels;
namespace Client.Pages.Uretim.Recete
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.Extensions.Localization;
    using Client.Components.General;
    using Client.Components.Interface;
    using QUAVINEXModels.Models.Api;
    using Client.Components.General.Y_Grid;
    using Client.Pages.FinansYonetimi.Cari.CariKart;
    using Client.Pages.SatisDagitim.Components;
    using Client.Providers;
    using Client.Utilities;
    using System.Linq;
    using Client.Components.Models;
    using System.Net;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.WebUtilities;
    using QUAVINEXModels.Utilities;

    public partial class ReceteKayit : ITabLayoutPage, IDisposable
    {
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            #region Data Sources:Start
            // The customer select-box source is built on every tab creation, before the recipe is
            // loaded.
            _cariDataSource = modernSelectBoxGridDataSources.Cari();

            #endregion
            // A null Parameters is replaced by an empty dictionary, so a missing key simply gives
            // a null id and the new-recipe branch runs.
            string id = (e.Parameters ??= new Dictionary<string, object>()).FirstOrDefault(p => p.Key == "id").Value?.ToString();
            if (!string.IsNullOrEmpty(id))
            {
                var response = Api.Send<ReceteModel>(EndPoints.ReceteGet, ("id", id));

                if (response.Status == System.Net.HttpStatusCode.OK)
                {
                    // A load counts as successful only with HTTP 200 and a DURUM equal to the
                    // NUMARATOR.Ana_Alan message; anything else falls through to the not-found
                    // error below.
                    if (response.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Ana_Alan))
                    {
                        ReceteModel listResponse = response.Response.ICERIK ?? new ReceteModel();

                        ReceteMamulDataSource = listResponse.recete_mamul;
                        ReceteDetDataSource = listResponse.recete_detay;
                        RotaYonetimiDataSource = listResponse.recete_operasyon;
                        ModelObject = listResponse;
						// A loaded recipe without akpas gets 1, the same value new recipes
						// receive.
						ModelObject.akpas ??= 1;

						// These calculations run only after the three grid sources and ModelObject
						// hold the loaded recipe.
						CalcReceteMamul(); // Reçete mamul
						CalcMamulMaliyet(); // Mamul maliyet

						await InvokeAsync(StateHasChanged);
                        // Returning here skips the not-found message.
                        return;
                    }
                }
                messageBoxManager?.ShowError(Localizer["boylekayitbulunamadiyeniolusturmakistermisiniz"]);
            }
            else
            {
                // A null UserFrm becomes an empty user, so the branch and both depots fall back to
                // 0.
                var kullanici = ((CustomAuthStateProvider)authProvider).UserFrm ?? new();
                ModelObject.sube_id = kullanici?.SubeId ?? 0;
                ModelObject.fire_ambar = kullanici?.DepoId ?? 0;
                ModelObject.uretimden_giris_ambar = kullanici?.DepoId ?? 0;
				ModelObject.akpas = 1;
			}

        }
        protected virtual async Task MamulSelectboxSelected(ReceteMamulModel model, StokMamulResultModel e)
        {
            model.stok_id = e.id;
            model.stok_kod = e.kod;
            model.stok_adi = e.adi;
            model.stok_birim = e.birim;
            // A doviz_id of 0 means no currency, so alis_fiyat is the unit cost as it is; with a
            // currency it is converted at the currency's rate below.
            model.doviz_id = e.alis_fiyat_kur_id ?? 0;
            // Picking an item resets the row to a unit quantity of 1.
            model.stok_birim_miktari = 1;

            model.birim_maliyeti = e.alis_fiyat;

            // Seçilen dövizin adını getir
            var response = Api.Send<DovizResultModel>(EndPoints.DovizGet, ("id", model.doviz_id.ToString()));
            if (response.Status == System.Net.HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Ana_Alan))
                {
                    model.doviz_adi = response.Response.ICERIK?.kod ?? "";
                    if (model.doviz_id != 0 && (response.Response.ICERIK?.mbsatis ?? 0) != 0)
                    {
                        model.doviz_kuru = response.Response.ICERIK?.mbsatis;
                        model.birim_maliyeti = e.alis_fiyat * model.doviz_kuru;
                    }
                }
            }
            // The row is recalculated as if its unit field had changed.
            await MamulKalemHesapla(model, "stok_birim");
        }
        protected virtual void MaliyetTuruChanged()
        {
            // Every detail row takes the selected cost type, and the page re-renders to show it.
            foreach (var item in ReceteDetDataSource)
            {
                item.maliyet_turu_id = MaliyetTuru;
            }
            StateHasChanged();
        }

        private QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Cari> _cariDataSource;

        private bool dovizkurlarChecked = false;

        private List<StokBirimModel> birimler = new();

        protected QuavinexSelectBox<OperasyonModel> operasyonSelectBox;

        protected MessageBox MessageBox;

        protected ToastProvider Toast;
        protected GridView grid;
        protected GridView grid2;
        protected GridView grid3;
        protected KayitBilgisi KayitBilgisi;

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

    }
}
