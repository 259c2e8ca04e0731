/*
 * Partial Blazor page for a production work order record, opened as a tab. When the tab is created
 * it either loads an existing order by id and spreads its sub-lists into the grid data sources, or
 * fetches the next order number and fills defaults from the logged-in user's branch and warehouse.
 * Route operations are scheduled by the rules in rotaKural: an operation named as a rule's master
 * may not start before the latest end of that rule's detail operations, and date edits cascade
 * recursively through dependent rows. The product grid handlers keep sequence numbers, cost shares
 * and amounts filled, then call CalcUretimMamul followed by CalcMamulMaliyet.
 */
using BYMModels.Enums;
using BYMModels.Models.Api.AB;
using BYMModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Providers;
using Client.Utilities;
using DevExpress.Blazor;
using global::BYMModels.Models;
using global::BYMModels.Models.Api;
using global::BYMModels.Models.BaseBussinesModels;
using global::BYMModels.Models.BaseModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Serilog;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // A missing parameter list, a missing "id" key or a null value all give an empty
            // string, which takes the new-record branch.
            string? id = e.Parameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString() ?? string.Empty;

            // Its openers pass id 0 for a new work order (the board's new, the order management's link).
            if (!string.IsNullOrEmpty(id) && id != "0")
            {
                // Synchronous request; success requires both HTTP 200 and a DURUM equal to the
                // ISLEM_YAPILDI message, otherwise the user is offered a new record.
                var recordRequest = Api.Send<UretimEmriModel>(EndPoints.UretimEmriGet, ("id", id));
                if (recordRequest.Status == System.Net.HttpStatusCode.OK && recordRequest.Response?.DURUM == NUMARATOR.ISLEM_YAPILDI.GetMessage())
                {
                    // A null ICERIK falls back to an empty model, so the assignments below still
                    // run.
                    UretimEmriModel ForEditModel = recordRequest.Response.ICERIK ?? new();
                    UretimDetayDataSource = ForEditModel.uretimemri_detay;
                    UretimMamulDataSource = ForEditModel.uretimemri_mamul;
                    // Only the planning lists get empty-list fallbacks; the other sub-lists are
                    // taken from the response as they are.
                    UretimDetayPlanlamaDataSource = ForEditModel.uretimemri_planlama?.uretimemri_detay ?? new();
                    UretimMamulPlanlamaDataSource = ForEditModel.uretimemri_planlama?.uretimemri_mamul ?? new();
                    UretimERPFisleri = ForEditModel.uretimemri_baglifis;
                    RotaYonetimiDataSource = ForEditModel.uretimemri_operasyon;
                    ModelObject = ForEditModel;
                    // Calc reads RotaYonetimiDataSource, so it must run after the route list is
                    // assigned above.
                    Calc();
                    CalcUretimMamul();
                    CalcMamulMaliyet();
                }
                else
                {
                    // The forced navigation to the blank record route reloads the whole page, and
                    // the return skips reading preview mode on either answer.
                    var result = await messageBoxManager?.ShowQuestion(Localizer["boylebirkayitbulunamadiyenikayitolusturmakistermisiniz"], "Soru");

                    if (result == DialogResult.Yes)
                    {
                        Navigation.NavigateTo("/uretimemri/kayit", true);
                    }
                    return;
                }

                string? qs_prw = Navigation.QueryString("prw");
                // Preview mode only applies to existing records and only when the prw query value
                // is exactly "1".
                PreviewMode = !string.IsNullOrEmpty(qs_prw) && qs_prw == "1";

            }
            else
            {
                var recordRequest = Api.Send<string>(EndPoints.UretimEmriGetLastUretimNo);
                if (recordRequest.Status == System.Net.HttpStatusCode.OK)
                {
                    if (recordRequest.Response?.DURUM == NUMARATOR.ISLEM_YAPILDI.GetMessage())
                    {
                        // DefaultAutoCode keeps the fetched number next to uretim_no.
                        ModelObject.uretim_no = DefaultAutoCode = recordRequest.Response.ICERIK;
                        // The production, main and scrap warehouses all start as the user's
                        // DepoId; each default is 0 when the user form has no value.
                        UserFrmModel userFrm = ((CustomAuthStateProvider)authProvider).UserFrm ?? new();
                        ModelObject.sube_id = userFrm?.SubeId ?? 0;
                        ModelObject.uretim_ambar = userFrm?.DepoId ?? 0;
                        ModelObject.ambar_id = userFrm?.DepoId ?? 0;
                        ModelObject.fire_ambar = userFrm?.DepoId ?? 0;
                        ModelObject.surec = 0;
                        ModelObject.son_baslangic_tarih = DateTime.Now;
                        ModelObject.son_bitis_tarih = DateTime.Now;
                        ModelObject.tarih = DateTime.Now;
                    }
                }
            }
            // Task.Delay(0) returns an already completed task, so this await does not yield.
            await Task.Delay(0);
        }


        #region RotaYönetimi

        #region Calculate
        /// <summary>
        /// Single pass over rotaKural: for each master rule whose operation is in the route, the
        /// master's start is moved to the latest end among that rule's detail operations. Example:
        /// details end at 10:00 and 12:00, the master starts at 11:00 with a two-hour sure, so it
        /// becomes 12:00 to 14:00. A moved master is not re-checked against rules listed earlier.
        /// </summary>
        public void Calc()
        {
            if (rotaKural != null)
            {
                foreach (var masterKural in rotaKural.kural_master_list)
                {
                    var degisenOperasyon = RotaYonetimiDataSource.FirstOrDefault(op => op.operasyon_id == masterKural.operasyon_id);
                    if (degisenOperasyon != null)
                    {
                        // Stays null when no detail operation in the route has an end date, and
                        // the master is then left alone.
                        DateTime? maxSayacKural = null;
                        foreach (var detayKural in masterKural.kural_detay_list)
                        {
                            var sayacOperasyon = RotaYonetimiDataSource.FirstOrDefault(op => op.operasyon_id == detayKural.operasyon_id);
                            if (sayacOperasyon != null)
                            {
                                if (sayacOperasyon.bitis_tarih.HasValue)
                                {
                                    if (maxSayacKural == null || sayacOperasyon.bitis_tarih > maxSayacKural)
                                        maxSayacKural = sayacOperasyon.bitis_tarih;
                                }
                            }
                        }
                        if (maxSayacKural != null)
                        {
                            // Unlike CalcRotaDateTimeFromDateInput, a null start is also filled
                            // here.
                            if (degisenOperasyon.baslangic_tarih == null || degisenOperasyon.baslangic_tarih < maxSayacKural)
                            {
                                degisenOperasyon.baslangic_tarih = maxSayacKural;
                                // sure holds a duration in ticks; when it is null the end date is
                                // left unchanged.
                                if (degisenOperasyon.sure != null)
                                    degisenOperasyon.bitis_tarih = degisenOperasyon.baslangic_tarih?.AddTicks(degisenOperasyon.sure.Value);
                            }
                        }
                    }
                }
                StateHasChanged();
            }
        }
        /// <summary>
        /// Runs after the row at index is edited; fieldName is the edited field, or "" for cascaded
        /// calls. First, if the row is a rule master starting before its latest detail end, it is
        /// clamped and recursed on. Next, every master that depends on this row and starts before
        /// its end is pushed forward and recursed on. Last, the row's own start, end and sure are
        /// reconciled.
        /// </summary>
        public async Task CalcRotaDateTimeFromDateInput(int index, string fieldName)
        {
            // index must be a valid position in the route list, or the indexer throws.
            UretimEmriRotaYonetimiModel degisenOperasyon = RotaYonetimiDataSource[index];
            bool kuralaTakildimi = false;

            if (degisenOperasyon != null)
            {
                if (rotaKural != null)
                {
                    var masterKural = rotaKural.kural_master_list.FirstOrDefault(master => master.operasyon_id == degisenOperasyon.operasyon_id);
                    if (masterKural != null)
                    {
                        DateTime? maxSayacKural = null;
                        foreach (var detayKural in masterKural.kural_detay_list)
                        {
                            var sayacOperasyon = RotaYonetimiDataSource.FirstOrDefault(op => op.operasyon_id == detayKural.operasyon_id);
                            if (sayacOperasyon != null)
                            {
                                if (sayacOperasyon.bitis_tarih.HasValue)
                                {
                                    if (maxSayacKural == null || sayacOperasyon.bitis_tarih > maxSayacKural)
                                        maxSayacKural = sayacOperasyon.bitis_tarih;
                                }
                            }
                        }
                        if (maxSayacKural != null)
                        {
                            // With a null start this lifted comparison is false, so a null start
                            // is not clamped here.
                            if (degisenOperasyon.baslangic_tarih < maxSayacKural)
                            {
                                kuralaTakildimi = true;
                                degisenOperasyon.baslangic_tarih = maxSayacKural;
                                // A null sure counts as zero, so the end then equals the new
                                // start.
                                degisenOperasyon.bitis_tarih = maxSayacKural?.AddTicks(degisenOperasyon.sure.GetValueOrDefault());
                                Toast?.ShowInfo(Localizer["rotakuralgrubunabagliolduguicindegisiklikyaptiginizoperasyonunbaslangictarihikuralgrubundakioperasyonunbitistarihiolarakdegistirildi"]);
                                // The recursive call with "" runs the dependent push and the sure
                                // check for the clamped row; the return below keeps this call from
                                // repeating them.
                                await CalcRotaDateTimeFromDateInput(RotaYonetimiDataSource.IndexOf(degisenOperasyon), "");
                                StateHasChanged();
                                grid3?.Reload();
                                return;
                            }
                        }
                    }

                    // Pushes forward each master whose rules list this row as a detail operation.
                    DateTime? degisenBitisTarihi = degisenOperasyon.bitis_tarih;
                    if (degisenBitisTarihi != null)
                    {
                        foreach (var bagliKural in rotaKural.kural_master_list)
                        {
                            foreach (var detayKural in bagliKural.kural_detay_list)
                            {
                                if (detayKural.operasyon_id == degisenOperasyon.operasyon_id)
                                {
                                    var sayacOperasyon = RotaYonetimiDataSource.FirstOrDefault(op => op.operasyon_id == bagliKural.operasyon_id);
                                    if (sayacOperasyon != null)
                                    {
                                        // A dependent with a null start is not moved, because the
                                        // lifted comparison is false.
                                        if (sayacOperasyon.baslangic_tarih < degisenBitisTarihi)
                                        {
                                            sayacOperasyon.baslangic_tarih = degisenBitisTarihi;
                                            if (sayacOperasyon.sure.HasValue)
                                            {
                                                sayacOperasyon.bitis_tarih = sayacOperasyon.baslangic_tarih?.AddTicks(sayacOperasyon.sure.Value);
                                            }
                                            // Recursion carries the shift down the chain: each
                                            // moved master then pushes its own dependents.
                                            await CalcRotaDateTimeFromDateInput(RotaYonetimiDataSource.IndexOf(sayacOperasyon), "");
                                        }
                                    }


                                }
                            }

                        }
                    }
                    StateHasChanged();
                }

            }



            if (!kuralaTakildimi && degisenOperasyon != null)
            {
                bool kendiiciSorun = false;

                // When start passes end, the edited field wins. Example: start edited to 15:00
                // with end 14:00 makes the end 15:00, and sure then becomes 0.
                if (degisenOperasyon.baslangic_tarih > degisenOperasyon.bitis_tarih && fieldName == "baslangic_tarih")
                {
                    kendiiciSorun = true;
                    degisenOperasyon.bitis_tarih = degisenOperasyon.baslangic_tarih;
                }
                else if (degisenOperasyon.baslangic_tarih > degisenOperasyon.bitis_tarih && fieldName == "bitis_tarih")
                {
                    kendiiciSorun = true;
                    degisenOperasyon.baslangic_tarih = degisenOperasyon.bitis_tarih;
                }

                // Editing sure keeps the start and moves the end. Example: 08:00 plus three hours
                // of ticks gives 11:00.
                if (fieldName == "sure")
                {
                    kendiiciSorun = true;
                    degisenOperasyon.bitis_tarih = degisenOperasyon.baslangic_tarih?.AddTicks(degisenOperasyon.sure.GetValueOrDefault());
                }
                else
                {
                    // For any other field, sure is derived from end minus start and becomes null
                    // if either date is null.
                    var tspuretimtzmn = degisenOperasyon.bitis_tarih - degisenOperasyon.baslangic_tarih;
                    if ((tspuretimtzmn?.Ticks) != degisenOperasyon.sure)
                    {
                        kendiiciSorun = true;
                        degisenOperasyon.sure = (degisenOperasyon.bitis_tarih - degisenOperasyon.baslangic_tarih)?.Ticks;
                    }
                }

                if (kendiiciSorun)
                {
                    // The re-run with "" spreads the changed end to dependent rows; on that pass
                    // the values already agree, so it stops.
                    await CalcRotaDateTimeFromDateInput(RotaYonetimiDataSource.IndexOf(degisenOperasyon), "");
                }

            }

        }
        #endregion


        /// <summary>
        /// Edited rows replace the original item at its position; new rows are not added here, and
        /// an item not found (IndexOf −1) is ignored.
        /// </summary>
        protected virtual void RotaYonetimiGrid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            if (!e.IsNew)
            {
                UretimEmriRotaYonetimiModel updatedRotaModel = (UretimEmriRotaYonetimiModel)e.EditModel;
                int sira = RotaYonetimiDataSource.IndexOf(e.DataItem as UretimEmriRotaYonetimiModel);
                if (sira >= 0)
                {
                    RotaYonetimiDataSource[sira] = updatedRotaModel;
                }
            }
        }
        private BymSelectBox<OperasyonModel> operasyonSelectBox;
        /// <summary>
        /// Choosing a station replaces the row's operators and machines with the station's lists,
        /// dropping any earlier choices.
        /// </summary>
        protected virtual void IstasyonSelected(SelectBoxSelectingEventArgs<IstasyonModel> Istasyon, UretimEmriRotaYonetimiModel model)
        {
            if (Istasyon.Model != null)
            {
                model.operatorler = Istasyon.Model.IstOperator.Select(l => new UretimEmriRotaYonetimiOperatorModel()
                {
                    operator_adi = l.operator_adi,
                    operator_id = l.operator_id
                }).ToList();

                model.makineler = Istasyon.Model.Makineler.Select(l => new UretimEmriRotaYonetimiMakineModel()
                {
                    makine_adi = l.makine_adi,
                    makine_id = l.makine
                }).ToList();
                Toast?.ShowInfo(Localizer["satirinmakineveoperatorlerisesilenistasyonagoreguncellendi"]);
                StateHasChanged();
            }
        }
        /// <summary>
        /// Replaces the row's operators with the chosen list; an empty list clears them.
        /// </summary>
        protected virtual void OperatorSelected(UretimEmriRotaYonetimiModel model, List<OperatorModel> operlist)
        {
            model.operatorler = operlist.Select(l => new UretimEmriRotaYonetimiOperatorModel()
            {
                operator_adi = l.adi,
                operator_id = l.id
            }).ToList();
            StateHasChanged();
        }

        /// <summary>
        /// A null station returns an empty list without a request, and so does any failed or
        /// unsuccessful response.
        /// </summary>
        protected virtual List<MakineModel> GetMakineListFromIstasyon(int? istasyon)
        {
            if (istasyon != null)
            {
                var recordRequest = Api.Send<List<MakineModel>>(EndPoints.MakineGetListFromIstasyonId, ("id", istasyon.ToString()));
                if (recordRequest.Status == System.Net.HttpStatusCode.OK)
                {
                    if (recordRequest.Response?.DURUM == NUMARATOR.ISLEM_YAPILDI.GetMessage())
                    {
                        return recordRequest?.Response?.ICERIK ?? new List<MakineModel>();
                    }
                }
            }
            return new List<MakineModel>();
        }
        /// <summary>
        /// Same pattern as GetMakineListFromIstasyon, for operators.
        /// </summary>
        protected virtual List<OperatorModel> GetOperatorListFromIstasyon(int? istasyon)
        {
            if (istasyon != null)
            {
                var recordRequest = Api.Send<List<OperatorModel>>(EndPoints.OperatorGetListFromIstasyonId, ("id", istasyon.ToString()));
                if (recordRequest.Status == System.Net.HttpStatusCode.OK)
                {
                    if (recordRequest.Response?.DURUM == NUMARATOR.ISLEM_YAPILDI.GetMessage())
                    {
                        return recordRequest?.Response?.ICERIK ?? new List<OperatorModel>();
                    }
                }
            }
            return new List<OperatorModel>();
        }
        #endregion
        #region UretimMamul

        /// <summary>
        /// Adds or replaces the edited row, then recalculates product values before cost
        /// distribution, in that order.
        /// </summary>
        protected virtual async Task Grid_EditModelSavingUretimMamul(GridEditModelSavingEventArgs e)
        {
            UretimEmriMamulModel Detail = (UretimEmriMamulModel)e.EditModel;
            if (e.IsNew)
                UretimMamulDataSource.Add(Detail);
            else
                UretimMamulDataSource[UretimMamulDataSource.IndexOf(e.DataItem as UretimEmriMamulModel)] = Detail;
            CalcUretimMamul();
            CalcMamulMaliyet();
        }

        /// <summary>
        /// Defaults for new product rows only. The first row gets the first product type key, a 100
        /// cost share and the order's genel_toplam as its amount; later rows get the last type key
        /// and zero share and amount when these are unset.
        /// </summary>
        protected virtual void Grid_CustomizeEditModelUretimMamul(GridCustomizeEditModelEventArgs e)
        {
            if (e.IsNew)
            {
                UretimEmriMamulModel Detail = (UretimEmriMamulModel)e.EditModel;

                int Sira = Detail.sira_no.GetValueOrDefault();
                if (UretimMamulDataSource.Count == 0)
                {
                    var fiyatlistesi = Detail.tur ?? Constants.MamulTurleri.First().Key;
                    Detail.tur = fiyatlistesi;
                    Detail.maliyet_dagilim_orani = 100;
                    Detail.tutar = ModelObject.genel_toplam;
                }
                else
                {
                    var fiyatlistesi = Detail.tur ?? Constants.MamulTurleri.Last().Key;
                    Detail.tur = fiyatlistesi;
                    var maliyet_dagilim_orani = Detail.maliyet_dagilim_orani ?? 0;
                    if (Detail.maliyet_dagilim_orani == null) { maliyet_dagilim_orani = 0; Detail.maliyet_dagilim_orani = maliyet_dagilim_orani; }
                    var tutar = Detail.tutar ?? 0;
                    if (Detail.tutar == null) { tutar = 0; Detail.tutar = tutar; }
                }
                // An unset sequence number becomes the highest existing one plus one. Example:
                // rows 1, 2 and 5 give 6; an empty list gives 1.
                if (Sira == 0)
                {
                    if (UretimMamulDataSource.Count > 0) Sira += UretimMamulDataSource.Max(p1 => p1.sira_no.GetValueOrDefault());
                    Sira++;
                }
                Detail.sira_no = Sira;
                // Dimensions and area or volume quantities start at zero, currency 0 with rate 1,
                // and the warehouse is the user's DepoId or 0.
                Detail.boyu = 0;
                Detail.eni = 0;
                Detail.yukseklik = 0;
                Detail.miktar_metrekare = 0;
                Detail.miktar_metrekup = 0;
                Detail.doviz_id = 0;
                Detail.doviz_kur = 1;
                Detail.ambar_id = ((CustomAuthStateProvider)authProvider)?.UserFrm?.DepoId ?? 0;
                CalcUretimMamul();
            }
        }

        /// <summary>
        /// Ignored in preview mode; index is a row index of grid, whose item is removed before
        /// totals and costs are recalculated.
        /// </summary>
        protected virtual void DeleteUretimMamul(int index)
        {
            if (PreviewMode) return;
            UretimMamulDataSource.Remove((UretimEmriMamulModel)grid?.GetDataItem(index));
            CalcUretimMamul();
            CalcMamulMaliyet();
        }

        #endregion

        private BymSelectBoxGridDataSource<CariModel, CariListModel, Cari> _cariDataSource;
        /// <summary>
        /// While null, neither Calc nor CalcRotaDateTimeFromDateInput applies any rule scheduling.
        /// </summary>
        protected OperasyonKuralModel rotaKural = null;
        protected QUAVINEXModels.Models.Api.ReceteModel selectedRecete { get; set; }
        private bool dovizkurlarChecked;
        private List<StokBirimModel> birimler;
        protected MessageBox MessageBox;
        protected ToastProvider Toast;
        protected GridView grid;
        protected GridView grid2;
        /// <summary>
        /// Reloaded after a rule clamps a route operation's dates.
        /// </summary>
        protected GridView grid3;
        protected GridView grid4;
        protected GridView grid5;
        protected GridView grid6;
        protected Client.Pages.SatisDagitim.Components.KayitBilgisi KayitBilgisi;
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
    }
}
