/*
 * Loads one import definition, keeps two lists in step as rows are dragged and edited, and saves
 * the whole model. OnCreatingPage fills model and copies names from detay onto kolonlar. The drop
 * handlers add, reorder and remove entries in model.detay, and the unbound-column and row-styling
 * handlers derive each kolonlar row's in-use state from whether detay holds its alan. Kaydet
 * inserts when id is 0, updates otherwise, and reports the result through Toast.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Utilities;
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Client.Pages.TestPages;

public partial class ExcelImportSablon
{
    public ToastProvider Toast { get; set; }
    protected Popup SavePopup { get; set; }
    public async Task OnCreatingPage(Components.Models.TabLayoutCreatingPageEventArgs e)
    {
        e.Parameters ??= new();
        // A missing or non-numeric id leaves id at 0, which Kaydet later treats as a new record to
        // insert.
        var _ = long.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out long id);
        var tur = e.Parameters.FirstOrDefault(p => p.Key == "tur").Value?.ToString();
        var getir = Api.Send<ExcelImportMasterModel>(Utilities.EndPoints.ExcelSablonGet, ("type", tur), ("id", id.ToString()));
        if (getir.Status == HttpStatusCode.OK)
        {
            // Only a 200 status whose DURUM equals the success message replaces model; otherwise
            // the current model stays and nothing is reported.
            if (getir.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEMBASARILI) && getir.Response != null)
            {
                // A null ICERIK gives an empty model, and tur is reapplied from the page
                // parameter.
                model = getir.Response.ICERIK ?? new();
                model.tur = tur;
                // Copies each detay name onto the kolonlar entry with the same alan: a detay row
                // with alan X and adi "Ad" renames kolonlar row X to "Ad", so both grids show the
                // same name.
                foreach (var item in model.kolonlar)
                {
                    if (model.detay.Any(f => f.alan == item.alan))
                    {
                        item.adi = model.detay.Where(f => f.alan == item.alan).FirstOrDefault().adi;
                    }
                }
                StateHasChanged();
            }
        }
    }
    protected async Task ActiveColumns_ItemsDropped(GridItemsDroppedEventArgs args)
    {
        var droppedItem = (ExcelImportDetayModel)args.DroppedItems[0];
        var targetIndex = await args.GetTargetDataSourceIndexAsync();
        if (model.detay.Any(l => l.alan == droppedItem.alan))
        {
            var containsElement = model.detay.Where(l => l.alan == droppedItem.alan).FirstOrDefault();
            // A drop of a row already in detay past the last row is ignored. With 3 rows, index 3
            // returns, while index 1 removes the row and reinserts it at 1. New rows are inserted
            // at targetIndex, including the end.
            if (targetIndex > model.detay.Count - 1)
                return;
            model.detay.Remove(containsElement);
            model.detay.Insert(targetIndex, containsElement);
        }
        else
        {
            model.detay.Insert(targetIndex, droppedItem);
        }
    }

    protected void ActiveColumns_EditModelSaving(GridEditModelSavingEventArgs e)
    {
        var editedModel = (ExcelImportDetayModel)e.EditModel;
        // The grid edits a copy, so the original DataItem is found and replaced by the edited
        // copy; if it is not found (-1), nothing changes.
        int index = model.detay.IndexOf(e.DataItem as ExcelImportDetayModel);
        if (index >= 0)
        {
            model.detay[index] = editedModel;
        }
    }

    protected void PassiveColumns_ItemsDropped(GridItemsDroppedEventArgs args)
    {
        var droppedItem = (ExcelImportDetayModel)args.DroppedItems[0];
        // Remove works by reference, so only that same object leaves detay; the adi edited on the
        // left is then kept on the matching kolonlar entry.
        model.detay.Remove(droppedItem);
        var editableModel = model.kolonlar.Where(l => l.alan == droppedItem.alan).FirstOrDefault();
        if (editableModel != null)
            editableModel.adi = droppedItem.adi;
    }

    protected void PassiveColumns_CustomizeElement(GridCustomizeElementEventArgs e)
    {
        if (e.ElementType == GridElementType.DataRow)
        {
            // Rows are coloured by membership: success when detay holds the alan, danger
            // otherwise.
            string alan = (string)e.Grid.GetRowValue(e.VisibleIndex, "alan");

            if (model.detay.Any(l => l.alan == alan))
                GridHelper.ApplyCssClass(e, "success");
            else
                GridHelper.ApplyCssClass(e, "danger");
        }
    }

    protected void PassiveColumns_UnboundColumnData(GridUnboundColumnDataEventArgs e)
    {
        if (e.FieldName == "kullaniliyor_mu")
        {
            string alan = e.GetRowValue("alan").ToString();
            if (model.detay.Any(l => l.alan == alan))
                e.Value = true;
            else
                e.Value = false;
        }
    }

    protected void Kaydet()
    {
        SavePopup?.Close();
        // A zero id means the model has not been saved yet. Insert sets akpas to 1 and stores the
        // returned id, so the next Kaydet takes the update path.
        if (model.id == 0)
        {
            model.akpas = 1;
            var getir = Api.Send<int>(Utilities.EndPoints.ExcelSablonInsert, model);
            if (getir.Status == HttpStatusCode.OK)
            {
                if (getir.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEMBASARILI) && getir.Response != null)
                {
                    model.id = getir.Response.ICERIK;
                    Toast?.ShowSuccess("Başarıyla kaydedildi.");
                }
                else
                {
                    Toast?.ShowError(getir.Response?.MESAJ ?? "Bir hata oluştu.");
                }
            }
            else
            {
                // Error toasts show the server's MESAJ and fall back to a fixed text when there is
                // no response body.
                Toast?.ShowError(getir.Response?.MESAJ ?? "Bir hata oluştu.");
            }
        }
        else
        {
            var getir = Api.Send<bool>(Utilities.EndPoints.ExcelSablonUpdate, model);
            if (getir.Status == HttpStatusCode.OK)
            {
                if (getir.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEMBASARILI) && getir.Response != null)
                {
                    Toast?.ShowSuccess("Başarıyla kaydedildi.");
                }
                else
                {
                    Toast?.ShowError(getir.Response?.MESAJ ?? "Bir hata oluştu.");
                }
            }
            else
            {
                Toast?.ShowError(getir.Response?.MESAJ ?? "Bir hata oluştu.");
            }
        }
    }
}
