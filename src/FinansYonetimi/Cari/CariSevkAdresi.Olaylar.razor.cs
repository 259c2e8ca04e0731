/*
 * Loads the shipping-address list from the API into the grid and handles row selection and
 * deletion. After the first render LoadGridData picks an endpoint from the "cariid" page parameter
 * and fills DataSource. A double-click or the footer's select button goes through SelectItem,
 * which sends the row back to a popup caller when FromPopup is set and otherwise opens it in the
 * record editor. Delete asks for confirmation, calls the API with the row's a_sira and then
 * reloads the grid.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.Data.Async.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;

namespace Client.Pages.FinansYonetimi.Cari
{
    public partial class CariSevkAdresi : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Grid Methods
        protected bool loaded { get; set; }
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                // The load runs only on the first render; later renders do not fetch data again.
                this.StateHasChanged();
                this.LoadGridData();
            }
        }

        protected virtual void LoadGridData()
        {
            // With no "cariid" key, FirstOrDefault returns a default pair whose Value is null, so
            // "0" is used. A value of "15" gives 15, and a non-numeric string throws in
            // Convert.ToInt32.
            int id = Convert.ToInt32(this.PageParameters?.FirstOrDefault(l => l.Key == "cariid").Value ?? "0");

            // An id of 0 loads the general card list with no filter. Any other id loads only that
            // account's addresses through the cariID query parameter.
            if (id == 0)
            {
                RequestResultModel<List<CariAdresModel>> dataResult_ = this.Api.Send<List<CariAdresModel>>(EndPoints.CariAdresGetKartList);
                // A call counts as successful only when the HTTP status is OK and the response
                // DURUM matches the IslemSonuc message. Any other result shows an error toast and
                // leaves DataSource unchanged.
                if (dataResult_.Status == HttpStatusCode.OK)
                {
                    if (dataResult_.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXIslemDurum.IslemSonuc))
                    {
                        // A null ICERIK becomes an empty list, so the grid binds to no rows
                        // instead of null.
                        this.DataSource = dataResult_.Response?.ICERIK ?? [];
                        this.LoadingPanelVisible = false;
                        this.StateHasChanged();
                    }
                    else
                    {
                        this.Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"]} {dataResult_.Response?.MESAJ}");
                    }
                }
                else
                {
                    this.Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"]} {dataResult_.Response?.MESAJ}");
                }
            }
            else
            {
                RequestResultModel<List<CariAdresModel>> dataResult_ = this.Api.Send<List<CariAdresModel>>(EndPoints.CariAdresGetList, ("cariID", id.ToString()));
                if (dataResult_.Status == HttpStatusCode.OK)
                {
                    if (dataResult_.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXIslemDurum.IslemSonuc))
                    {
                        this.DataSource = dataResult_.Response?.ICERIK ?? [];
                        this.LoadingPanelVisible = false;
                        this.StateHasChanged();
                    }
                    else
                    {
                        this.Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"]} {dataResult_.Response?.MESAJ}");
                    }
                }
                else
                {
                    this.Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"]} {dataResult_.Response?.MESAJ}");
                }
            }
        }

        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // The row is looked up by its visible index, which matches the grid's current sort and
            // filter. Rows that are not CariAdresModel are ignored.
            CariAdresModel? theRecord = this.grid?.GetDataItem(e.VisibleIndex) as CariAdresModel;
            if (theRecord != null)
                await SelectItem(theRecord);
        }

        protected virtual async Task SelectItem(CariAdresModel model)
        {
            // In popup mode the popups close first and then the chosen model goes to the layout.
            // The return skips the editor.
            if (this.FromPopup)
            {
                TabPageLayout? layoutf = this.TabPageManager.GetTabLayout();
                if (layoutf != null)
                {
                    await layoutf.ClosePopups();
                    await layoutf.SendPopupData(model);
                }

                return;
            }

            // When no editor reference is set, the selection does nothing.
            this.CariSevkAdresiKayit?.Init(model);
        }

        protected virtual async Task ClickedDeleteButton()
        {
            // The confirmation appears before the selection is checked, so with no row selected
            // the user answers Yes and then sees the "select a row" error.
            DialogResult result = await MessageBox.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");

            if (result == DialogResult.Yes)
            {
                CariAdresModel dataItem = this.grid?.SelectedDataItem as CariAdresModel;
                if (dataItem == null)
                {
                    this.Toast?.ShowError(Localizer["silmekicinsatirseciniz"]);
                    return;
                }

                // The record is deleted by a_sira, not a_id.
                RequestResultModel<bool> dataResult_ = Api.Send<bool>(EndPoints.CariAdresDelete, ("id", dataItem.a_sira.ToString()));
                if (dataResult_.Status == HttpStatusCode.OK)
                {
                    if (dataResult_.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXIslemDurum.IslemSonuc))
                    {
                        // A true ICERIK confirms the deletion; false is reported as an error
                        // together with the server message.
                        if (dataResult_.Response?.ICERIK == true)
                            this.Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                        else
                            this.Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"]} {dataResult_.Response?.MESAJ}");
                    }
                    else
                    {
                        this.Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"]} {dataResult_.Response?.MESAJ}");
                    }
                }
                else
                {
                    this.Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"]} {dataResult_.Response?.MESAJ}");
                }

                // The reload runs after any answered delete, whether it succeeded or failed, but
                // not when no row was selected.
                this.grid?.Reload();
            }
        }
        #endregion
    }
}
