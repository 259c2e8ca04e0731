/*
 * Code-built footer bar and quick-add form for the opportunity pool page. The footer shows Kanban,
 * list and calendar buttons, with the current view highlighted, plus refresh and close. Each
 * button is a QuavinexTooltipButton emitted by FooterButonu. The quick-add form binds text inputs
 * to the Quick* fields through MetinAlani, and its three buttons call the page's confirm, detail
 * and cancel handlers.
 */
using Client.Components.General;
using Client.Components.Utilities;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.CRM.Firsat
{
    /// <summary>
    /// Görünüm seçen alt çubuk ve kolonun altındaki hızlı ekleme formu.
    /// </summary>
    public partial class FirsatHavuzu
    {
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = default!;

        // The drawer's pickers register here; a page opened from their Seç button hands its row back through this.
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            // Runs a copy of the callbacks in order. The list is cleared afterwards so a later
            // selection does not fire them again.
            foreach (var fonksiyon in PageSelectBox_PopupSelectFunctions!.ToList())
                await fonksiyon(data!);
            PageSelectBox_PopupSelectFunctions.Clear();
            await InvokeAsync(StateHasChanged);
        }

        public Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions?.Clear();
            return Task.CompletedTask;
        }

        private void SetFooterButtons()
        {
            // ViewMode is read each time the footer renders, so the highlighted button follows the
            // current view.
            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                // Sequence starts are 10 apart because FooterButonu uses seq through seq+4;
                // tighter spacing would give two buttons the same sequence numbers.
                FooterButonu(builder, 10, "Kanban", "fas fa-columns fs-4", ViewMode == FirsatGorunum.Kanban, () => { SwitchView(FirsatGorunum.Kanban); return Task.CompletedTask; });
                FooterButonu(builder, 20, "Liste", "fas fa-list fs-4", ViewMode == FirsatGorunum.Liste, () => { SwitchView(FirsatGorunum.Liste); return Task.CompletedTask; });
                FooterButonu(builder, 30, "Takvim", "fas fa-calendar fs-4", ViewMode == FirsatGorunum.Takvim, () => { SwitchView(FirsatGorunum.Takvim); return Task.CompletedTask; });
                FooterButonu(builder, 40, "Yenile", "fas fa-repeat fs-4", false, RefreshData);
                // Closes this tab through the layout, if a layout is available.
                FooterButonu(builder, 50, "Kapat", "fas fa-times fs-4", false, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                        await layout.ClosePage(this, true);
                });
                builder.CloseElement();
            };
        }

        /// <summary>
        /// Uses five consecutive sequence numbers from seq. aktif picks btn-primary for the current
        /// view and btn-light-primary for the others.
        /// </summary>
        private void FooterButonu(RenderTreeBuilder builder, int seq, string text, string icon, bool aktif, Func<Task> click)
        {
            builder.OpenComponent<QuavinexTooltipButton>(seq);
            builder.AddComponentParameter(seq + 1, "TooltipText", text);
            builder.AddComponentParameter(seq + 2, "CssClass", $"w-35px h-35px btn btn-icon {(aktif ? "btn-primary" : "btn-light-primary")} hover-elevate-up me-2");
            builder.AddComponentParameter(seq + 3, "IconCssClass", icon);
            // Creating the callback with this as receiver makes the page re-render after the click
            // handler finishes.
            builder.AddComponentParameter(seq + 4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, click));
            builder.CloseComponent();
        }

        private RenderFragment RenderQuickAddForm() => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "fh-form-grid");
            // Each field uses ten sequence numbers through MetinAlani (seq to seq+9), so fields
            // start at 10, 20, 30 and so on, and the button block starts at 60.
            MetinAlani(builder, 10, "Başlık", QuickBaslik, v => QuickBaslik = v);
            MetinAlani(builder, 20, "Müşteri / kontak", QuickKontakArama, v => QuickKontakArama = v);
            MetinAlani(builder, 30, "E-posta", QuickEmail, v => QuickEmail = v);
            MetinAlani(builder, 40, "Telefon", QuickTelefon, v => QuickTelefon = v);
            // Parsing uses the current culture. An empty or non-numeric entry sets QuickTutar to
            // null; for example, "1500" gives 1500 and "abc" gives null.
            MetinAlani(builder, 50, "Tutar", QuickTutar?.ToString(), v => QuickTutar = double.TryParse(v, out var t) ? t : null, "number");

            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "d-flex gap-2 mt-2");
            builder.OpenElement(62, "button");
            builder.AddAttribute(63, "class", "btn btn-sm btn-primary fh-quickadd-save");
            // The save button is disabled while CanSubmitQuickAdd is false.
            builder.AddAttribute(64, "disabled", !CanSubmitQuickAdd);
            builder.AddAttribute(65, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmQuickAddAsync));
            // The caption reads Güncelle in edit mode and Ekle otherwise; the same handler runs in
            // both cases.
            builder.AddContent(66, QuickEditMode ? "Güncelle" : "Ekle");
            builder.CloseElement();
            builder.OpenElement(67, "button");
            builder.AddAttribute(68, "class", "btn btn-sm btn-light fh-quickadd-detail");
            builder.AddAttribute(69, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenDrawerFromQuickAddAsync));
            builder.AddContent(70, "Detay");
            builder.CloseElement();
            builder.OpenElement(71, "button");
            builder.AddAttribute(72, "class", "btn btn-sm btn-light fh-quickadd-cancel");
            builder.AddAttribute(73, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelQuickAdd));
            builder.AddContent(74, "İptal");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// A labelled input whose value is written back through yaz on the DOM change event, which
        /// fires when the edit is committed rather than on each keystroke.
        /// </summary>
        private void MetinAlani(RenderTreeBuilder builder, int seq, string etiket, string? deger, Action<string?> yaz, string tip = "text")
        {
            builder.OpenElement(seq, "div");
            builder.AddAttribute(seq + 1, "class", "fh-form-row");
            builder.OpenElement(seq + 2, "label");
            builder.AddContent(seq + 3, etiket);
            builder.CloseElement();
            builder.OpenElement(seq + 4, "input");
            builder.AddAttribute(seq + 5, "type", tip);
            builder.AddAttribute(seq + 6, "class", "fh-input");
            builder.AddAttribute(seq + 7, "placeholder", etiket);
            builder.AddAttribute(seq + 8, "value", deger);
            // A null event value is passed to yaz as null, not as an empty string.
            builder.AddAttribute(seq + 9, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => yaz(e.Value?.ToString())));
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
