/*
 * Renders the general-information panel for a cash box record as a hand-built Blazor render tree.
 * It shows carry-over debit and carry-over credit rows, each with a date, an amount, a currency
 * and a rate input. It then shows three read-only balance boxes. Every input writes straight back
 * into the Kasa parameter through lambda setters. OnInitializedAsync sets DevirYetki once from the
 * signed-in user, and the Add* helpers read that flag on every render to lock or unlock the
 * carry-over inputs. Choosing a currency also writes that currency's rate into the matching rate
 * field.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.BaseBussinesModels;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.SistemAraclari;
using Client.Providers;
using Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.FinansYonetimi.Kasa.KasaKart
{
    public class Kasa_GenelBilgiler : ComponentBase
    {
        #region [Parameters]

        /// <summary>
        /// RenderGenelBilgiler reads this object's fields without a null check, so the parent must
        /// supply it before the first render. Edits change this object in place rather than a copy.
        /// </summary>
        [Parameter] public QUAVINEXModels.Models.Api.KasaModel Kasa { get; set; }
        [Parameter] public ITabLayoutPage page { get; set; }
        /// <summary>
        /// Handed unchanged to both currency select boxes as their PageFunctions.
        /// </summary>
        [Parameter] public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; }

        /// <summary>
        /// When true, every carry-over date, amount, currency and rate input renders read-only. It
        /// is set only in OnInitializedAsync, so it does not change after a login change while the
        /// component stays alive.
        /// </summary>
        private bool DevirYetki { get; set; }

        #endregion

        #region [Inject]

        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }



        #endregion

        #region ++++[Init Methods]++++

        protected override Task OnInitializedAsync()
        {
            // The explicit cast throws InvalidCastException unless the registered
            // AuthenticationStateProvider is a CustomAuthStateProvider.
            var UserFrm = ((CustomAuthStateProvider)authProvider).UserFrm;

            // Worked cases: no user gives true (locked), DegDevir 1 gives false (editable), and
            // DegDevir 0 or 2 gives true (locked).
            DevirYetki = UserFrm == null || UserFrm?.DegDevir != 1;

            return base.OnInitializedAsync();
        }

        #endregion

        #region ++++[Layout]++++

        /// <summary>
        /// Wraps the panel in six nested layout divs and places a QuavinexTreeContent inside them.
        /// That component is titled with the localized "genelbilgiler" text and opens expanded. The
        /// sequence numbers are fixed literals so Blazor's diff can match frames across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "w-100 overflow-hidden");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mx-0");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row mt-4 mx-2");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-flex flex-column flex-md-row gap-10");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row w-100");
            builder.OpenComponent<QuavinexTreeContent>(13);
            builder.AddAttribute(14, "Title", (string)Localizer["genelbilgiler"]);
            builder.AddAttribute(15, "TreeViewOpened", true);
            // The method group becomes a RenderFragment that QuavinexTreeContent invokes with its
            // own builder, so RenderGenelBilgiler's sequence numbers start again at 0 without
            // clashing with these.
            builder.AddAttribute(16, "ChildContent", (RenderFragment)RenderGenelBilgiler);
            builder.CloseComponent();
            // These six closes pair with the six OpenElement calls above. The component was
            // already closed, so the count must stay balanced if a wrapper is added or removed.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Emits two sibling roots. The first is a column holding a header row, a debit row and a
        /// credit row. The second is the balance strip. Each field gets a getter expression and a
        /// setter lambda over the same Kasa property, so the child input both displays and updates
        /// it.
        /// </summary>
        private void RenderGenelBilgiler(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-column justify-content-center");

            // Column headers
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "align-items-center d-flex mb-2");
            // An empty label in the col-1 slot keeps the header cells lined up above the row-label
            // column of the rows below.
            AddLabel(builder, 4, "", "col-1 text-start quavinex-default-input-text");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "w-100 d-flex p-0 d-flex justify-content-around");
            AddLabel(builder, 7, Localizer["devirtarihi"], "col-2 text-start quavinex-default-input-text");
            AddLabel(builder, 8, Localizer["devirtutari"], "col-2 text-start quavinex-default-input-text");
            AddLabel(builder, 9, Localizer["devirdovizi"], "col-2 text-start quavinex-default-input-text");
            AddLabel(builder, 10, Localizer["devirkuru"], "col-2 text-start quavinex-default-input-text");
            builder.CloseElement();
            builder.CloseElement();

            // Carry-over debit
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "align-items-center d-flex mb-2");
            // Passing a tooltip argument switches the tooltip on for this row label only; the
            // header labels pass none.
            AddLabel(builder, 13, Localizer["devirborc"], "col-1 text-start quavinex-default-input-text", "Devir Borç");
            AddDevirTarihi(builder, 14, Kasa.devir_borc_tarihi, v => Kasa.devir_borc_tarihi = v, () => Kasa.devir_borc_tarihi);
            AddDevirTutari(builder, 15, Kasa.devir_borc, v => Kasa.devir_borc = v, () => Kasa.devir_borc);
            // Two setters are passed: one stores the chosen currency id, the other overwrites
            // devir_borc_kur with the selected currency's rate. The rate input on the next line
            // then shows that rate on the following render.
            AddDevirDovizi(builder, 16, Kasa.devir_borc_doviz, v => Kasa.devir_borc_doviz = v, kur => Kasa.devir_borc_kur = kur);
            // The rate reuses the amount helper because both are double?, so it shares the
            // 10-character limit and the DevirYetki lock.
            AddDevirTutari(builder, 17, Kasa.devir_borc_kur, v => Kasa.devir_borc_kur = v, () => Kasa.devir_borc_kur);
            builder.CloseElement();

            // Carry-over credit
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "align-items-center d-flex mb-2");
            AddLabel(builder, 20, Localizer["deviralacak"], "col-1 text-start quavinex-default-input-text", "Devir Alacak");
            AddDevirTarihi(builder, 21, Kasa.devir_alacak_tarihi, v => Kasa.devir_alacak_tarihi = v, () => Kasa.devir_alacak_tarihi);
            AddDevirTutari(builder, 22, Kasa.devir_alacak, v => Kasa.devir_alacak = v, () => Kasa.devir_alacak);
            // Same wiring as the debit row, so choosing the credit currency writes into
            // devir_alacak_kur only.
            AddDevirDovizi(builder, 23, Kasa.devir_alacak_doviz, v => Kasa.devir_alacak_doviz = v, kur => Kasa.devir_alacak_kur = kur);
            AddDevirTutari(builder, 24, Kasa.devir_alacak_kur, v => Kasa.devir_alacak_kur = v, () => Kasa.devir_alacak_kur);
            builder.CloseElement();

            // Closes the column div opened at the top of this method, which makes the balance
            // strip a sibling rather than a child of it.
            builder.CloseElement();

            // Balances
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "align-items-center d-flex gap-10 justify-content-center mt-5");
            // Balances are always read-only, whatever DevirYetki is. The ValueChanged callback is
            // still wired so the input has a two-way binding shape.
            AddBakiye(builder, 27, "tooltip_finans_kasa_genelbilgiler_borcu", "borcu", Kasa.borclu_bakiye, v => Kasa.borclu_bakiye = v, () => Kasa.borclu_bakiye);
            AddBakiye(builder, 28, "tooltip_finans_kasa_genelbilgiler_alacagi", "alacagi", Kasa.alacak_bakiye, v => Kasa.alacak_bakiye = v, () => Kasa.alacak_bakiye);
            AddBakiye(builder, 29, "tooltip_finans_kasa_genelbilgiler_bakiyesi", "bakiyesi", Kasa.bakiye, v => Kasa.bakiye = v, () => Kasa.bakiye);
            builder.CloseElement();
        }

        /// <summary>
        /// Each helper wraps its output in a region, so its inner sequence numbers 0..n are scoped
        /// to that region and cannot collide with the caller's numbers. When tooltip is null,
        /// neither TooltipEnabled nor TooltipText is added, and TooltipLabel falls back to its own
        /// defaults.
        /// </summary>
        private static void AddLabel(RenderTreeBuilder builder, int sequence, string label, string cssClass, string tooltip = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TooltipLabel>(0);
            builder.AddAttribute(1, "Label", label);
            builder.AddAttribute(2, "LabelCssClass", cssClass);
            if (tooltip != null)
            {
                builder.AddAttribute(3, "TooltipEnabled", true);
                builder.AddAttribute(4, "TooltipText", tooltip);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// DateTime is not nullable here, so an empty carry-over date shows as whatever value the
        /// model holds, for example DateTime.MinValue. The visible label is hidden with d-none
        /// because the header row supplies the column title.
        /// </summary>
        private void AddDevirTarihi(RenderTreeBuilder builder, int sequence, DateTime value, Action<DateTime> setValue, Expression<Func<DateTime>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXInput<DateTime>>(0);
            builder.AddAttribute(1, "InputType", InputGroupType.DateEdit);
            builder.AddAttribute(2, "Label", "");
            builder.AddAttribute(3, "IsReadOnly", DevirYetki);
            builder.AddAttribute(4, "LabelCssClass", "d-none");
            builder.AddAttribute(5, "ContainerCssClass", "align-items-center d-flex col-2");
            builder.AddAttribute(6, "Value", value);
            // EventCallback.Factory.Create with this as the receiver makes the component re-render
            // after the child raises the change, so dependent fields show the new value.
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, setValue));
            builder.AddAttribute(8, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Used both for carry-over amounts and for exchange rates. Input is capped at 10
        /// characters, and null stays allowed so an unset amount is kept distinct from 0.
        /// </summary>
        private void AddDevirTutari(RenderTreeBuilder builder, int sequence, double? value, Action<double?> setValue, Expression<Func<double?>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXInput<double?>>(0);
            builder.AddAttribute(1, "InputType", InputGroupType.SpinEdit);
            builder.AddAttribute(2, "MaxLength", (int?)10);
            builder.AddAttribute(3, "Label", "");
            builder.AddAttribute(4, "IsReadOnly", DevirYetki);
            builder.AddAttribute(5, "LabelCssClass", "d-none");
            builder.AddAttribute(6, "Value", value);
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<double?>(this, setValue));
            builder.AddAttribute(8, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void AddDevirDovizi(RenderTreeBuilder builder, int sequence, int? value, Action<int?> setValue, Action<double?> setKur)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<DovizResultModel, DovizTanimlari>>(0);
            // Reads the selling rate from the chosen row. Example: a row with mbsatis 32.5 sets
            // the rate to 32.5, while a cleared selection (Model null) or a null mbsatis sets it
            // to 1.
            builder.AddAttribute(1, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<DovizResultModel>>(this, e => setKur(e.Model?.mbsatis ?? 1d)));
            builder.AddAttribute(2, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddAttribute(3, "IsReadOnly", DevirYetki);
            // Doviz() is called on every render, so the column definitions are rebuilt each time
            // instead of being cached.
            builder.AddAttribute(4, "GridColumns", ModernSelectBoxGridColumns.Doviz());
            builder.AddAttribute(5, "Value", value);
            builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The tooltip and label are looked up by resource key on each render, so a culture change
        /// shows up at the next render. The cap of 30 characters is wider than the 10 used for
        /// carry-over amounts.
        /// </summary>
        private void AddBakiye(RenderTreeBuilder builder, int sequence, string tooltipKey, string labelKey, double? value, Action<double?> setValue, Expression<Func<double?>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXInput<double?>>(0);
            builder.AddAttribute(1, "TooltipText", (string)Localizer[tooltipKey]);
            builder.AddAttribute(2, "InputType", InputGroupType.SpinEdit);
            builder.AddAttribute(3, "MaxLength", (int?)30);
            builder.AddAttribute(4, "Label", (string)Localizer[labelKey]);
            builder.AddAttribute(5, "ContainerCssClass", "align-items-center d-flex flex-column p-2");
            builder.AddAttribute(6, "IsReadOnly", true);
            builder.AddAttribute(7, "Value", value);
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<double?>(this, setValue));
            builder.AddAttribute(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        #endregion
    }
}
