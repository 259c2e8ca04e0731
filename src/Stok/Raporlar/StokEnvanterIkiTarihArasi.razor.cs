/*
 * Backs the filter selectors of this report page with untyped object properties that translate
 * between option lists and the id lists kept on the model. Each selected property reads by
 * filtering its option list down to the entries whose id appears in the matching model list. It
 * writes by copying the ids of a typed option list back into that model list. The model id lists
 * are the shared state: the option lists only supply the objects to display, and each accepted
 * write replaces the whole id list instead of merging into it.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.Interface;
using Client.Pages.SatisDagitim.Fatura.Raporlar;
using Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.JSInterop;

namespace Client.Pages.Stok.Raporlar
{
    public partial class StokEnvanterIkiTarihArasi : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Template that renders the tab page footer from a TabPageLayoutFooterCreatingContext,
        /// stored on the component instance.
        /// </summary>
        RenderFragment<Components.Models.TabPageLayoutFooterCreatingContext> _footerFragment;

        /// <summary>
        /// Component references kept so page logic can reach the grid, the header column settings
        /// popup and the report component directly.
        /// </summary>
        private Components.General.GridView grid { get; set; }
        private Components.General.Popup HeaderColumnSettingPopup { get; set; }
        private RaporComponent raporComponent { get; set; }

        /// <summary>
        /// Typed as object so one selector can bind to it, while the getter and setter convert
        /// between option objects and the ids stored in model.ozelkod1.
        /// </summary>
        public object selectedOzelKod1
        {
            // Builds a new List<object> on every read, so the selector sees option objects rather
            // than raw ids. Order follows OzelKod1List, not model.ozelkod1: with options of ids 1,
            // 2 and 3 and model.ozelkod1 holding [3, 1], the result is the options with ids 1 and
            // 3, in that order. An id with no matching option is left out of the result but stays
            // in the model.
            get => OzelKod1List.Where(l => model.ozelkod1.Contains(l.id)).ToList().Cast<object>().ToList();
            // Only a List<GruplarModel> passes the pattern. Null, or any other type such as the
            // List<object> the getter returns, leaves model.ozelkod1 unchanged. An accepted empty
            // list sets the filter to an empty id list, and duplicate entries produce duplicate
            // ids.
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod1 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        /// <summary>
        /// The properties for ozelkod2 through ozelkod20 repeat the pair above, each tied to its
        /// own numbered option list and model field. A change to the pattern has to be repeated in
        /// all twenty of them.
        /// </summary>
        public object selectedOzelKod2
        {
            get => OzelKod2List.Where(l => model.ozelkod2.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod2 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod3
        {
            get => OzelKod3List.Where(l => model.ozelkod3.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod3 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod4
        {
            get => OzelKod4List.Where(l => model.ozelkod4.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod4 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod5
        {
            get => OzelKod5List.Where(l => model.ozelkod5.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod5 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod6
        {
            get => OzelKod6List.Where(l => model.ozelkod6.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod6 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod7
        {
            get => OzelKod7List.Where(l => model.ozelkod7.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod7 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod8
        {
            get => OzelKod8List.Where(l => model.ozelkod8.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod8 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod9
        {
            get => OzelKod9List.Where(l => model.ozelkod9.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod9 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod10
        {
            get => OzelKod10List.Where(l => model.ozelkod10.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod10 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod11
        {
            get => OzelKod11List.Where(l => model.ozelkod11.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod11 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod12
        {
            get => OzelKod12List.Where(l => model.ozelkod12.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod12 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod13
        {
            get => OzelKod13List.Where(l => model.ozelkod13.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod13 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod14
        {
            get => OzelKod14List.Where(l => model.ozelkod14.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod14 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod15
        {
            get => OzelKod15List.Where(l => model.ozelkod15.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod15 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod16
        {
            get => OzelKod16List.Where(l => model.ozelkod16.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod16 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod17
        {
            get => OzelKod17List.Where(l => model.ozelkod17.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod17 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod18
        {
            get => OzelKod18List.Where(l => model.ozelkod18.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod18 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        public object selectedOzelKod19
        {
            get => OzelKod19List.Where(l => model.ozelkod19.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod19 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        /// <summary>
        /// Last of the numbered group; the two selectors after it use the same pattern with
        /// different option types.
        /// </summary>
        public object selectedOzelKod20
        {
            get => OzelKod20List.Where(l => model.ozelkod20.Contains(l.id)).ToList().Cast<object>().ToList();
            set { if (value as List<GruplarModel> is { } liste) model.ozelkod20 = (value as List<GruplarModel>).Select(l => l.id).ToList(); }
        }
        /// <summary>
        /// Same read and write pattern over SubeModel options, stored as ids in model.islem_subesi.
        /// </summary>
        public object selectedsubelist
        {
            get => SubeList.Where(l => model.islem_subesi.Contains(l.id)).ToList().Cast<object>().ToList();
            // The type check here is on SubeModel, so a List<GruplarModel> is ignored. Each
            // selector must be handed a list of its own option type for the write to take effect.
            set { if (value as List<SubeModel> is { } liste) model.islem_subesi = (value as List<SubeModel>).Select(l => l.id).ToList(); }
        }
        /// <summary>
        /// Same pattern again over AmbarModel options, stored as ids in model.depo.
        /// </summary>
        public object selecteddepolist
        {
            get => DepoList.Where(l => model.depo.Contains(l.id)).ToList().Cast<object>().ToList();
            // As with the other setters, a value that is not a List<AmbarModel> keeps the previous
            // model.depo ids.
            set { if (value as List<AmbarModel> is { } liste) model.depo = (value as List<AmbarModel>).Select(l => l.id).ToList(); }
        }
    }
}
