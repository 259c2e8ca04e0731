/*
 * Blazor tab page that shows the e-commerce marketplace integrations. On initialization it fetches
 * the marketplace list and flags each known integration whose code appears in that list as active.
 * Callbacks registered for popup selection are run in order for one selected item and then
 * discarded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Utilities;
using Microsoft.AspNetCore.Components;

namespace Client.Pages.ETicaret.Uyeler
{
    public partial class ETicaretUyeler : ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Backing field for FooterFragment, which reads and writes it directly.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        public int activeEntegration { get; set; }

        /// <summary>
        /// Generated once per component instance, so each instance has its own pair of tab ids.
        /// </summary>
        protected string TabGuid_Active = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Deactive = Client.Utilities.Extensions.GenerateGuid();

        /// <summary>
        /// Key is an ordinal; tuple items are display name, code matched against a_kod, logo path,
        /// and an active flag that starts at 0.
        /// </summary>
        public Dictionary<int, Tuple<string, string, string, int>> Entegrations { get; set; } = new Dictionary<int, Tuple<string, string, string, int>>()
        {
            { 1, Tuple.Create("Pobol", "POBOL", "/assets/images/eticaret/pobol_logo.jpg", 0) }
        };

        public string Title { get; set; } = "E-Ticaret Üyeler";

        public string Id { get; set; } = "eticaretuyeler";

        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.None;

        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

        public ITabLayoutPage Parent { get; set; }

        public Guid GUID { get; set; }

        public bool SinglePage => true;

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        public Dictionary<string, object> PageParameters { get; set; }

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }

        public bool FromPopup { get; set; }

        public void Dispose()
        {
        }

        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Each queued callback is awaited in registration order, so they run one at a time;
        /// clearing afterwards means each callback handles at most one selection.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var function in PageSelectBox_PopupSelectFunctions)
            {
                await function.Invoke(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        protected override async Task OnInitializedAsync()
        {
            await Task.Delay(0);
            Title = Localizer["eticaretuyeler"];

            var result = Api.Send<List<PazarYeriModel>>(EndPoints.PazarYeriGetList, null);
            // Only an OK status whose DURUM equals the success message updates flags; any other
            // result leaves every flag at 0.
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    // A null ICERIK is treated as an empty list.
                    foreach (var item in result.Response.ICERIK ?? new List<PazarYeriModel>())
                    {
                        if (Entegrations.Any(l => l.Value.Item2 == item.a_kod))
                        {
                            var entegration = Entegrations.First(l => l.Value.Item2 == item.a_kod);
                            // Tuples are immutable, so the entry is replaced whole: a_kod "POBOL"
                            // turns key 1 into (Pobol, POBOL, logo, 1).
                            Entegrations[entegration.Key] = Tuple.Create(entegration.Value.Item1, entegration.Value.Item2, entegration.Value.Item3, 1);
                        }
                    }
                }
            }
        }
    }
}
