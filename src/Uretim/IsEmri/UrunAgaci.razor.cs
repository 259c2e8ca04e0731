/*
 * Shows a product tree of production order rows in a popup, lets the user tick rows, and saves a
 * copy for each ticked row. Init loads the rows and the sube, fireambar and girisambar values that
 * Submit passes to every save. Ticking a row also ticks every row below it and the chain above it.
 * Rows are linked by uretim_no and master_uretim_no through GetDetay and GetMaster, while
 * unticking clears only the rows below. Submit and Close both end by opening IsEmriYonetim and
 * closing the active tab page.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Microsoft.Extensions.Localization;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Client.Components.Resources;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class UrunAgaci
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        private Client.Components.General.Popup popup { get; set; }
        private DevExpress.Blazor.DxTreeList TreeList { get; set; }
        private ToastProvider Toast { get; set; }
        private IsEmriKopya Kopya { get; set; }

        protected int sube { get; set; }
        protected int fireambar { get; set; }
        protected int girisambar { get; set; }
        public async Task Init(List<UretimEmriUrunAgaciModel> dataSource, int? sube, int? fireambar, int? girisambar)
        {
            // A null argument becomes 0. For example, sube 3 with fireambar null gives fireambar
            // 0, so the popup below stays hidden even though the data source is still replaced.
            this.sube = sube.GetValueOrDefault();
            this.fireambar = fireambar.GetValueOrDefault();
            this.girisambar = girisambar.GetValueOrDefault();
            UrunAgaciDataSource = dataSource;
            if (this.sube != 0 && this.fireambar != 0 && this.girisambar != 0)
            {
                StateHasChanged();
                await popup?.Show();
            }
        }

        protected void CheckedChanged(DevExpress.Blazor.TreeViewCheckedChangedEventArgs e)
        {

        }
        /// <summary>
        /// Selecting C, whose master is B and B's master is A, also selects A and B. Deselecting A
        /// clears B and C, but deselecting C leaves A and B selected.
        /// </summary>
        protected void OnSelectedDataItemsChanged(IReadOnlyList<object> newSelection)
        {
            // Only a change set from the tree list is handled; any other list passed in is
            // ignored.
            if (newSelection is DevExpress.Blazor.ITreeListSelectionChanges changes)
            {
                var selectedItems = changes.SelectedDataItems.Cast<UretimEmriUrunAgaciModel>();
                var deselectedItems = changes.DeselectedDataItems.Cast<UretimEmriUrunAgaciModel>();

                if (selectedItems.Any())
                {
                    foreach (var item in selectedItems)
                    {
                        if (!string.IsNullOrEmpty(item.uretim_no))
                        {
                            // A row with no children would give an empty GetDetay result, so this
                            // check only skips that call.
                            var children = UrunAgaciDataSource.Where(l => l.master_uretim_no == item.uretim_no).ToList();
                            if (children.Any())
                            {
                                var detay = GetDetay(item.uretim_no);
                                TreeList?.SelectDataItems(detay, true);
                            }
                            // Ancestors are selected even for rows that have children, so a ticked
                            // middle row pulls in both directions.
                            if (!string.IsNullOrEmpty(item.master_uretim_no))
                            {
                                var master = GetMaster(item.master_uretim_no);
                                TreeList?.SelectDataItems(master, true);
                            }
                        }
                    }
                }

                if (deselectedItems.Any())
                {
                    foreach (var item in deselectedItems)
                    {
                        if (!string.IsNullOrEmpty(item.uretim_no))
                        {
                            var children = UrunAgaciDataSource.Where(l => l.master_uretim_no == item.uretim_no).ToList();
                            if (children.Any())
                            {
                                var detay = GetDetay(item.uretim_no);
                                TreeList?.SelectDataItems(detay, false);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Collects direct children first, then recurses into each child that has its own
        /// uretim_no. For A → B → C, GetDetay("A") returns [B, C].
        /// </summary>
        private List<UretimEmriUrunAgaciModel> GetDetay(string master)
        {
            var result = new List<UretimEmriUrunAgaciModel>();
            var details = UrunAgaciDataSource.Where(l => l.master_uretim_no == master).ToList();
            result.AddRange(details);
            foreach (var detail in details)
            {
                if (!string.IsNullOrEmpty(detail.uretim_no))
                {
                    var otherdetails = GetDetay(detail.uretim_no);
                    result.AddRange(otherdetails);
                }
            }
            return result;
        }
        /// <summary>
        /// Follows master_uretim_no upward, taking the first row whose uretim_no matches at each
        /// step. Starting from "B" with B's master A, it returns [B, A].
        /// </summary>
        private List<UretimEmriUrunAgaciModel> GetMaster(string master)
        {
            var result = new List<UretimEmriUrunAgaciModel>();
            var mastery = UrunAgaciDataSource.FirstOrDefault(l => l.uretim_no == master);

            // An unknown master number ends the chain with an empty list instead of adding null.
            if (mastery == null) return [];

            result.Add(mastery);
            if (!string.IsNullOrEmpty(mastery.master_uretim_no))
            {
                var newmaster = GetMaster(mastery.master_uretim_no);
                result.AddRange(newmaster);
            }
            return result;
        }
        protected async Task Submit()
        {
            var selectedData = TreeList?.SelectedDataItems.Cast<UretimEmriUrunAgaciModel>().ToList();
            // The popup closes before any save, even when nothing is selected. In that case the
            // method ends here and does not navigate.
            await popup?.Close();
            if (selectedData != null && selectedData.Any())
            {
                await LoadingManager.Show();
                // Yields once so the loading indicator can render before the saves start.
                await Task.Delay(1);
                try
                {
                foreach (var item in selectedData)
                {
                    // Maps each selected row to the first source row with the same recete_id,
                    // recete_kodu and tur; First throws if none matches. Saves run one at a time
                    // in selection order. The finally block hides the loading indicator even when
                    // a save throws.
                    var arac = UrunAgaciDataSource.First(l => l.recete_id == item.recete_id && l.recete_kodu == item.recete_kodu && l.tur == item.tur);
                    await Kopya?.Save(arac.recete_id, arac.mamul_id, arac.uretilecek_sarf_miktari, sube, fireambar, girisambar);
                }
                }
                finally
                {
                    await LoadingManager.Hide();
                }
                Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);

                // The page changes only after all saves and the toast. IsEmriYonetim is opened
                // before the current page is closed.
                var tab = TabPageManager.GetTabLayout();
                if (tab != null)
                {
                    var page = tab.GetActivePage();
                    if (page != null)
                    {
                        await tab.OpenPage<IsEmriYonetim>();
                        await tab.ClosePage(page, true);
                    }
                }
            }
        }
        /// <summary>
        /// Leaves without saving and returns to IsEmriYonetim the same way Submit does.
        /// </summary>
        protected async Task Close()
        {
            await popup?.Close();
            var tab = TabPageManager.GetTabLayout();
            if (tab != null)
            {
                var page = tab.GetActivePage();
                if (page != null)
                {
                    await tab.OpenPage<IsEmriYonetim>();
                    await tab.ClosePage(page, true);
                }
            }
        }
        /// <summary>
        /// Holds the data behind the tree and every lookup in this class. Init replaces it as a
        /// whole.
        /// </summary>
        protected List<UretimEmriUrunAgaciModel> UrunAgaciDataSource { get; set; } = [];

        /// <summary>
        /// Writes the edited model back at the edited row's position, so later selection lookups
        /// and Submit see the new values. New rows are not added, and a row not found (index -1) is
        /// left unchanged.
        /// </summary>
        protected virtual async Task Grid_EditModelSaving(DevExpress.Blazor.TreeListEditModelSavingEventArgs e)
        {
            var arac = (UretimEmriUrunAgaciModel)e.EditModel;
            if (!e.IsNew)
            {
                var editedItem = e.DataItem as UretimEmriUrunAgaciModel;
                var index = UrunAgaciDataSource.IndexOf(editedItem);
                if (index >= 0)
                {
                    UrunAgaciDataSource[index] = arac;
                }
            }
        }
    }
}
