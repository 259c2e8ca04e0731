/*
 * Renders the relations section of an activity card: one QuavinexTreeContent group holding two
 * page-based select boxes, one for the customer and one for the responsible staff member. Each box
 * gets its current id from Model and a ValueChanged callback that writes the picked id back into a
 * nullable int property, so the selection is stored directly on the CrmAktiviteModel passed in.
 * Both boxes receive the same PageSelectBox_PopupSelectFunctions list.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Utilities;
using Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using Starterkit._keenthemes.libs;
using Client.Components.InputGroups;
using Client.Pages.CRM.Musteri;
using Client.Pages.FinansYonetimi.Personel;

namespace Client.Pages.CRM.Aktivite.AktiviteKart
{
    public class Aktivite_Iliskiler : ComponentBase
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor {  get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api {  get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Selected ids are written straight into this object; the default instance keeps the
        /// property reads in BuildRenderTree off null when no parameter is given.
        /// </summary>
        [Parameter] public QUAVINEXModels.Models.Api.CrmAktiviteModel Model { get; set; } = new QUAVINEXModels.Models.Api.CrmAktiviteModel();
        

        /// <summary>
        /// One list instance is passed to both select boxes as PageFunctions, so anything either of
        /// them adds is visible to the other. This class only creates the list and never adds
        /// entries to it.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

        /// <summary>
        /// Sequence numbers are fixed literals the renderer uses to match frames across renders;
        /// keep them unique and ascending when adding fields.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "p-3");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row w-100");

            builder.OpenComponent<QuavinexTreeContent>(4);
            builder.AddComponentParameter(5, "Title", Localizer["iliskiler"].Value);
            builder.AddComponentParameter(6, "TreeViewOpened", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
            {
                // The current Model.cari_id is passed in, and each pick writes the new id back. A
                // null id means no customer is chosen, and NullText is the localized prompt handed
                // in for that case. No ValueExpression is passed here, unlike the inputs on the
                // general section.
                content.OpenComponent<QUAVINEXModernPageSelectBoxInput<CariListModel, CrmMusteriAra>>(8);
                content.AddComponentParameter(9, "InfoTooltip", "Alan bilgisi");
                content.AddComponentParameter(10, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                content.AddComponentParameter(11, "Label", Localizer["musteri"].Value);
                content.AddComponentParameter(12, "NullText", Localizer["musteriSeciniz"].Value);
                content.AddComponentParameter(13, "DivCssClass", "align-items-center col-12 d-flex p-2");
                content.AddComponentParameter(14, "Value", Model.cari_id);
                content.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Model.cari_id = value));
                content.CloseComponent();
                content.AddMarkupContent(16, "\r\n\r\n                ");

                // Bound the same way to Model.sorumlu_personel_id, and it shares the same
                // PageFunctions list as the customer box.
                content.OpenComponent<QUAVINEXModernPageSelectBoxInput<PersonelModel, PersonelAra>>(17);
                content.AddComponentParameter(18, "InfoTooltip", "Alan bilgisi");
                content.AddComponentParameter(19, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                content.AddComponentParameter(20, "Label", Localizer["sorumlupersonel"].Value);
                content.AddComponentParameter(21, "NullText", Localizer["personelSeciniz"].Value);
                content.AddComponentParameter(22, "DivCssClass", "align-items-center col-12 d-flex p-2");
                content.AddComponentParameter(23, "Value", Model.sorumlu_personel_id);
                content.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Model.sorumlu_personel_id = value));
                content.CloseComponent();
            }));
            builder.CloseComponent();

            // Closes the row div and then the padded div opened at the top, in reverse order.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
