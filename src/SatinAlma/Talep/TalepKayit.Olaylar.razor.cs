/*
 * These are the event handlers for a request entry page. They copy a chosen master project onto
 * every detail line, ask an API to create a quote document from the request and can open that
 * document in a new tab, and keep the detail grid's list in step with edits and keyboard
 * shortcuts. The grid handlers share TalepDetDataSource. Grid_CustomizeEditModel numbers a new row
 * from the list's current maxima, and Grid_EditModelSaving then adds that row or puts it in place
 * of the old one. Grid_KeyUp saves any open edit, drops rows without an id and starts a new row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

using DevExpress.Blazor;

using Client.Components.Resources;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.External;
using QUAVINEXModels.Responses.External;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;


namespace Client.Pages.SatinAlma.Talep
{
    public partial class TalepKayit : ITabLayoutPage
    {
        protected async virtual Task MasterProjeChanged(SelectBoxSelectingEventArgs<ProjeModel> e)
        {
            // The prompt only appears when a project is selected, so clearing the selection leaves
            // the lines unchanged.
            if (e.Model != null)
            {
                var dialogResult = await MessageBox?.ShowQuestion(Localizer[nameof(Resource.satirlarinprojebilgisiguncellensinmi)], "Soru");
                if (dialogResult == DialogResult.Yes)
                {
                    foreach (var p in TalepDetDataSource)
                    {
                        // The project id is a string. A non-numeric id sets proje to null, but the
                        // description and code are still copied.
                        p.proje = int.TryParse(e.Model.id, out var proje) ? proje : null;
                        p.proje_aciklama = e.Model.aciklama;
                        p.proje_kod = e.Model.kod;
                        KalemHesapla(p);
                    }
                }
            }
        }

        protected async virtual Task BelgeOlustur()
        {
            // The request id, the request type, the chosen document type, the document number and
            // the account id all go as string pairs, and the call is awaited nowhere.
            RequestResultModel<int> result = Api.Send<int>(EndPoints.TalepTeklifOlustur, ("id", Talep.a_id.ToString()), ("tur", Talep.a_tur.ToString()), ("teklif_tur", BelgeOlusur_Tur.ToString()), ("belge_no", BelgeOlustur_FaturaBNO.ToString()), ("cari_id", BelgeOlusur_Cari.ToString()));

            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                //talep kendi içinde işlem tamamlandı bilgisi ile geliyor
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.IslemTamamlandi))
                {
                    //işlemi tamamlanan belgeye gitmek istemektedir misiniz?
                    var dialogResult = await MessageBox?.ShowQuestion(Localizer[nameof(Resource.belgeolusturuldubelgeyegitmekistermisiniz)], "Soru");
                    if (dialogResult == DialogResult.Yes)
                    {
                        TabPageLayout tabLayout = TabPageManager.GetTabLayout();
                        if (tabLayout is not null)
                        {
                            Type pageType = null;
                            // Type 38 opens the received-quote page and type 39 the given-quote
                            // page. Any other value leaves pageType null, so no page opens and the
                            // popup stays open.
                            if (BelgeOlusur_Tur == 38)
                            {
                                pageType = typeof(Client.Pages.SatinAlma.Teklifler.AlinanTekliflerYeni);
                            }
                            else if (BelgeOlusur_Tur == 39)
                            {
                                pageType = typeof(Client.Pages.SatisDagitim.Teklifler.VerilenTeklifYeni);
                            }


                            if (pageType is not null)
                            {
                                // OpenPage is generic and the page type is only known at run time,
                                // so reflection picks the overload whose only parameter is a
                                // (string, object)[] and closes it over pageType.
                                var openPageMethods = tabLayout.GetType().GetMethods()
                                        .Where(m => m.Name == "OpenPage");
                                var openPageWith1ParamMethod = openPageMethods.FirstOrDefault(l => l.GetParameters().Length == 1 && l.GetParameters()[0].ParameterType == typeof(ValueTuple<string, object>[]));
                                if (openPageWith1ParamMethod != null)
                                {
                                    var genericOpenPage = openPageWith1ParamMethod.MakeGenericMethod(pageType);
                                    (string, object)[] args = new (string, object)[] { ("id", result.Response.ICERIK), ("tur", BelgeOlusur_Tur) };
                                    await (Task)genericOpenPage.Invoke(tabLayout, new object[] { args });
                                    // The popup closes only after the page-opening task has
                                    // finished.
                                    BelgeOlusturPopup?.Close();
                                }
                            }

                        }
                    }

                }
            }
        }

        protected async virtual Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            var model = (TalepDetayModel)e.EditModel;

            if (e.IsNew)
            {
                TalepDetDataSource.Add(model);
            }
            else
            {
                // The edited copy goes into the same position the original item held in the list.
                TalepDetDataSource[TalepDetDataSource.IndexOf(e.DataItem as TalepDetayModel)] = model;
            }
        }

        protected virtual void Grid_CustomizeEditModel(GridCustomizeEditModelEventArgs e)
        {
            //EDIT MODEL TAZELENIYOR
            if (e.IsNew)
            {
                var model = (TalepDetayModel)e.EditModel;

                // Example: existing sirano values 1, 2 and 5 give a new sirano of 6. With an empty
                // list the model's own values are used, so a null sirano becomes 1.
                int sirano = model.sirano ?? 0;
                int sira = model.sira;

                if (TalepDetDataSource.Count > 0)
                    sirano = TalepDetDataSource.Select(p1 => p1.sirano).Max() ?? 0;

                sirano++;

                if (TalepDetDataSource.Count > 0)
                    sira = TalepDetDataSource.Select(p1 => p1.sira).Max();

                sira++;
                model.sira = sira;
                model.sirano = sirano;
            }
        }


        protected async virtual Task Grid_KeyUp<TList>(KeyboardEventArgs e, List<TList> dataSource, GridView grid, string idPropertyName, Type type)
        {
            // While the document is locked, the keys do nothing.
            if (BelgeKilit) return;

            await Task.Delay(1);
            // Shift+Enter or Insert both start a new row.
            if ((e.Key == "Enter" && e.ShiftKey) || e.Key == "Insert")
            {
                if (grid != null)
                {
                    // EndUpdate sits in finally so the update batch is closed even if saving or
                    // starting the new row throws.
                    grid.BeginUpdate();
                    try
                    {
                        // The open edit is saved first so the current row reaches the list before
                        // the pruning below.
                        if (grid.IsEditingNewRow() || grid.IsEditing())
                        {
                            await grid.SaveChangesAsync();
                        }

                        // If no public instance property has this name, pruning is skipped but a
                        // new row still starts.
                        var idProperty = typeof(TList).GetProperty(idPropertyName, BindingFlags.Instance | BindingFlags.Public);

                        if (idProperty is not null)
                        {
                            // Rows whose id is null or boxed zero are collected into an array
                            // first, so the list is not changed while it is being enumerated.
                            var nulls = dataSource.Where(p1 => idProperty.GetValue(p1) == null || idProperty.GetValue(p1)?.Equals(0) == true).ToArray();
                            foreach (var item in nulls)
                            {
                                dataSource.Remove(item);
                            }
                        }

                        await grid.StartEditNewRowAsync();
                    }
                    finally
                    {
                        grid.EndUpdate();
                    }
                }
            }
        }

    }
}
