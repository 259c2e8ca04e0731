/*
 * Renders the general-information tab of a bank account card as a hand-built render tree, and
 * reads and writes every value directly on the BankaHesap parameter. OnInitializedAsync prepares
 * the state the render methods read: the account-type dictionary, the currency list from the API
 * with a leading "all" entry, and the DevirYetki flag. BuildRenderTree lays out two collapsible
 * BymTreeContent sections, filled by BuildGeneralContent and BuildBalanceContent. Those methods
 * hand each field to BuildInput, BuildCurrencySelect or BuildTooltipLabel, which wrap their markup
 * in a region so sequence numbers stay local. Each edit comes back through a ValueChanged callback
 * that assigns the matching BankaHesap property.
 */
using BYMModels.Enums;
using BYMModels.Models.Api;
using BYMModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.FinansYonetimi.Banka.BankaHesap
{
    public class BankaHesapKarti_GenelBilgiler : ComponentBase
    {
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject]
        private PermissionManager permissionManager { get; set; }
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private EnumService EnumService { get; set; }
        [Inject]
        private DateTimeService DateTimeService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private ApiService Api { get; set; }
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Every field callback assigns into this object, so a parent holding the same reference
        /// sees the edits; it defaults to an empty model when the parent passes none.
        /// </summary>
        [Parameter]
        public BYMModels.Models.Api.BankaHesapModel BankaHesap { get; set; } = new BankaHesapModel();
		/// <summary>
		/// Options for the transaction-currency combo; it starts empty, and after initialization
		/// its first entry is always the id -1 "all" item.
		/// </summary>
		List<DovizResultModel> DovizList = new List<DovizResultModel>();

		/// <summary>
		/// Maps account-type codes 1–5 to localized names; it stays null until OnInitializedAsync
		/// fills it.
		/// </summary>
		Dictionary<int, string> hesaptrDict;
		/// <summary>
		/// Passed as ReadOnly to the carry-forward inputs, so true means locked; only a signed-in
		/// user with DegDevir equal to 1 gets false.
		/// </summary>
		private bool DevirYetki { get; set; }
		/// <summary>
		/// Only the base call is awaited, so the body runs synchronously and the dictionary,
		/// currency list and flag are ready before the first render.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			hesaptrDict = new Dictionary<int, string>
			{
				{ 1, Localizer["ticarihesap"] },
				{ 2, Localizer["kredihesabi"] },
				{ 3, Localizer["kredikarti"] },
				{ 4, Localizer["yatirimhesabi"] },
				{ 5, Localizer["teminathesabi"] }
			};


			// Reads the user record from the app's own provider type; a null user falls to the
			// locked branch below.
			var user = ((Client.Providers.CustomAuthStateProvider)authProvider).UserFrm;

			if (user != null) {

				// Example: DegDevir 1 gives false, so the fields are editable; 0 or any other
				// value gives true, so they are read-only.
				DevirYetki=user.DegDevir == 1 ? false : true;
            }
			else
			{

				// Without a user, the carry-forward fields stay read-only.
				DevirYetki=true;
			}
            // Send is called without await, and its Status and Response are read at once.
            var listresult = Api.Send<List<DovizResultModel>>(Client.Utilities.EndPoints.DovizGetInfos);

			

			if (listresult.Status == System.Net.HttpStatusCode.OK)
			{

                // Both checks must pass; an OK status with a null Response, or with a DURUM other
                // than the success message, leaves DovizList empty.
                if ((listresult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success)))
                {
                    // A null ICERIK becomes an empty list, so the Insert below always has a list
                    // to work on.
                    DovizList = listresult.Response.ICERIK??new List<DovizResultModel>();
                }

			}

			// Runs on every path, so after a failed call the combo offers only this id -1 "all"
			// entry; index 0 keeps it first.
			DovizList.Insert(0, new DovizResultModel() { id = -1, adi = Localizer["tumu"] });
			await base.OnInitializedAsync();
		}

        /// <summary>
        /// Six nested divs wrap two BymTreeContent sections, both opened by default, and each
        /// CloseElement at the end matches one OpenElement in reverse order. Sequence numbers are
        /// fixed literals so Blazor's diff can match frames across renders.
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

            builder.OpenComponent<BymTreeContent>(13);
            builder.AddComponentParameter(14, "Title", (string)Localizer["genelbilgiler"]);
            builder.AddComponentParameter(15, "TreeViewOpened", true);
            // The method group is cast to RenderFragment, so the section calls BuildGeneralContent
            // with its own builder when it renders its child content.
            builder.AddAttribute(16, "ChildContent", (RenderFragment)BuildGeneralContent);
            builder.CloseComponent();

            // Uses the same localized title as the first section; only the child content differs.
            builder.OpenComponent<BymTreeContent>(17);
            builder.AddComponentParameter(18, "Title", (string)Localizer["genelbilgiler"]);
            builder.AddComponentParameter(19, "TreeViewOpened", true);
            builder.AddAttribute(20, "ChildContent", (RenderFragment)BuildBalanceContent);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Each BuildInput call gets its own region number (2–6) inside this div, so the inner
        /// sequence numbers 0–10 they all use never collide.
        /// </summary>
        private void BuildGeneralContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-wrap mb-2");

            // Passing null for labelCssClass, cssClass and readOnly leaves those BYMInput
            // parameters unset, so the component's own defaults apply.
            BuildInput(builder, 2, Localizer["tooltip_finans_banka_bankahesapkarti_genelbilgiler_ilgili"], InputGroupType.Text, 30, Localizer["ilgili"], null, null, null,
                BankaHesap.ilgili, v => BankaHesap.ilgili = v, () => BankaHesap.ilgili);
            BuildInput(builder, 3, Localizer["tooltip_finans_banka_bankahesapkarti_genelbilgiler_telefon"], InputGroupType.Phone, null, Localizer["telefon"], null, null, null,
                BankaHesap.tel, v => BankaHesap.tel = v, () => BankaHesap.tel);
            BuildInput(builder, 4, Localizer["tooltip_finans_banka_bankahesapkarti_genelbilgiler_gsm"], InputGroupType.Phone, 30, Localizer["gsm"], null, null, null,
                BankaHesap.gsm, v => BankaHesap.gsm = v, () => BankaHesap.gsm);
            BuildInput(builder, 5, Localizer["tooltip_finans_banka_bankahesapkarti_genelbilgiler_fax"], InputGroupType.Text, 30, Localizer["fax"], null, null, null,
                BankaHesap.fax, v => BankaHesap.fax = v, () => BankaHesap.fax);
            BuildInput(builder, 6, Localizer["tooltip_finans_banka_bankahesapkarti_genelbilgiler_bilgi"], InputGroupType.Text, 30, Localizer["bilgi"], null, null, null,
                BankaHesap.adres, v => BankaHesap.adres = v, () => BankaHesap.adres);

            // The value is a nullable int keyed by each DovizResultModel's id field, and the combo
            // accepts no free text.
            builder.OpenComponent<ComboBoxInput<DovizResultModel, int?>>(7);
            builder.AddComponentParameter(8, "InfoTooltip", (string)Localizer["tooltip_finans_banka_bankahesapkarti_genelbilgiler_islemdovizi"]);
            builder.AddComponentParameter(9, "Label", (string)Localizer["islemdovizi"]);
            builder.AddComponentParameter(10, "ValueFieldName", "id");
            builder.AddComponentParameter(11, "TextFieldName", "adi");
            builder.AddComponentParameter(12, "AllowUserInput", false);
            builder.AddComponentParameter(13, "Data", (IEnumerable<DovizResultModel>)DovizList);
            builder.AddComponentParameter(14, "Value", BankaHesap.islem_doviz);
            // Creating the callback with this as receiver makes the component re-render after each
            // change.
            builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? v) => BankaHesap.islem_doviz = v));
            builder.AddComponentParameter(16, "ValueExpression", (Expression<Func<int?>>)(() => BankaHesap.islem_doviz));
            builder.CloseComponent();

            // Unlike the currency combo, this one binds Text and TextChanged rather than Value, so
            // tur receives the string the combo reports; the integer keys appear only as
            // ValueFieldName.
            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(17);
            builder.AddComponentParameter(18, "InfoTooltip", (string)Localizer["tooltip_finans_banka_bankahesapkarti_genelbilgiler_hesapturu"]);
            builder.AddComponentParameter(19, "Label", (string)Localizer["hesapturu"]);
            builder.AddComponentParameter(20, "ValueFieldName", "Key");
            builder.AddComponentParameter(21, "TextFieldName", "Value");
            builder.AddComponentParameter(22, "AllowUserInput", false);
            // hesaptrDict is read directly here, which relies on OnInitializedAsync having filled
            // it before this render.
            builder.AddComponentParameter(23, "Data", (IEnumerable<KeyValuePair<int, string>>)hesaptrDict);
            builder.AddComponentParameter(24, "Text", BankaHesap.tur);
            builder.AddComponentParameter(25, "TextChanged", EventCallback.Factory.Create<string>(this, (string v) => BankaHesap.tur = v));
            builder.AddComponentParameter(26, "TextExpression", (Expression<Func<string>>)(() => BankaHesap.tur));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds two carry-forward rows, debt first and then credit, each with a label, date,
        /// amount, currency and rate, followed by the totals. Every carry-forward input takes
        /// DevirYetki as ReadOnly, while the totals are always read-only.
        /// </summary>
        private void BuildBalanceContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "align-items-center d-flex mb-2");
            // The label is localized, but the tooltip text is a fixed string.
            BuildTooltipLabel(builder, 2, Localizer["devirborc"], "Devir Borç");
            // The empty label is hidden by d-none because the TooltipLabel at the start of the row
            // already names it.
            BuildInput(builder, 3, null, InputGroupType.Date, null, "", "d-none", "align-items-center d-flex col-2", DevirYetki,
                BankaHesap.devir_borc_tarihi, v => BankaHesap.devir_borc_tarihi = v, () => BankaHesap.devir_borc_tarihi);
            BuildInput(builder, 4, null, InputGroupType.Decimal, 10, "", "d-none", null, DevirYetki,
                BankaHesap.devir_borc, v => BankaHesap.devir_borc = v, () => BankaHesap.devir_borc);
            // The currency select gets its read-only state from DevirYetki inside
            // BuildCurrencySelect rather than through an argument.
            BuildCurrencySelect(builder, 5, BankaHesap.devir_borc_doviz, v => BankaHesap.devir_borc_doviz = v);
            BuildInput(builder, 6, Localizer["tooltip_finans_banka_bankahesapkarti_genelbilgiler_kur"], InputGroupType.Decimal, 10, Localizer["kur"], null, null, DevirYetki,
                BankaHesap.devir_borc_kur, v => BankaHesap.devir_borc_kur = v, () => BankaHesap.devir_borc_kur);
            builder.CloseElement();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "align-items-center d-flex mb-2");
            BuildTooltipLabel(builder, 9, Localizer["deviralacak"], "Devir Alacak");
            BuildInput(builder, 10, null, InputGroupType.Date, null, "", "d-none", "align-items-center d-flex col-2", DevirYetki,
                BankaHesap.devir_alacak_tarihi, v => BankaHesap.devir_alacak_tarihi = v, () => BankaHesap.devir_alacak_tarihi);
            BuildInput(builder, 11, null, InputGroupType.Decimal, 10, "", "d-none", null, DevirYetki,
                BankaHesap.devir_alacak, v => BankaHesap.devir_alacak = v, () => BankaHesap.devir_alacak);
            BuildCurrencySelect(builder, 12, BankaHesap.devir_alacak_doviz, v => BankaHesap.devir_alacak_doviz = v);
            BuildInput(builder, 13, Localizer["tooltip_finans_banka_bankahesapkarti_genelbilgiler_kur"], InputGroupType.Decimal, 10, Localizer["kur"], null, null, DevirYetki,
                BankaHesap.devir_alacak_kur, v => BankaHesap.devir_alacak_kur = v, () => BankaHesap.devir_alacak_kur);
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "align-items-center d-flex flex-center gap-20 mt-4");
            // readOnly is true here regardless of DevirYetki, so these balances can only be shown
            // in this panel, never edited.
            BuildInput(builder, 16, Localizer["tooltip_finans_banka_bankahesapkarti_genelbilgiler_borcu"], InputGroupType.Decimal, 30, Localizer["borcu"], null, "align-items-center d-flex flex-column p-2", true,
                BankaHesap.borc_bakiye, v => BankaHesap.borc_bakiye = v, () => BankaHesap.borc_bakiye);
            BuildInput(builder, 17, Localizer["tooltip_finans_banka_bankahesapkarti_genelbilgiler_alacagi"], InputGroupType.Decimal, 30, Localizer["alacagi"], null, "align-items-center d-flex flex-column p-2", true,
                BankaHesap.alacak_bakiye, v => BankaHesap.alacak_bakiye = v, () => BankaHesap.alacak_bakiye);
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "align-items-center d-flex flex-row w-100");
            BuildInput(builder, 20, Localizer["tooltip_finans_banka_bankahesapkarti_genelbilgiler_bakiyesi"], InputGroupType.Decimal, 30, Localizer["bakiyesi"], null, "align-items-center d-flex flex-column p-2", true,
                BankaHesap.bakiye, v => BankaHesap.bakiye = v, () => BankaHesap.bakiye);
            BuildInput(builder, 21, Localizer["tooltip_finans_banka_bankahesapkarti_genelbilgiler_turu"], InputGroupType.Text, 30, Localizer["turu"], null, "align-items-center d-flex flex-column p-2", true,
                BankaHesap.bakiyetur, v => BankaHesap.bakiyetur = v, () => BankaHesap.bakiyetur);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps one TooltipLabel in a region so its inner sequence numbers 0–4 can repeat at each
        /// call site; the label sits in a fixed col-1 column.
        /// </summary>
        private void BuildTooltipLabel(RenderTreeBuilder builder, int region, string label, string tooltipText)
        {
            builder.OpenRegion(region);
            builder.OpenComponent<TooltipLabel>(0);
            builder.AddComponentParameter(1, "Label", label);
            builder.AddComponentParameter(2, "LabelCssClass", "col-1 text-start bym-default-input-text");
            builder.AddComponentParameter(3, "TooltipEnabled", true);
            builder.AddComponentParameter(4, "TooltipText", tooltipText);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a BYMSelectBoxInput with a hidden empty label and its ReadOnly state taken from
        /// DevirYetki. Unlike the transaction-currency combo, no Data parameter is passed; value
        /// and valueChanged let each row bind its own currency field.
        /// </summary>
        private void BuildCurrencySelect(RenderTreeBuilder builder, int region, int? value, Action<int?> valueChanged)
        {
            builder.OpenRegion(region);
            builder.OpenComponent<BYMSelectBoxInput<DovizResultModel>>(0);
            builder.AddComponentParameter(1, "Label", "");
            builder.AddComponentParameter(2, "LabelCssClass", "d-none");
            builder.AddComponentParameter(3, "ReadOnly", DevirYetki);
            builder.AddComponentParameter(4, "Value", value);
            builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Generic wrapper around BYMInput&lt;TValue&gt;. The region scopes sequence numbers 0–10
        /// to this call, and each optional argument is added only when non-null, so an omitted one
        /// leaves the component's default instead of overriding it with null. The sequence numbers
        /// stay fixed even when a parameter is skipped, which keeps diffing stable.
        /// </summary>
        private void BuildInput<TValue>(RenderTreeBuilder builder, int region, string tooltip, InputGroupType inputType, int? maxLength, string label, string labelCssClass, string cssClass, bool? readOnly,
            TValue value, Action<TValue> valueChanged, Expression<Func<TValue>> valueExpression)
        {
            builder.OpenRegion(region);
            builder.OpenComponent<BYMInput<TValue>>(0);
            if (tooltip != null)
                builder.AddComponentParameter(1, "InfoTooltip", tooltip);
            builder.AddComponentParameter(2, "InputGroupType", inputType);
            if (maxLength != null)
                builder.AddComponentParameter(3, "MaxLength", maxLength);
            builder.AddComponentParameter(4, "Label", label);
            if (labelCssClass != null)
                builder.AddComponentParameter(5, "LabelCssClass", labelCssClass);
            // readOnly.Value is sent only when a caller supplies true or false; the general fields
            // pass null and keep the default.
            if (readOnly != null)
                builder.AddComponentParameter(6, "ReadOnly", readOnly.Value);
            if (cssClass != null)
                builder.AddComponentParameter(7, "CssClass", cssClass);
            // Value, ValueChanged and ValueExpression are always set together. The expression lets
            // the input identify the bound model property, and the action is wrapped in an
            // EventCallback so each change re-renders this component.
            builder.AddComponentParameter(8, "Value", value);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<TValue>(this, valueChanged));
            builder.AddComponentParameter(10, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
