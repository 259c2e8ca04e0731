/*
 * Edits a role's code, name and screen permissions. Permissions live only in rol.menuler as menu
 * id strings, where "*" stands for every screen. Yetkiler rebuilds the grid rows from the
 * permission manager's menu tree on every read, so changes to rol.menuler show without extra
 * state. YetkiDegisti and TumunuSec write a new list back to rol.menuler. Save updates the role
 * when its id is positive and inserts it otherwise.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.BaseBussinesModels.ResultModels;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using System.Net;

namespace Client.Pages.SistemAraclari
{
    /// <summary>
    /// The role editor: code, name and the menu entries the role may open (İşlem Yetkileri). A
    /// role with an id is updated, one without is added.
    /// </summary>
    public partial class Rol : ComponentBase
    {
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = null!;
        [Inject] private PermissionManager permissionManager { get; set; } = null!;
        [Inject] private ApiService Api { get; set; } = null!;

        protected MessageBox MessageBox = null!;

        protected RolModel rol { get; set; } = new RolModel();

        /// <summary>
        /// Fresh tab keys for each component instance; activeGuid holds the one shown.
        /// </summary>
        protected readonly string TabGuid_GenelBilgiler = Guid.NewGuid().ToString();
        protected readonly string TabGuid_IslemYetkileri = Guid.NewGuid().ToString();
        protected string activeGuid;

        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();

        protected class RolYetki
        {
            public string ad { get; set; }
            public string menu_id { get; set; }
            public bool yetkili { get; set; }
        }

        protected override void OnInitialized()
        {
            // Opens on the general tab unless a tab is already set.
            activeGuid ??= TabGuid_GenelBilgiler;
            // Builds the columns only once, so a repeated OnInitialized call keeps the existing
            // list.
            if (GridColumns.Count == 0)
                InitializeColumnConfigs();
        }

        protected void InitializeColumnConfigs()
        {
            var columnBuilder = new GridColumnsBuilder();
            int index = 0;
            columnBuilder.AddReadOnlyColumn(Localizer["ekran"], nameof(RolYetki.ad), index++).Width("auto");
            columnBuilder.AddCheckboxColumn(Localizer["yetkili"], nameof(RolYetki.yetkili), index++).Width("90px");
            GridColumns = columnBuilder.Build();
        }

        /// <summary>
        /// The rows are the menu's screens; a row is ticked when the role's list names its menu id
        /// (or "*", every screen).
        /// </summary>
        protected List<RolYetki> Yetkiler => Ekranlar(permissionManager.Menus)
            .Select(m => new RolYetki { ad = m.ad, menu_id = m.id.ToString(), yetkili = rol.menuler != null && (rol.menuler.Contains("*") || rol.menuler.Contains(m.id.ToString())) })
            .ToList();

        /// <summary>
        /// Walks the menu tree depth-first in menu order and yields only entries with a
        /// reflection_name. Entries without one are skipped but their submenus are still searched,
        /// and a null list is treated as empty.
        /// </summary>
        private static IEnumerable<MenuYetki> Ekranlar(IEnumerable<MenuYetki> menuler)
        {
            foreach (var menu in menuler ?? Enumerable.Empty<MenuYetki>())
            {
                if (!string.IsNullOrEmpty(menu.reflection_name))
                    yield return menu;
                foreach (var alt in Ekranlar(menu.SubMenus))
                    yield return alt;
            }
        }

        protected void YetkiDegisti(RolYetki yetki, bool yetkili)
        {
            // Starts from the rows that currently show as ticked, so a "*" list is expanded into
            // explicit ids. For example, with ["*"] and screens 1, 2 and 3, unticking 2 stores
            // ["1","3"]. Ids not in the current menu tree are dropped.
            var menuler = Yetkiler.Where(y => y.yetkili).Select(y => y.menu_id).ToList();
            // Removing before adding keeps the id from appearing twice when a ticked row is ticked
            // again.
            menuler.Remove(yetki.menu_id);
            if (yetkili)
                menuler.Add(yetki.menu_id);
            rol.menuler = menuler;
        }

        protected virtual void TumunuSec()
        {
            // A second press clears every tick when all are already ticked.
            var yetkiler = Yetkiler;
            // With no screens at all, hepsi is false, so the select-all branch runs and stores an
            // empty list.
            bool hepsi = yetkiler.Count > 0 && yetkiler.All(y => y.yetkili);
            rol.menuler = hepsi ? new List<string>() : yetkiler.Select(y => y.menu_id).ToList();
            // Switches to the permissions tab so the result of the toggle is visible.
            activeGuid = TabGuid_IslemYetkileri;
            StateHasChanged();
        }

        protected virtual async Task Save()
        {
            if (string.IsNullOrWhiteSpace(rol.kod) || string.IsNullOrWhiteSpace(rol.adi))
            {
                await MessageBox.ShowError(Localizer["kodveadibosolamaz"], "Hata");
                return;
            }

            bool basarili;
            string mesaj;
            if (rol.id > 0)
            {
                var res = Api.Send<bool>(EndPoints.RolUpdate, rol);
                basarili = res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && res.Response.ICERIK;
                mesaj = res.Response?.MESAJ;
            }
            else
            {
                var res = Api.Send<int>(EndPoints.RolInsert, rol);
                basarili = res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && res.Response.ICERIK > 0;
                if (basarili)
                    rol.id = res.Response.ICERIK;
                mesaj = res.Response?.MESAJ;
            }

            if (basarili)
                await MessageBox.ShowSuccess(Localizer["islembasariylatamamlandi"], "Başarılı");
            else
                await MessageBox.ShowError(mesaj ?? Localizer["islemtamamlanirkenhataolustu"], "Hata");
            // Redraws after either message so the new id or state is shown.
            await InvokeAsync(StateHasChanged);
        }
    }
}
