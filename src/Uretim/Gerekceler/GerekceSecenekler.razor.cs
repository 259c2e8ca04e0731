/*
 * A popup dialog edits the choice list (secimler) of one UretimGerekceModel in a grid. Show stores
 * the model and binds DataSource to that same list object, so every add, replace or remove below
 * changes the model's list directly. Grid saves write edited rows back into the list. The keyboard
 * shortcut and the row switch first commit any open edit and drop rows whose aciklama is empty,
 * then start the next edit. Save and Close only close the popup.
 */
using QUAVINEXModels.Models.Api;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Client.Components.Resources;
using Client.Components.General;
using Client.Services;

namespace Client.Pages.Uretim.Gerekceler
{
    public partial class GerekceSecenekler : DialogComponent
    {
        private GridView? grid;
        private Popup? popup;
        protected Client.Pages.SatisDagitim.Components.KayitBilgisi? KayitBilgisi;

        /// <summary>
        /// Runs when the grid commits an edit. A new row is appended. An existing row is replaced
        /// at the position of its original data item, and only this path sets Model.Edited.
        /// </summary>
        protected virtual async Task Grid_EditModelSavingGerekceSecim(GridEditModelSavingEventArgs e)
        {
            var editModel = (UretimGerekceSecimlerModel)e.EditModel;

            if (e.IsNew)
                DataSource.Add(editModel);
            else
            {
                Model.Edited = true;
                DataSource[DataSource.IndexOf((e.DataItem as UretimGerekceSecimlerModel)!)] = editModel;
            }

            await Task.Delay(0);
        }

        protected virtual async Task KeyUpInputs(KeyboardEventArgs e)
        {
            // Shift+Enter or Insert opens a fresh row for entry.
            if ((e.Key == "Enter" && e.ShiftKey) || e.Key == "Insert")
            {
                if (grid is not null)
                {
                    // The save, cleanup and new-row steps are wrapped in BeginUpdate/EndUpdate so
                    // the grid refreshes once after all of them.
                    grid.BeginUpdate();

                    if (grid.IsEditingNewRow() || grid.IsEditing())
                        await grid.SaveChangesAsync();

                    // ToArray snapshots the matches first, so removing from DataSource does not
                    // alter the sequence being enumerated. This discards rows saved without a
                    // description.
                    foreach (UretimGerekceSecimlerModel item in DataSource.Where(p => string.IsNullOrEmpty(p.aciklama)).ToArray())
                        DataSource.Remove(item);

                    await grid.StartEditNewRowAsync();
                    grid.EndUpdate();
                }
            }
        }

        protected virtual void DeleteItem(int index)
        {
            // Maps the visible row index to its data item and removes that item from the bound
            // list.
            DataSource.Remove((UretimGerekceSecimlerModel)grid?.GetDataItem(index)!);
        }

        protected virtual async Task ChangeEditRowMamul(int visibleIndex)
        {
            if (grid is not null)
            {
                // The target item is captured before saving and cleanup. Removing empty rows can
                // shift visible indices. For example, if the user clicks row 3 and an empty row at
                // index 1 is removed, the target now sits at index 2.
                var target = grid.GetDataItem(visibleIndex);

                if (grid.IsEditingNewRow() || grid.IsEditing())
                    await grid.SaveChangesAsync();

                foreach (UretimGerekceSecimlerModel item in DataSource.Where(p => string.IsNullOrEmpty(p.aciklama)).ToArray())
                    DataSource.Remove(item);

                // Finds the target's new visible index by reference. If no match is found, the
                // index passed in is kept.
                for (int i = 0; i < grid.GetVisibleRowCount(); i++)
                {
                    if (ReferenceEquals(grid.GetDataItem(i), target))
                    {
                        visibleIndex = i;
                        break;
                    }
                }

                await grid.StartEditRowAsync(visibleIndex);
            }
        }

        protected virtual async Task Save()
        {
            // No separate write-back is needed, because the grid already edited the model's own
            // list.
            await Close();
        }

        public virtual async Task Close()
        {
            await popup?.Close()!;
        }

        public virtual async Task Show(UretimGerekceModel model)
        {
            // Model must be set before the popup renders, because grid edits and Model.Edited
            // refer to it.
            Model = model;
            DataSource = model.secimler;
            
            await popup?.Show()!;
            // The popup is opened first and WaitAsync is awaited afterwards.
            await WaitAsync();
        }

        [Inject]
        private IStringLocalizer<Resource>? Localizer { get; set; }

        [Inject]
        private Client.Components.Utilities.PermissionManager? permissionManager { get; set; }

        [Inject]
        private Client.Utilities.ModernSelectBoxGridDataSources? modernSelectBoxGridDataSources { get; set; }

        [Inject]
        private Client.Services.MessageBoxManager? messageBoxManager { get; set; }

        [Inject]
        private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider? authProvider { get; set; }

        [Inject]
        private HttpClient? HttpClient { get; set; }

        [Inject]
        private Client.Components.Utilities.TabLayoutManager? TabPageManager { get; set; }

        [Inject]
        private Client.Services.EnumService? EnumService { get; set; }

        [Inject]
        private Client.Services.DateTimeService? DateTimeService { get; set; }

        [Inject]
        private IJSRuntime? JsRuntime { get; set; }

        [Inject]
        private Client.Services.AuthStateMonitorService? AuthMonitor { get; set; }

        [Inject]
        private Client.Services.ParametreService? parametreler { get; set; }

        [Inject]
        private NavigationManager? Navigation { get; set; }

        [Inject]
        private Client.Components.Utilities.ShortcutManager? ShortcutManager { get; set; }

        [Inject]
        private Client.Services.ApiService? Api { get; set; }

        [Inject]
        private Client.Services.LoadingManager? LoadingManager { get; set; }

        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme? KTTheme { get; set; }

        /// <summary>
        /// Both properties start as empty instances so the component can render before Show is
        /// called.
        /// </summary>
        private List<UretimGerekceSecimlerModel> DataSource { get; set; } = new();
        private UretimGerekceModel Model { get; set; } = new();
    }
}
