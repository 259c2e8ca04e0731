/*
 * Edits one production recipe on a hand-built Blazor page: a recipe tab with the produced-items
 * grid, a parameters tab, a route-operations tab, then a consumption-line grid and an info and
 * totals section shown below every tab. OnInitializedAsync reads the oid parameter to load a
 * recipe through GetById, start a new one or clear the branch, and attaches filters to the three
 * data sources that read the recipe's oid each time they run. Header fields write straight into
 * ModelObject, which SaveAsync or DoWork sends whole through Insert or Update, while grid rows are
 * saved one at a time by their EditModelSaving handlers. Route operations are added, deleted and
 * reordered around the route grid's focused row, with the server keeping the order, and the grid
 * is then rebound. ModelObject, ResponseJson and ResponseList are shared by all handlers, and the
 * MessageBox, ToastProvider and grid references only exist once rendering has captured them.
 */
using QUAVINEXModels.Api;
using QUAVINEXModels.Models.Api;
using Client.Components;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Pages.SistemAraclari;
using Client.Utilities;
using QUAVINEXModels.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using DevExpress.Blazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Forms;
using Client.Pages.Stok.Depo;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Components.Utilities;

namespace Client.Pages.Uretim.Recete
{
    public partial class ReceteKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Filled by dependency injection. Localize casts it to IStringLocalizer for every label,
        /// so the registered type has to implement that interface or each label lookup throws an
        /// InvalidCastException.
        /// </summary>
        [Inject]
        public Localizer Localizer { get; set; }
        /// <summary>
        /// One helper per page instance. It runs GetById, Insert, Update, Save, Delete and
        /// PostJson, and attaches the recete_key filters to the data sources during initialisation.
        /// </summary>
        private ApiHelper _controller = new ApiHelper();

        /// <summary>
        /// Loading a recipe replaces this object rather than changing it, so anything holding an
        /// earlier reference keeps the old model.
        /// </summary>
        ReceteModel ModelObject = new ReceteModel();

        /// <summary>
        /// Save chooses between insert and update from this parameter, not from ModelObject.oid.
        /// </summary>
        [Parameter]
        public int? oid { get; set; }
        [Parameter]
        public int? revizyon_oid { get; set; }


        [Parameter]
        public Action<List<ConfigModel>> SettingsApply { get; set; }

        /// <summary>
        /// Awaited after each successful insert or update with this page as its argument and before
        /// the grids rebind, so the host finishes its own work first. Null means no callback.
        /// </summary>
        [Parameter]
        public Func<object, Task> CRUDCallback { get; set; }


        /// <summary>
        /// Captured in BuildRenderTree. ShowMessageAsync checks it for null, so a confirmation
        /// asked for before the first render never shows and its callback never runs.
        /// </summary>
        MessageBox _messageBox;
        /// <summary>
        /// Captured in BuildRenderTree. UpdateAsync and CreateAsync call ShowToast on it without a
        /// check, so the page must have rendered before a save can succeed.
        /// </summary>
        ToastProvider _toastProvider;


        QuavinexSelectBox<CariModel> _cariSelectBox;
        QuavinexSelectBox<AmbarModel> _sarfAmbariSelectBox;
        QuavinexSelectBox<AmbarModel> _uretimdenAmbariSelectBox;
        QuavinexSelectBox<SubeModel> _subeSelectBox;
        /// <summary>
        /// Assigned only from the list-only operation select box rendered at the end of
        /// BuildRenderTree.
        /// </summary>
        QuavinexSelectBox<OperasyonModel> _operasyonSelectBox;
        /// <summary>
        /// Captured from the KayitBilgisi component rendered last in BuildRenderTree, which gets no
        /// parameters.
        /// </summary>
        Client.Pages.SatisDagitim.Components.KayitBilgisi _kayitBilgisi;
        /// <summary>
        /// While true, UpdateAsync and CreateAsync return before sending anything. It starts as
        /// false, so saves go through by default.
        /// </summary>
        bool isFormActive { get; set; } = false;


        /// <summary>
        /// Produced-items grid bound to ReceteMamulDataSource. Its reference is captured in
        /// BuildReceteTab and is rebound after a load or a save.
        /// </summary>
        GridView ReceteMamulGrid { get; set; }
        /// <summary>
        /// Consumption-line grid bound to ReceteDetDataSource. Its reference is captured in
        /// BuildReceteDetSection.
        /// </summary>
        GridView ReceteDetGrid { get; set; }
        /// <summary>
        /// Route-operation grid bound to RotaYonetimiDataSource. Its FocusedDataItem is the row
        /// that OperasyonAdd, OperasyonDelete, OperasyonUp and OperasyonDown act on.
        /// </summary>
        GridView RotaOperasyonGrid { get; set; }



        /// <summary>
        /// Typed references to the branch, warehouse and account page select boxes.
        /// OnInitializedAsync reloads a box's data only when both the wrapper and its inner
        /// SelectBox are set.
        /// </summary>
        Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput<SubeModel, SubeTanimlari> PageSelectBox_Sube;
        Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput<AmbarModel, Client.Pages.Stok.Depo.Depo> PageSelectBox_Ambar1;
        Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput<AmbarModel, Client.Pages.Stok.Depo.Depo> PageSelectBox_Ambar2;
        /// <summary>
        /// The account box uses the variant with three type arguments, which adds CariListModel as
        /// the list model type next to CariModel.
        /// </summary>
        Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput_1<CariModel, CariListModel, Cari> PageSelectBox_Cari;
        /// <summary>
        /// Starts at the first key of Constants.MaliyetTurleri, or 0 when that list is empty.
        /// </summary>
        private int MaliyetTuru { get; set; } = Constants.MaliyetTurleri.Select(x => x.Key).FirstOrDefault();

        MusteriModel selectedMusteri;


        decimal? vade { get; set; }



        /// <summary>
        /// Filled from the local storage key ReceteKodu whenever oid has a value. The code input on
        /// the recipe tab is bound to ModelObject.kod, not to this property.
        /// </summary>
        string ReceteKodu { get; set; } = "";
        /// <summary>
        /// Filled from the local storage key ReceteAciklamasi whenever oid has a value, alongside
        /// ReceteKodu.
        /// </summary>
        string ReceteAciklamasi { get; set; } = "";

        /// <summary>
        /// Endpoint names are appended directly, so the trailing slash is required.
        /// </summary>
        string apiUrl = "api/Recete/";


        /// <summary>
        /// A new Guid per page instance keeps the tab pane ids unique when several copies of this
        /// page are open, so each tab link targets its own pane.
        /// </summary>
        string TabGuid_Recete = Guid.NewGuid().ToString();

        /// <summary>
        /// Pane id of the parameters tab, also used as the href target of its header.
        /// </summary>
        string TabGuid_Parametre = Guid.NewGuid().ToString();

        /// <summary>
        /// Pane id of the route-operations tab, also used as the href target of its header.
        /// </summary>
        string TabGuid_RotaOperasyon = Guid.NewGuid().ToString();


        /// <summary>
        /// Empty. Loading happens once per instance in OnInitializedAsync, so a new oid passed to
        /// an existing instance does not reload the recipe.
        /// </summary>
        protected async override Task OnParametersSetAsync()
        {

        }

        /// <summary>
        /// Runs once per component instance in a fixed order: data sources, popup functions, the
        /// load or default chosen by oid, filter registration, then select box loads.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {

            LoadDataSources();



            // This list is handed to all four page select boxes below as PageFunctions.
            PageSelectBox_PopupSelectFunctions.Add(PageSelectBox_FunctionAsync<CariModel, CariListModel, Cari>);
            // One entry typed on AmbarModel and Depo, the same type pair that both warehouse boxes
            // in BuildBilgilerSection use.
            PageSelectBox_PopupSelectFunctions.Add(PageSelectBox_FunctionAsync<AmbarModel, Depo>);

            // Branch popup entry, matching the SubeModel and SubeTanimlari pair of the branch box.
            PageSelectBox_PopupSelectFunctions.Add(PageSelectBox_FunctionAsync<SubeModel, SubeTanimlari>);


            // oid sets the mode. With no value the defaults stay. With any value, code,
            // description and branch come from local storage first. Then a value above 0 loads
            // that recipe, 0 starts a new recipe on the stored selected branch, and a negative
            // value clears the branch.
            if (oid.HasValue)
            {
                // Read for every oid value, including the positive ones that go on to load a
                // recipe from the server.
                ReceteKodu = QUAVINEXLocalStorage.GetItem("ReceteKodu");
                ReceteAciklamasi = QUAVINEXLocalStorage.GetItem("ReceteAciklamasi");

                // After the branches below this value is kept only when a positive oid fails to
                // load: oid 0 overwrites sube_id, a negative oid clears it, and a successful load
                // replaces the whole model.
                ModelObject.sube_id = QUAVINEXLocalStorage.GetItem("ReceteKayit-GenelMerkezFirmaSubesi");


                if (oid > 0)
                {
                    // The request body carries only the recipe oid, for example 42 for oid 42.
                    JsonCrud json = new()
                    {
                        oid = oid.Value
                    };
                    // The call is not assigned. The check below reads ResponseJson, the member
                    // named by the last argument.
                    await _controller.GetObjectAsJsonResult(this, $"{apiUrl}GetById", json, "ResponseJson");

                    // A null response or a false Success leaves ModelObject with the defaults set
                    // above, and no grid is rebound.
                    if (ResponseJson?.Success == true)
                    {
                        // Replaces the whole ModelObject, so the branch read from local storage
                        // above is overwritten by the loaded recipe's value.
                        ModelObject = ResponseJson.Items.FirstOrDefault().ToJson().JsonDeserialize<ReceteModel>();

                        // Each grid is rebound after the model swap, so its rows come from a data
                        // source whose filter reads the newly loaded oid when it runs.
                        await ReceteMamulGrid?.DataBind();

                        await ReceteDetGrid?.DataBind();

                        await RotaOperasyonGrid?.DataBind();
                    }
                }
                else if (oid == 0)
                {
                    // A new recipe takes its branch from a separate key, the currently selected
                    // branch, not the head office key read above.
                    ModelObject.sube_id = QUAVINEXLocalStorage.GetItem("ReceteKayit-SeciliSube");
                }
                else
                {
                    // Any negative oid leaves the new recipe with no branch.
                    ModelObject.sube_id = null;
                }
            }


            // These lambdas read the ModelObject field when they run, not when they are
            // registered, so they see the model that replaced the default in the GetById load
            // above. A recipe with no oid filters on recete_key 0.
            _controller.AddFilterToDataSource(ReceteMamulDataSource, k =>
            {

                k.Filters.Add("recete_key", ModelObject.oid.GetValueOrDefault());

            });

            _controller.AddFilterToDataSource(ReceteDetDataSource, k =>
            {
                k.Filters.Add("recete_key", ModelObject.oid.GetValueOrDefault());
            });

            _controller.AddFilterToDataSource(RotaYonetimiDataSource, k =>
            {
                k.Filters.Add("recete_key", ModelObject.oid.GetValueOrDefault());
            });


            // Only boxes whose references are already captured are loaded. References are assigned
            // during rendering, so on first initialisation they can still be null.
            if (PageSelectBox_Sube != null && PageSelectBox_Sube.SelectBox != null)
            {
                await PageSelectBox_Sube.SelectBox.LoadData();
            }
            if (PageSelectBox_Ambar1 != null && PageSelectBox_Ambar1.SelectBox != null)
            {
                await PageSelectBox_Ambar1.SelectBox.LoadData();
            }
            if (PageSelectBox_Ambar2 != null && PageSelectBox_Ambar2.SelectBox != null)
            {
                await PageSelectBox_Ambar2.SelectBox.LoadData();
            }
            if (PageSelectBox_Cari != null && PageSelectBox_Cari.SelectBox != null)
            {
                await PageSelectBox_Cari.SelectBox.LoadData();
            }

            // Calls the synchronous base hook last. ComponentBase's own OnInitialized does
            // nothing.
            base.OnInitialized();
        }


        /// <summary>
        /// These select handlers copy the picked item's oid into the matching ModelObject field.
        /// They are async but contain no await, so each completes synchronously.
        /// </summary>
        async Task SelectedSubeSelectBox(SubeModel item)
        {
            ModelObject.sube_id = item.oid;
        }

        /// <summary>
        /// Writes the same field that the Ambar2 box and its ValueChanged write.
        /// </summary>
        async Task SelectedUretimdenAmbariSelectBox(AmbarModel item)
        {
            ModelObject.uretimden_giris_ambar = item.oid;
        }


        /// <summary>
        /// Writes fire_ambar, the same field that the Ambar1 box writes.
        /// </summary>
        async Task SelectedSarfAmbariSelectBox(AmbarModel item)
        {
            ModelObject.fire_ambar = item.oid;
        }

        /// <summary>
        /// Writes cari_id, the same field that the account box binds.
        /// </summary>
        async Task SelectedCariSelectBox(CariModel item)
        {
            ModelObject.cari_id = item.oid;
        }

        /// <summary>
        /// Wired to the Selected event of the route box in BuildRotaOperasyonTab. The rota_id it
        /// sets is used by OperasyonAdd for new operations.
        /// </summary>
        void SelectedRotaSelectBox(RotaModel item)
        {
            ModelObject.rota_id = item.oid;
        }




        /// <summary>
        /// Only oid 0 creates; a null or positive oid goes to UpdateAsync.
        /// </summary>
        async Task SaveAsync()
        {
            // The check is for exactly 0, so a null or negative oid updates here. DoWork sends
            // those cases to CreateAsync instead.
            if (oid == 0)
            {
                await CreateAsync();
            }
            else
            {
                await UpdateAsync();
            }
        }

        /// <summary>
        /// Does nothing while isFormActive is true. On success it shows the toast, lets the host
        /// react through CRUDCallback, then rebinds all three grids so they reload with the recipe
        /// filter.
        /// </summary>
        async Task UpdateAsync(bool fromLocalStorage = false)
        {
            // The flag is read only at this point, so it has to be true before the call for the
            // save to be skipped.
            if (!isFormActive)
            {

                // Sends the whole ModelObject, header fields included. The result is both assigned
                // and named by the string, with FormWaitingKey ReceteKayit passed along.
                ResponseJson = await _controller.Update(ModelObject, "ResponseJson", refSender: this, FormWaitingKey: "ReceteKayit");

                if (ResponseJson?.Success == true)
                {
                    // The success toast uses the shared save-succeeded resource text.
                    await _toastProvider.ShowToast(QUAVINEXResource.Resource.kaydetmebasarili, icon: "fas fa-exclamation-triangle");

                    if (CRUDCallback != null)
                    {
                        await CRUDCallback.Invoke(this);
                    }

                    // The rebinding runs after the callback. Each grid reloads through its data
                    // source, whose filter reads ModelObject.oid at that moment.
                    await ReceteMamulGrid?.DataBind();
                    await ReceteDetGrid?.DataBind();
                    await RotaOperasyonGrid?.DataBind();


                }

            }
        }

        /// <summary>
        /// Same sequence as UpdateAsync, with Insert in place of Update.
        /// </summary>
        async Task CreateAsync(bool fromLocalStorage = false)
        {
            if (!isFormActive)
            {

                // Same flow as UpdateAsync: the whole ModelObject is sent, and the result lands in
                // ResponseJson for the success check below.
                ResponseJson = await _controller.Insert(ModelObject, "ResponseJson", refSender: this, FormWaitingKey: "ReceteKayit");

                if (ResponseJson?.Success == true)
                {
                    // The same success toast as an update, so the user sees no difference between
                    // insert and update.
                    await _toastProvider.ShowToast(QUAVINEXResource.Resource.kaydetmebasarili, icon: "fas fa-exclamation-triangle");

                    if (CRUDCallback != null)
                    {
                        await CRUDCallback.Invoke(this);
                    }

                    // The grids reload with whatever oid ModelObject holds after the insert. A key
                    // that is still empty filters on recete_key 0.
                    await ReceteMamulGrid?.DataBind();
                    await ReceteDetGrid?.DataBind();
                    await RotaOperasyonGrid?.DataBind();


                }

            }
        }


        /// <summary>
        /// Popup selection passes a plain object; anything other than a SubeModel is ignored.
        /// </summary>
        void PageSelectBox_Sube_OnSelectFunction(object args)
        {
            if (!(args is SubeModel)) { return; }

            // Only the oid is stored. The select box's own Value binding drives what it displays.
            ModelObject.sube_id = ((SubeModel)args).oid;
        }

        void PageSelectBox_Cari_OnSelectFunction(object args)
        {
            if (!(args is CariModel)) { return; }

            // Same pattern as the branch handler, writing cari_id.
            ModelObject.cari_id = ((CariModel)args).oid;
        }



        /// <summary>
        /// Ambar1 is the consumption and scrap warehouse, stored as fire_ambar.
        /// </summary>
        void PageSelectBox_Ambar1_OnSelectFunction(object args)
        {
            if (!(args is AmbarModel)) { return; }
            ModelObject.fire_ambar = ((AmbarModel)args).oid;
        }

        /// <summary>
        /// Ambar2 is the warehouse for entries from production, stored as uretimden_giris_ambar.
        /// </summary>
        void PageSelectBox_Ambar2_OnSelectFunction(object args)
        {
            if (!(args is AmbarModel)) { return; }
            ModelObject.uretimden_giris_ambar = ((AmbarModel)args).oid;

        }




        /// <summary>
        /// Skips the message, and with it the confirmation callback, when the MessageBox has not
        /// been captured yet.
        /// </summary>
        private async Task ShowMessageAsync(decimal messageId, Func<bool, Task> onConfirmed, params object[] messageParams)
        {

            if (_messageBox != null)
            {
                // messageParams are passed through unchanged to fill the message text.
                await _messageBox.ShowMessageAsync(messageId, onConfirmed, messageParams);
            }
        }












        /// <summary>
        /// Tab layout save action. A positive oid goes through UpdateAsync, any other through
        /// CreateAsync, and the result reports whether the save succeeded.
        /// </summary>
        public async Task<bool> DoWork(object? arg = null)
        {
            // A null, zero or negative oid goes to CreateAsync here. SaveAsync sends null and
            // negative values to UpdateAsync and only 0 to CreateAsync.
            if (oid > 0)
            {
                await UpdateAsync(false);
            }
            else
            {
                await CreateAsync(false);
            }

            // Reads whatever ResponseJson holds after the call. When the save is skipped because
            // isFormActive is true, that is the result of the last earlier request.
            return ResponseJson?.Success == true;
        }

        /// <summary>
        /// UndoWork and OpenSearch both report false to the tab layout.
        /// </summary>
        public async Task<bool> UndoWork(object? arg = null)
        {
            return false;
        }

        public async Task<bool> OpenSearch(object? arg = null)
        {
            return false;
        }


        public void Dispose()
        {

        }




        #region Recete Mamul

        /// <summary>
        /// Saves a produced-item row straight to the server. ModelObject.oid.Value throws when oid
        /// is null, so the recipe must have an oid before rows can be saved here. A failed save
        /// sets e.Cancel so the grid does not commit the edit.
        /// </summary>
        async Task Grid_EditModelSavingReceteMamul(GridEditModelSavingEventArgs e)
        {
            // The edit model is the grid's working copy of the row, not the row in the data
            // source.
            var model = (ReceteMamulModel)e.EditModel;
            model.recete_key = ModelObject.oid.Value;

            // The result is kept in ResponseList, which the consumption and route savers also
            // write, so it reflects whichever grid saved last.
            ResponseList = await _controller.Save<ReceteMamulModel, ReceteMamulModel, ReceteMamulListModel>(model);

            if (ResponseList.Success == false)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Serves as CustomizeEditModel for the produced-items grid. New rows start with the
        /// current recipe key, 0 while there is no oid, and vade_miktar 1.
        /// </summary>
        async Task Grid_CustomizeEditModelReceteDet(GridCustomizeEditModelEventArgs e)
        {
            var model = (ReceteMamulModel)e.EditModel;

            model.recete_key = ModelObject.oid.GetValueOrDefault();
            model.vade_miktar = 1;
        }


        #endregion


        #region Recete Det

        /// <summary>
        /// Uses GetValueOrDefault, so a recipe with no oid sends recete_key 0 rather than throwing.
        /// A failed save cancels the grid edit.
        /// </summary>
        async Task Grid_EditModelSavingReceteDet(GridEditModelSavingEventArgs e)
        {
            var model = (ReceteDetModel)e.EditModel;
            // A recipe that has not been saved yet sends its lines with recete_key 0.
            model.recete_key = ModelObject.oid.GetValueOrDefault();

            ResponseList = await _controller.Save<ReceteDetModel, ReceteDetModel, ReceteDetListModel>(model);

            if (ResponseList.Success == false)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Serves as CustomizeEditModel for the consumption-line grid. New rows get the current
        /// recipe key, 0 while there is no oid.
        /// </summary>
        void Grid_CustomizeEditModelReceteMamul(GridCustomizeEditModelEventArgs e)
        {

            var model = (ReceteDetModel)e.EditModel;

            model.recete_key = ModelObject.oid.GetValueOrDefault();

        }

        #endregion

        #region Rota Operasyon


        /// <summary>
        /// Route rows are saved as edited. No recipe or route key is set here, so each row keeps
        /// the rota_id it already had.
        /// </summary>
        async Task Grid_EditModelSavingRotaOperasyon(GridEditModelSavingEventArgs e)
        {
            var model = (RotaYonetimiModel)e.EditModel;

            // Uses the same Save helper as the other grids, with the route management model types
            // as its type arguments.
            ResponseList = await _controller.Save<RotaYonetimiModel, RotaYonetimiModel, RotaYonetimiListModel>(model);

            if (ResponseList.Success == false)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Adds an operation just after the focused row. If the focused row's sira_no is 4, the new
        /// one is inserted as 5; with nothing focused it gets 1. rota_id falls back to 0 when no
        /// route has been chosen.
        /// </summary>
        async Task OperasyonAdd()
        {
            // The new operation is built here and inserted straight through the API, not through
            // the grid's new-row editor.
            RotaYonetimiModel rotaYonetimi = new RotaYonetimiModel();
            rotaYonetimi.rota_id = ModelObject.rota_id.GetValueOrDefault();

            if (RotaOperasyonGrid != null && RotaOperasyonGrid.FocusedDataItem != null)
            {
                rotaYonetimi.sira_no = (((RotaYonetimiModel)RotaOperasyonGrid.FocusedDataItem).sira_no.GetValueOrDefault() + 1);
            }
            else
            {
                rotaYonetimi.sira_no = 1;
            }

            // The insert comes before the renumbering. Renumbering runs only if the insert
            // succeeded and a row is still focused, and the grid is rebound either way.
            var response = await _controller.Insert(rotaYonetimi);

            // A null response counts as a failure, just like Success false.
            if (response != null && response.Success)
            {
                if (RotaOperasyonGrid != null && RotaOperasyonGrid.FocusedDataItem != null)
                {
                    // The focused row is read again after the insert has been awaited, so if the
                    // focus moved in the meantime, the renumbering starts from the row focused
                    // now.
                    var productRotaOperasyon = (RotaYonetimiModel)RotaOperasyonGrid.FocusedDataItem;

                    // Passes the focused row's position and the new object. Only the copy of the
                    // new object in this page gets the sira_no assigned by the renumbering.
                    await OperasyonSiraNoUpdating(productRotaOperasyon.sira_no.GetValueOrDefault(), rotaYonetimi);
                }
            }

            // Reloads from the server, so the grid shows the inserted row and any numbers
            // OperasyonSiraNoUpdating managed to post.
            await RotaOperasyonGrid.DataBind();
        }


        /// <summary>
        /// Asks for confirmation with message 1504 first. The delete runs only on a true answer and
        /// only if a row is focused at that moment, and then the grid reloads.
        /// </summary>
        async Task OperasyonDelete()
        {
            // Defined first and called later by the message box with the user's answer. The grid
            // and its focused row are looked up only when it runs.
            var onConfirmed = new Func<bool, Task>(async (isTrue) =>
            {
                if (isTrue == true)
                {
                    if (RotaOperasyonGrid != null)
                    {
                        var productRotaOperasyon = (RotaYonetimiModel)RotaOperasyonGrid.FocusedDataItem;

                        if (productRotaOperasyon != null)
                        {
                            ApiKeyModel apiKeyModel = new ApiKeyModel();
                            // An operation with no oid is sent with key 0.
                            apiKeyModel.oid = productRotaOperasyon.oid.GetValueOrDefault();

                            // Uses the route data source's controller URL, so the delete goes to
                            // the same controller that lists the rows.
                            await _controller.Delete(apiKeyModel, RotaYonetimiDataSource.UrlModel.ApiControllerUrl);
                            // Rebinds only after a delete. A refused confirmation leaves the grid
                            // as it was.
                            await RotaOperasyonGrid.DataBind();
                        }
                    }
                }
            });


            // Message 1504 asks for confirmation. Without a captured MessageBox nothing is shown,
            // the callback never runs and nothing is deleted.
            await ShowMessageAsync(1504, onConfirmed);
        }


        /// <summary>
        /// Sends the focused operation to the OperasyonSiraNoUp endpoint. The new order comes from
        /// the server, and the grid reloads only on success.
        /// </summary>
        async Task OperasyonUp()
        {
            // RotaOperasyonGrid is used without a check, so the grid must have rendered. With no
            // focused row the cast gives null, and that null is what gets posted.
            ResponseJson = await _controller.PostJson("api/RotaYonetimi/OperasyonSiraNoUp", (RotaYonetimiModel)RotaOperasyonGrid.FocusedDataItem, "ResponseJson");

            if (ResponseJson != null && ResponseJson.Success)
            {
                await RotaOperasyonGrid.DataBind();
            }
        }

        /// <summary>
        /// Counterpart of OperasyonUp, using the OperasyonSiraNoDown endpoint.
        /// </summary>
        async Task OperasyonDown()
        {
            // Same conditions as OperasyonUp for the grid reference and the focused row. Only the
            // endpoint differs.
            ResponseJson = await _controller.PostJson("api/RotaYonetimi/OperasyonSiraNoDown", (RotaYonetimiModel)RotaOperasyonGrid.FocusedDataItem, "ResponseJson");

            if (ResponseJson != null && ResponseJson.Success)
            {
                await RotaOperasyonGrid.DataBind();
            }
        }

        /// <summary>
        /// Renumbers the route operations after an insert, then posts every row of
        /// RotaYonetimiDataSource back to the server one at a time. Rows are compared with the new
        /// operation by reference, so it is skipped only when that same object instance is in
        /// Items.
        /// </summary>
        async Task OperasyonSiraNoUpdating(int eskiSiraNo, RotaYonetimiModel active)
        {
            // Counter for the new numbers. Each renumbered row or inserted operation raises it by
            // one before taking it.
            int siraNo = 0;
            // Makes sure the new operation is numbered only once, at the first row found above
            // eskiSiraNo.
            bool activeAtandi = false;

            if (RotaYonetimiDataSource != null)
            {
                // Walks the rows in sira_no order so the counter hands out consecutive numbers
                // from 1. Rows with no sira_no sort first and are treated as 0.
                foreach (var item in RotaYonetimiDataSource.Items.OrderBy(k => k.sira_no))
                {
                    // Example with rows 1 to 5 and eskiSiraNo 2: rows 1 and 2 stay 1 and 2, the
                    // new operation becomes 3, and the old rows 3, 4 and 5 become 4, 5 and 6.
                    if (active != item)
                    {
                        // Rows at or below the focused position close up from 1. Rows sharing a
                        // number get consecutive values, so two rows numbered 2 become 2 and 3.
                        if (item.sira_no.GetValueOrDefault() <= eskiSiraNo)
                        {
                            siraNo++;

                            item.sira_no = siraNo;
                        }
                        else if (item.sira_no.GetValueOrDefault() > eskiSiraNo)
                        {
                            // When no row is above eskiSiraNo, this branch never runs and the new
                            // operation keeps the sira_no set in OperasyonAdd. With consecutive
                            // numbers the value assigned here equals that eskiSiraNo + 1 anyway.
                            if (!activeAtandi)
                            {
                                siraNo++;
                                active.sira_no = siraNo;
                                activeAtandi = true;
                            }

                            siraNo++;
                            item.sira_no = siraNo;
                        }
                    }
                }

                // Posts in the original Items order; the sorted order above only decided the
                // numbers. The first null or failed response stops the loop, so the rows already
                // sent keep their new numbers on the server and the rest keep their old ones.
                foreach (var item in RotaYonetimiDataSource.Items)
                {
                    // Each row is posted with the number it was just given. Rows that did not
                    // change are posted as well.
                    var response = await _controller.PostJson("api/RotaYonetimi/OperasyonSiraNoGuncelleme", item, "ResponseJson");

                    if (response == null || response.Success == false)
                    {
                        // Returns without showing a message. OperasyonAdd still rebinds the grid
                        // afterwards, so the grid shows the numbers the server kept.
                        return;
                    }
                }
            }
        }

        #endregion


        /// <summary>
        /// Keeps the local and USD cost in step with the chosen cost type. Type 1 derives USD from
        /// the local amount: 3400 at a rate of 34 gives 100. Type 2 derives the local amount from
        /// USD: 100 at 34 gives 3400. Nothing changes when the source amount is zero or negative,
        /// or the type is any other value.
        /// </summary>
        void UpdateMaliyet()
        {
            // The int cost type is compared as a decimal. Only the values 1 and 2 have an effect.
            decimal malType = MaliyetTuru;

            if (malType == 1 && ModelObject.maliyet_tutar.GetValueOrDefault() > 0)
            {
                // The rate check guards the division. With no positive rate the USD amount stays
                // as it was, but the view is still refreshed.
                if (USDKur.GetValueOrDefault() > 0)
                {
                    ModelObject.maliyet_tutar_usd = (ModelObject.maliyet_tutar.GetValueOrDefault() / USDKur.GetValueOrDefault());
                }

                StateHasChanged();
            }
            else if (malType == 2 && ModelObject.maliyet_tutar_usd.GetValueOrDefault() > 0)
            {
                // There is no rate check on this side. A missing or zero USD rate turns the local
                // amount into 0, so 100 USD at rate 0 gives 0.
                ModelObject.maliyet_tutar = (ModelObject.maliyet_tutar_usd.GetValueOrDefault() * USDKur.GetValueOrDefault());

                StateHasChanged();
            }
        }


        #region Layout

        /// <summary>
        /// Hand-written render tree. Sequence numbers must stay fixed per call site so Blazor can
        /// diff one render against the next. Each helper opens its own region, which lets it
        /// restart numbering at 0 without clashing with the caller.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The outer wrapper holds only the tab header list. The tab content and the lower
            // sections are siblings that follow it.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mb-0");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-grid");
            builder.OpenElement(4, "ul");
            builder.AddAttribute(5, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");
            // Only the recipe tab starts active, matching the "show active" classes on its pane in
            // BuildReceteTab.
            AddTabHeader(builder, 6, TabGuid_Recete, Localize("recete"), true);
            AddTabHeader(builder, 7, TabGuid_Parametre, Localize("parametreler"), false);
            AddTabHeader(builder, 8, TabGuid_RotaOperasyon, Localize("rotaoperasyon"), false);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The panes are added in the same order as the headers above, and each id matches its
            // header's href.
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "tab-content");
            builder.AddAttribute(11, "id", "myTabContent");
            BuildReceteTab(builder, 12);
            BuildParametreTab(builder, 13);
            BuildRotaOperasyonTab(builder, 14);
            builder.CloseElement();

            // The consumption grid and the info section sit outside tab-content, so they stay
            // visible whichever tab is active.
            BuildReceteDetSection(builder, 15);
            BuildBilgilerSection(builder, 16);

            // These references are captured during rendering and are null until the first render
            // completes.
            builder.OpenComponent<MessageBox>(17);
            builder.AddComponentReferenceCapture(18, value => _messageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(19);
            builder.AddComponentReferenceCapture(20, value => _toastProvider = (ToastProvider)value);
            builder.CloseComponent();

            // A list-only operation box with no Value binding. Only its reference is kept, in
            // _operasyonSelectBox.
            builder.OpenComponent<QuavinexSelectBox<OperasyonModel>>(21);
            builder.AddComponentParameter(22, "ListOnly", true);
            builder.AddComponentReferenceCapture(23, value => _operasyonSelectBox = (QuavinexSelectBox<OperasyonModel>)value);
            builder.CloseComponent();

            // Rendered with no parameters. Only its reference is kept.
            builder.OpenComponent<Client.Pages.SatisDagitim.Components.KayitBilgisi>(24);
            builder.AddComponentReferenceCapture(25, value => _kayitBilgisi = (Client.Pages.SatisDagitim.Components.KayitBilgisi)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses the IStringLocalizer indexer; a missing key comes back as the key text itself.
        /// </summary>
        private string Localize(string key)
        {
            return ((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)[key];
        }

        private void AddTabHeader(RenderTreeBuilder builder, int sequence, string tabId, string title, bool active)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item");
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "class", active
                ? "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0 active"
                : "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
            builder.AddAttribute(4, "data-bs-toggle", "tab");
            // Bootstrap's tab plugin switches panes through data-bs-toggle and this href, which
            // must be "#" followed by the pane's id.
            builder.AddAttribute(5, "href", "#" + tabId);
            builder.AddContent(6, title);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// InfoTooltip and InputGroupType are passed only when given, so the component's own
        /// defaults apply otherwise. ValueExpression identifies the bound field, which Blazor form
        /// inputs need alongside Value and ValueChanged.
        /// </summary>
        private void AddInput<TValue>(RenderTreeBuilder builder, int sequence, string infoTooltip, string label, TValue value, Action<TValue> valueChanged, Expression<Func<TValue>> valueExpression, Client.Components.Models.InputGroupType? inputGroupType = null)
        {
            // The optional parameters keep the fixed numbers 1 and 2, so when one of them is left
            // out, the diff still matches the remaining parameters by number.
            builder.OpenComponent<QUAVINEXInput<TValue>>(sequence);
            if (infoTooltip != null)
            {
                builder.AddComponentParameter(1, "InfoTooltip", infoTooltip);
            }
            if (inputGroupType.HasValue)
            {
                builder.AddComponentParameter(2, "InputGroupType", inputGroupType.Value);
            }
            builder.AddComponentParameter(3, "Label", label);
            builder.AddComponentParameter(4, "Value", value);
            // Created with this page as the receiver, so after the setter runs the page re-renders
            // and shows the new value.
            builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<TValue>(this, valueChanged));
            builder.AddComponentParameter(6, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        private void AddReadOnlyTextBox(RenderTreeBuilder builder, int sequence, string text)
        {
            // A read-only box that only shows the string it is given, already formatted by the
            // caller.
            builder.OpenComponent<DxTextBox>(sequence);
            builder.AddComponentParameter(1, "CssClass", "form-control p-2");
            builder.AddComponentParameter(2, "Text", text);
            builder.AddComponentParameter(3, "ReadOnly", true);
            builder.CloseComponent();
        }

        /// <summary>
        /// The region keeps the inner numbering 0 to 6 independent of the sequence the caller
        /// passes.
        /// </summary>
        private void AddTotalRow(RenderTreeBuilder builder, int sequence, string labelClass, string label, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "align-items-center d-flex mb-2");
            builder.OpenElement(2, "label");
            builder.AddAttribute(3, "class", labelClass);
            builder.AddContent(4, label);
            builder.AddContent(5, " :");
            builder.CloseElement();
            AddReadOnlyTextBox(builder, 6, text);
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void BuildReceteTab(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            // The only pane that starts with "show active", so the recipe tab is the one visible
            // on first render.
            builder.AddAttribute(1, "class", "tab-pane fade show active");
            builder.AddAttribute(2, "id", TabGuid_Recete);
            builder.AddAttribute(3, "role", "tabpanel");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "card card-flush border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(6, "style", "border-start-start-radius: 0px;");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "min-w-400px me-3");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "card card-flush overflow-hidden");
            // Static markup, so this heading is not localised, unlike the labels built with
            // Localize.
            builder.AddMarkupContent(11, "<div class=\"card-header pt-5\"><h3 class=\"card-title align-items-start flex-column\"><span class=\"card-label fw-bold text-gray-900\">Reçete</span></h3></div>");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "card-body d-flex p-0 px-4");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "row w-100 mb-3");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "col");
            // Code and description bind straight to ModelObject. Each change the input raises goes
            // into the model that SaveAsync later sends whole.
            AddInput(builder, 18, "Reçete kodu", Localize("kodu"), ModelObject.kod, value => ModelObject.kod = value, () => ModelObject.kod);
            AddInput(builder, 19, "Reçete açıklaması", Localize("aciklama"), ModelObject.aciklama, value => ModelObject.aciklama = value, () => ModelObject.aciklama);
            // The special codes are double? values, shown as numeric inputs through
            // InputGroupType.Number.
            AddInput<double?>(builder, 20, "Özel kod 1", Localize("ozelkod") + " 1", ModelObject.ozel_kod1, value => ModelObject.ozel_kod1 = value, () => ModelObject.ozel_kod1, Client.Components.Models.InputGroupType.Number);
            AddInput<double?>(builder, 21, "Özel kod 2", Localize("ozelkod") + " 2", ModelObject.ozel_kod2, value => ModelObject.ozel_kod2 = value, () => ModelObject.ozel_kod2, Client.Components.Models.InputGroupType.Number);
            AddInput<double?>(builder, 22, "Özel kod 3", Localize("ozelkod") + " 3", ModelObject.ozel_kod3, value => ModelObject.ozel_kod3 = value, () => ModelObject.ozel_kod3, Client.Components.Models.InputGroupType.Number);
            // Binds akpas to a key of Constants.ProductionFilter.
            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int?>>(23);
            builder.AddComponentParameter(24, "InfoTooltip", "Üretim filtresi");
            builder.AddComponentParameter(25, "ValueFieldName", "Key");
            builder.AddComponentParameter(26, "TextFieldName", "Value");
            builder.AddComponentParameter(27, "Data", Constants.ProductionFilter);
            builder.AddComponentParameter(28, "Value", ModelObject.akpas);
            builder.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelObject.akpas = value));
            builder.AddComponentParameter(30, "ValueExpression", (Expression<Func<int?>>)(() => ModelObject.akpas));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "w-100 overflow-hidden");
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "row mx-0");
            builder.AddMarkupContent(35, "<div class=\"col-12\"><span class=\"bg-gray-300i bg-opacity-25 d-block fs-3 py-1 rounded-2 rounded-bottom-0 text-center w-100\">Mamul / Yarı Mamul Üretimleri</span></div>");
            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "col-12");
            // Produced-items grid: cell edit mode, keyboard editing that moves by row on Enter,
            // new rows added at the bottom, and no pager or validation.
            builder.OpenComponent<GridView>(38);
            builder.AddComponentParameter(39, "style", "height: 25rem;");
            builder.AddComponentParameter(40, "EditOnKeyPress", true);
            builder.AddComponentParameter(41, "EnterKeyDirection", GridEnterKeyDirection.Row);
            builder.AddComponentParameter(42, "Data", ReceteMamulDataSource);
            builder.AddComponentParameter(43, "AllowSelectRowByClick", true);
            // Row focus is off here, and clicking selects a row instead. The route grid relies on
            // focus instead.
            builder.AddComponentParameter(44, "FocusedRowEnabled", false);
            builder.AddComponentParameter(45, "AllowColumnReorder", true);
            builder.AddComponentParameter(46, "ValidationEnabled", false);
            builder.AddComponentParameter(47, "CustomCellColumns", true);
            builder.AddComponentParameter(48, "TextWrapEnabled", false);
            builder.AddComponentParameter(49, "Pager", false);
            // The handler names are crossed: CustomizeEditModel uses
            // Grid_CustomizeEditModelReceteDet and EditModelSaving uses
            // Grid_EditModelSavingReceteMamul, and both work on ReceteMamulModel.
            builder.AddComponentParameter(50, "CustomizeEditModel", EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, Grid_CustomizeEditModelReceteDet));
            builder.AddComponentParameter(51, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSavingReceteMamul));
            builder.AddComponentParameter(52, "EditNewRowPosition", GridEditNewRowPosition.Bottom);
            builder.AddComponentParameter(53, "EditMode", GridEditMode.EditCell);
            builder.AddComponentParameter(54, "Columns", new RenderFragment(ReceteMamulColumns));
            builder.AddComponentParameter(55, "DataColumnCellEditTemplate", new RenderFragment<GridDataColumnCellEditTemplateContext>(ReceteMamulCellEditTemplate));
            builder.AddComponentParameter(56, "DataColumnCellDisplayTemplate", new RenderFragment<GridDataColumnCellDisplayTemplateContext>(ReceteMamulCellDisplayTemplate));
            // Sets ReceteMamulGrid on each render, which the load and save methods use to rebind.
            builder.AddComponentReferenceCapture(57, value => ReceteMamulGrid = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void BuildParametreTab(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            // Has no "show active", so it stays hidden until its header is clicked.
            builder.AddAttribute(1, "class", "tab-pane fade");
            builder.AddAttribute(2, "id", TabGuid_Parametre);
            builder.AddAttribute(3, "role", "tabpanel");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "card card-flush border-light h-100 mx-0 p-3");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row h-100");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-lg-6 pe-lg-3 mb-4 mb-lg-0");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "card card-flush shadow-sm h-100");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "card-header pt-4");
            builder.OpenElement(14, "h3");
            builder.AddAttribute(15, "class", "card-title");
            builder.OpenElement(16, "span");
            builder.AddAttribute(17, "class", "card-label fw-bold text-gray-900 fs-4");
            builder.AddContent(18, Localize("muhasebamahsupfisikarsihesapplani"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "card-body pt-2");
            // The value type is inferred from the model property, and no tooltip is passed.
            AddInput(builder, 21, null, Localize("kodu"), ModelObject.muhasebe_mahsup_fisi_karsi_hesap_plani_kodu, value => ModelObject.muhasebe_mahsup_fisi_karsi_hesap_plani_kodu = value, () => ModelObject.muhasebe_mahsup_fisi_karsi_hesap_plani_kodu);
            builder.AddMarkupContent(22, "<div class=\"separator my-5\"></div>");
            // The numeric parameters use AddInput<int?> without an InputGroupType, so the input
            // component's default input type applies.
            AddInput<int?>(builder, 23, null, Localize("mamulmiktarhesaplamabirimi"), ModelObject.mamul_miktar_hesaplama_birimi, value => ModelObject.mamul_miktar_hesaplama_birimi = value, () => ModelObject.mamul_miktar_hesaplama_birimi);
            AddInput<int?>(builder, 24, null, Localize("etikettasarimi"), ModelObject.etiket_id, value => ModelObject.etiket_id = value, () => ModelObject.etiket_id);
            AddInput<int?>(builder, 25, null, Localize("kalitekontrol"), ModelObject.kalite_frm, value => ModelObject.kalite_frm = value, () => ModelObject.kalite_frm);
            AddInput<int?>(builder, 26, null, Localize("mamulsarfhesaplama"), ModelObject.mamul_sarf_hesaplama, value => ModelObject.mamul_sarf_hesaplama = value, () => ModelObject.mamul_sarf_hesaplama);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "col-lg-6 ps-lg-3");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "card card-flush shadow-sm h-100");
            builder.AddMarkupContent(31, "<div class=\"card-header pt-4\"><h3 class=\"card-title\"><span class=\"card-label fw-bold text-gray-900 fs-4\">Etiket Bilgileri</span></h3></div>");
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "card-body pt-2");
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "row");
            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "col-md-6 pe-md-2");
            // Ten label description fields, five per column, each bound to its own aciklama
            // property.
            AddInput(builder, 38, null, Localize("aciklama") + " 1", ModelObject.aciklama1, value => ModelObject.aciklama1 = value, () => ModelObject.aciklama1);
            AddInput(builder, 39, null, Localize("aciklama") + " 2", ModelObject.aciklama2, value => ModelObject.aciklama2 = value, () => ModelObject.aciklama2);
            AddInput(builder, 40, null, Localize("aciklama") + " 3", ModelObject.aciklama3, value => ModelObject.aciklama3 = value, () => ModelObject.aciklama3);
            AddInput(builder, 41, null, Localize("aciklama") + " 4", ModelObject.aciklama4, value => ModelObject.aciklama4 = value, () => ModelObject.aciklama4);
            AddInput(builder, 42, null, Localize("aciklama") + " 5", ModelObject.aciklama5, value => ModelObject.aciklama5 = value, () => ModelObject.aciklama5);
            builder.CloseElement();
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "col-md-6 ps-md-2");
            AddInput(builder, 45, null, Localize("aciklama") + " 6", ModelObject.aciklama6, value => ModelObject.aciklama6 = value, () => ModelObject.aciklama6);
            AddInput(builder, 46, null, Localize("aciklama") + " 7", ModelObject.aciklama7, value => ModelObject.aciklama7 = value, () => ModelObject.aciklama7);
            AddInput(builder, 47, null, Localize("aciklama") + " 8", ModelObject.aciklama8, value => ModelObject.aciklama8 = value, () => ModelObject.aciklama8);
            AddInput(builder, 48, null, Localize("aciklama") + " 9", ModelObject.aciklama9, value => ModelObject.aciklama9 = value, () => ModelObject.aciklama9);
            AddInput(builder, 49, null, Localize("aciklama") + " 10", ModelObject.aciklama10, value => ModelObject.aciklama10 = value, () => ModelObject.aciklama10);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void BuildRotaOperasyonTab(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            // Hidden at first, like the parameters pane.
            builder.AddAttribute(1, "class", "tab-pane fade");
            builder.AddAttribute(2, "id", TabGuid_RotaOperasyon);
            builder.AddAttribute(3, "role", "tabpanel");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "card card-flush border-light min-h-400px p-3");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "w-100 overflow-hidden");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row mx-0");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col-12");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "bg-gray-300i bg-opacity-25 d-block d-flex fs-3 p-2 py-3 rounded-2 rounded-bottom-0 text-center w-100 row mx-0 justify-content-start");

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "align-items-center d-flex mb-2 col-3");
            builder.AddMarkupContent(16, "<label class=\"col-5 text-end pe-2 fs-6\">Rota :</label>");
            builder.OpenComponent<QuavinexSelectBox<RotaModel>>(17);
            builder.AddComponentParameter(18, "CssClass", "d-flex p-1 form-control");
            // Both the Selected event and ValueChanged write rota_id, so either path sets the
            // route that OperasyonAdd uses for new operations.
            builder.AddComponentParameter(19, "Selected", EventCallback.Factory.Create<RotaModel>(this, SelectedRotaSelectBox));
            builder.AddComponentParameter(20, "Value", ModelObject.rota_id);
            builder.AddComponentParameter(21, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelObject.rota_id = value));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "mb-2 col-5 row justify-content-between");
            // The buttons pass no row. Each handler reads the grid's focused row itself when it
            // runs.
            builder.OpenComponent<DxButton>(24);
            builder.AddComponentParameter(25, "Text", Localize("operasyonekle"));
            builder.AddComponentParameter(26, "CssClass", "align-items-center btn btn-outline btn-outline-primary col-2 fs-9 mx-1 px-1");
            builder.AddComponentParameter(27, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OperasyonAdd));
            builder.CloseComponent();
            builder.OpenComponent<DxButton>(28);
            builder.AddComponentParameter(29, "Text", Localize("operasyonsil"));
            builder.AddComponentParameter(30, "CssClass", "align-items-center btn btn-outline btn-outline-danger col-2 fs-9 mx-1 px-2");
            builder.AddComponentParameter(31, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OperasyonDelete));
            builder.CloseComponent();
            builder.OpenComponent<DxButton>(32);
            builder.AddComponentParameter(33, "CssClass", "align-items-center btn btn-outline btn-outline-primary col-1 fs-9 mx-1 px-0 d-flex");
            builder.AddComponentParameter(34, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OperasyonUp));
            // The up and down buttons have no Text. Their content comes from
            // OperasyonUpButtonContent and OperasyonDownButtonContent.
            builder.AddComponentParameter(35, "ChildContent", new RenderFragment(OperasyonUpButtonContent));
            builder.CloseComponent();
            builder.OpenComponent<DxButton>(36);
            builder.AddComponentParameter(37, "CssClass", "align-items-center btn btn-outline btn-outline-primary col-1 fs-9 mx-1 px-0 d-flex");
            builder.AddComponentParameter(38, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OperasyonDown));
            builder.AddComponentParameter(39, "ChildContent", new RenderFragment(OperasyonDownButtonContent));
            builder.CloseComponent();
            // An empty column that fills the rest of the button row.
            builder.AddMarkupContent(40, "<div class=\"col-5 mx-1\"></div>");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "col-12");
            builder.OpenComponent<GridView>(43);
            // Row focus must stay enabled, because add, delete and both order buttons act on
            // FocusedDataItem.
            builder.AddComponentParameter(44, "FocusedRowEnabled", true);
            builder.AddComponentParameter(45, "ShowFilterRow", true);
            builder.AddComponentParameter(46, "TextWrapEnabled", false);
            builder.AddComponentParameter(47, "CustomCellColumns", true);
            builder.AddComponentParameter(48, "Pager", false);
            builder.AddComponentParameter(49, "ValidationEnabled", false);
            builder.AddComponentParameter(50, "Data", RotaYonetimiDataSource);
            // Edited rows are saved through Grid_EditModelSavingRotaOperasyon, and this grid has
            // no CustomizeEditModel. New operations are created by OperasyonAdd instead.
            builder.AddComponentParameter(51, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSavingRotaOperasyon));
            builder.AddComponentParameter(52, "EditMode", GridEditMode.EditCell);
            builder.AddComponentParameter(53, "Columns", new RenderFragment(RotaOperasyonColumns));
            builder.AddComponentParameter(54, "DataColumnCellDisplayTemplate", new RenderFragment<GridDataColumnCellDisplayTemplateContext>(RotaOperasyonCellDisplayTemplate));
            builder.AddComponentParameter(55, "DataColumnCellEditTemplate", new RenderFragment<GridDataColumnCellEditTemplateContext>(RotaOperasyonCellEditTemplate));
            // The route buttons depend on this reference. OperasyonUp, OperasyonDown and the
            // rebind in OperasyonAdd use it without a check.
            builder.AddComponentReferenceCapture(56, value => RotaOperasyonGrid = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void BuildReceteDetSection(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row mt-5");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-12");
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", "bg-gray-300i bg-opacity-25 d-block fs-3 py-1 rounded-2 rounded-bottom-0 text-center w-100");
            builder.AddContent(6, Localize("sarfsatirlarihammadeyarimamulmasraf"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-12");
            builder.OpenComponent<GridView>(9);
            builder.AddComponentParameter(10, "style", "height: 30rem;");
            builder.AddComponentParameter(11, "EditOnKeyPress", true);
            builder.AddComponentParameter(12, "EnterKeyDirection", GridEnterKeyDirection.Row);
            builder.AddComponentParameter(13, "CustomCellColumns", true);
            builder.AddComponentParameter(14, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(15, "ShowFilterRow", true);
            // The only grid on the page with a row context menu.
            builder.AddComponentParameter(16, "ShowRowContextMenu", true);
            builder.AddComponentParameter(17, "TextWrapEnabled", false);
            builder.AddComponentParameter(18, "ValidationEnabled", false);
            builder.AddComponentParameter(19, "Data", ReceteDetDataSource);
            // Names are crossed here too: saving uses Grid_EditModelSavingReceteDet, while
            // CustomizeEditModel uses Grid_CustomizeEditModelReceteMamul, which fills
            // ReceteDetModel.
            builder.AddComponentParameter(20, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSavingReceteDet));
            builder.AddComponentParameter(21, "CustomizeEditModel", EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, Grid_CustomizeEditModelReceteMamul));
            builder.AddComponentParameter(22, "EditNewRowPosition", GridEditNewRowPosition.Bottom);
            builder.AddComponentParameter(23, "EditMode", GridEditMode.EditCell);
            builder.AddComponentParameter(24, "Pager", false);
            builder.AddComponentParameter(25, "Columns", new RenderFragment(ReceteDetColumns));
            builder.AddComponentParameter(26, "DataColumnCellEditTemplate", new RenderFragment<GridDataColumnCellEditTemplateContext>(ReceteDetCellEditTemplate));
            builder.AddComponentParameter(27, "DataColumnCellDisplayTemplate", new RenderFragment<GridDataColumnCellDisplayTemplateContext>(ReceteDetCellDisplayTemplate));
            // Sets ReceteDetGrid, which is rebound after a load or a save.
            builder.AddComponentReferenceCapture(28, value => ReceteDetGrid = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        private void BuildBilgilerSection(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mt-5 mx-0 row w-100 bottom-0");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-12");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "border-light card card-flush flex-row h-100 mx-0 p-3 justify-content-between");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "me-3");
            builder.AddAttribute(8, "style", "width: 60rem;");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "card card-flush overflow-hidden");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "card-header pt-5");
            builder.OpenElement(13, "h3");
            builder.AddAttribute(14, "class", "card-title align-items-start flex-column");
            builder.OpenElement(15, "span");
            builder.AddAttribute(16, "class", "card-label fw-bold text-gray-900");
            builder.AddContent(17, Localize("bilgiler"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "card-body d-flex p-0 px-4");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "row w-100 mb-3");

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "col");
            // Each page select box gets the shared PageSelectBox_PopupSelectFunctions list and
            // writes its choice back into ModelObject through ValueChanged.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<SubeModel, SubeTanimlari>>(24);
            builder.AddComponentParameter(25, "InfoTooltip", "İşlem şubesi");
            builder.AddComponentParameter(26, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(27, "Label", Localize("sube"));
            builder.AddComponentParameter(28, "HeaderText", Localize("islemsubesi"));
            builder.AddComponentParameter(29, "NullText", Localize("subeseciniz"));
            builder.AddComponentParameter(30, "GridColumns", ModernSelectBoxGridColumns.Sube());
            builder.AddComponentParameter(31, "Value", ModelObject.sube_id);
            builder.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelObject.sube_id = value));
            builder.CloseComponent();
            // Ambar1, bound to fire_ambar.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<AmbarModel, Client.Pages.Stok.Depo.Depo>>(33);
            builder.AddComponentParameter(34, "InfoTooltip", "Sarf ve fire için kullanılacak ambar");
            builder.AddComponentParameter(35, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(36, "Label", Localize("sarffireambari"));
            builder.AddComponentParameter(37, "HeaderText", Localize("depo"));
            builder.AddComponentParameter(38, "NullText", Localize("deposeciniz"));
            builder.AddComponentParameter(39, "GridColumns", ModernSelectBoxGridColumns.Ambar());
            builder.AddComponentParameter(40, "Value", ModelObject.fire_ambar);
            builder.AddComponentParameter(41, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelObject.fire_ambar = value));
            builder.CloseComponent();
            // Ambar2, bound to uretimden_giris_ambar.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<AmbarModel, Client.Pages.Stok.Depo.Depo>>(42);
            builder.AddComponentParameter(43, "InfoTooltip", "Üretimden giriş yapılacak ambar");
            builder.AddComponentParameter(44, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(45, "Label", Localize("uretimdengirisambari"));
            builder.AddComponentParameter(46, "HeaderText", Localize("depo"));
            builder.AddComponentParameter(47, "NullText", Localize("deposeciniz"));
            builder.AddComponentParameter(48, "GridColumns", ModernSelectBoxGridColumns.Ambar());
            builder.AddComponentParameter(49, "Value", ModelObject.uretimden_giris_ambar);
            builder.AddComponentParameter(50, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelObject.uretimden_giris_ambar = value));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "col");
            // The only box that gets a DevExtreme data source and has PopupModelIsTModel set to
            // false, matching its separate list model type.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput_1<CariModel, CariListModel, Cari>>(53);
            builder.AddComponentParameter(54, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(55, "Label", Localize("cari"));
            builder.AddComponentParameter(56, "InfoTooltip", Localize("tooltip_satisdagitim_satisfaturasiyeni_cari"));
            builder.AddComponentParameter(57, "HeaderText", Localize("cari"));
            builder.AddComponentParameter(58, "NullText", Localize("cariseciniz"));
            builder.AddComponentParameter(59, "PopupModelIsTModel", false);
            builder.AddComponentParameter(60, "GridColumns", ModernSelectBoxGridColumns.Cari());
            builder.AddComponentParameter(61, "DevExtremeDataSource", _cariDataSource);
            builder.AddComponentParameter(62, "Value", ModelObject.cari_id);
            builder.AddComponentParameter(63, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelObject.cari_id = value));
            builder.CloseComponent();
            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(64);
            builder.AddComponentParameter(65, "InfoTooltip", "Hammadde maliyet hesaplama yöntemi");
            builder.AddComponentParameter(66, "Label", Localize("hammaddemaliyetturu"));
            builder.AddComponentParameter(67, "ValueFieldName", "Key");
            builder.AddComponentParameter(68, "TextFieldName", "Value");
            builder.AddComponentParameter(69, "AllowUserInput", false);
            builder.AddComponentParameter(70, "Data", Constants.MaliyetTurleri);
            // Constants.MaliyetTurleri needs at least one entry, since First is used for the
            // initial text here, while MaliyetTuru's initialiser falls back to 0.
            builder.AddComponentParameter(71, "Text", Constants.MaliyetTurleri.First().Value);
            builder.AddComponentParameter(72, "Value", MaliyetTuru);
            // Changing the cost type recalculates the other currency straight away.
            builder.AddComponentParameter(73, "ValueChanged", EventCallback.Factory.Create<int>(this, value =>
            {
                MaliyetTuru = value;
                UpdateMaliyet();
            }));
            // The expression names MaliyetTuru, a page property rather than a field of
            // ModelObject, so the cost type is not part of the saved model.
            builder.AddComponentParameter(74, "ValueExpression", (Expression<Func<int>>)(() => MaliyetTuru));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(75, "div");
            builder.AddAttribute(76, "class", "me-3");
            builder.AddAttribute(77, "style", "width: 60rem;");
            builder.OpenElement(78, "div");
            builder.AddAttribute(79, "class", "card card-flush overflow-hidden");
            // Static heading, not localised.
            builder.AddMarkupContent(80, "<div class=\"card-header pt-5\"><h3 class=\"card-title align-items-start flex-column\"><span class=\"card-label fw-bold text-gray-900\">Toplamlar</span></h3></div>");
            builder.OpenElement(81, "div");
            builder.AddAttribute(82, "class", "card-body d-flex p-0 px-4");
            builder.OpenElement(83, "div");
            builder.AddAttribute(84, "class", "row w-100 mb-3");

            builder.OpenElement(85, "div");
            builder.AddAttribute(86, "class", "col");
            // Null totals show as 0, formatted with the decimal-place format returned by
            // parametreler.GetKurusHane().
            AddTotalRow(builder, 87, "col-4 text-end pe-2 ", Localize("malzemetoplami"), ModelObject.malzeme_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()));
            AddTotalRow(builder, 88, "col-4 text-end pe-2 ", Localize("masraftoplami"), ModelObject.masraf_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()));
            // The general total is shown as stored on the model. This method does not add up the
            // two totals above it.
            AddTotalRow(builder, 89, "col-4 text-end pe-2 ", Localize("geneltoplam"), ModelObject.genel_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()));
            builder.CloseElement();

            builder.OpenElement(90, "div");
            builder.AddAttribute(91, "class", "col");

            builder.OpenElement(92, "div");
            builder.AddAttribute(93, "class", "row");
            builder.OpenElement(94, "div");
            builder.AddAttribute(95, "class", "col-7");
            // An empty label keeps the USD heading over the value column and clear of the label
            // column.
            builder.AddMarkupContent(96, "<label class=\"col-4\"></label>");
            builder.OpenElement(97, "label");
            builder.AddAttribute(98, "class", "col-7 text-center");
            builder.AddContent(99, Localize("usd"));
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(100, "label");
            builder.AddAttribute(101, "class", "col-5 text-center");
            builder.AddContent(102, Localize("eur"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(103, "div");
            builder.AddAttribute(104, "class", "row");
            builder.OpenElement(105, "div");
            builder.AddAttribute(106, "class", "col-7");
            // USD total with a label. The EUR total next to it is a bare text box under the EUR
            // heading.
            AddTotalRow(builder, 107, "col-4 text-end pe-2", Localize("toplam"), ModelObject.usd_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()));
            builder.CloseElement();
            builder.OpenElement(108, "div");
            builder.AddAttribute(109, "class", "col-5");
            // Null shows as 0, with the same decimal format as the other totals.
            AddReadOnlyTextBox(builder, 110, ModelObject.euro_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(111, "div");
            builder.AddAttribute(112, "class", "row");
            builder.OpenElement(113, "div");
            builder.AddAttribute(114, "class", "col-7");
            // Exchange rates use N4, so 34.5 shows as 34.5000 with the current culture's
            // separators.
            AddTotalRow(builder, 115, "col-4 text-end pe-2", Localize("kur"), USDKur.GetValueOrDefault().ToString("N4"));
            builder.CloseElement();
            builder.OpenElement(116, "div");
            builder.AddAttribute(117, "class", "col-5");
            // EUR rate in the same N4 format, shown under the EUR heading.
            AddReadOnlyTextBox(builder, 118, EURKur.GetValueOrDefault().ToString("N4"));
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        #endregion

    }

}
