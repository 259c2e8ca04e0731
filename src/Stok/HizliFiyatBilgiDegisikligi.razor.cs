/*
 * Builds parts of this component's render tree by hand: groups of labelled inputs, each group
 * followed by a button, plus grid columns and a stock-name edit template for a grid. The Render
 * methods call three helpers: AddFiyatInput, AddGuncelleButonu and AddKolon. Each helper takes a
 * base sequence number and writes its frames at fixed offsets from it, so callers space their
 * bases far enough apart that no two frames share a number. Labels, tooltips and captions are
 * looked up through Localizer by key, and every input is given the shared TextValue as its value.
 */
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Services;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Linq.Expressions;

namespace Client.Pages.Stok
{
    public partial class HizliFiyatBilgiDegisikligi : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Layout
        /// <summary>
        /// Six decimal inputs in col-4 cells, then one button. Bases step by 8 because
        /// AddFiyatInput without a label class uses seven numbers; for example, 777 takes 777 to
        /// 783 and the next input starts at 785.
        /// </summary>
        private void RenderFiyatDegerleri(RenderTreeBuilder builder)
        {
            AddFiyatInput(builder, 777, "tooltip_hizlifiyatdegisikligi_alisfiyatondegeri", InputGroupType.Decimal, "alisfiyatondegeri", "align-items-center col-4 d-flex p-2");
            AddFiyatInput(builder, 785, "tooltip_hizlifiyatdegisikligi_satisfiyatondegeri", InputGroupType.Decimal, "satisfiyatondegeri", "align-items-center col-4 d-flex p-2");
            AddFiyatInput(builder, 793, "tooltip_hizlifiyatdegisikligi_yuzdefiyatcarpani", InputGroupType.Decimal, "yuzdefiyatcarpani", "align-items-center col-4 d-flex p-2");
            AddFiyatInput(builder, 801, "tooltip_hizlifiyatdegisikligi_guncellenecekiskontoalani", InputGroupType.Decimal, "guncellenecekiskontoalani", "align-items-center col-4 d-flex p-2");
            AddFiyatInput(builder, 809, "tooltip_hizlifiyatdegisikligi_guncelleneceliskontoyuzdeorani", InputGroupType.Decimal, "guncelleneceliskontoyuzdeorani", "align-items-center col-4 d-flex p-2");
            AddFiyatInput(builder, 817, "tooltip_hizlifiyatdegisikligi_yazarkasafiyatdegisimi", InputGroupType.Decimal, "yazarkasafiyatdegisimi", "align-items-center col-4 d-flex p-2");
            // The button text is passed here as a literal, while the other sections look it up
            // through Localizer; the button uses 825 to 829.
            AddGuncelleButonu(builder, 825, "Güncelle");
        }

        /// <summary>
        /// Two side-by-side col-6 blocks. The left one repeats the six decimal inputs from
        /// RenderFiyatDegerleri, with some label keys differing. The right one holds six text
        /// inputs that also pass a label class.
        /// </summary>
        private void RenderFiyatDegerleriVeHareketler(RenderTreeBuilder builder)
        {
            builder.OpenElement(851, "div");
            builder.AddAttribute(852, "class", "col-6");
            AddFiyatInput(builder, 853, "tooltip_hizlifiyatdegisikligi_alisfiyatondegeri", InputGroupType.Decimal, "alisfiyatondegeri", "align-items-center col-4 d-flex p-2");
            AddFiyatInput(builder, 861, "tooltip_hizlifiyatdegisikligi_satisfiyatondegeri", InputGroupType.Decimal, "satisfiyatondegeri", "align-items-center col-4 d-flex p-2");
            AddFiyatInput(builder, 869, "tooltip_hizlifiyatdegisikligi_yuzdefiyatcarpani", InputGroupType.Decimal, "fiyatcarpani", "align-items-center col-4 d-flex p-2");
            AddFiyatInput(builder, 877, "tooltip_hizlifiyatdegisikligi_guncellenecekiskontoalani", InputGroupType.Decimal, "guncellenecekiksontoalani", "align-items-center col-4 d-flex p-2");
            AddFiyatInput(builder, 885, "tooltip_hizlifiyatdegisikligi_guncelleneceliskontoyuzdeorani", InputGroupType.Decimal, "guncellenecekiksontoorani", "align-items-center col-4 d-flex p-2");
            AddFiyatInput(builder, 893, "tooltip_hizlifiyatdegisikligi_yazarkasafiyatdegisimi", InputGroupType.Decimal, "yazarkasafiyatdegisimi", "align-items-center col-4 d-flex p-2");
            AddGuncelleButonu(builder, 901, Localizer["guncelle"]);
            builder.CloseElement();

            // These inputs pass labelCssClass, so each one uses eight numbers and the bases step
            // by 9; for example, 909 takes 909 to 916 and the next starts at 918.
            builder.OpenElement(907, "div");
            builder.AddAttribute(908, "class", "col-6");
            AddFiyatInput(builder, 909, "tooltip_hizlifiyatdegisikligi_sarflar", InputGroupType.Text, "sarflar", "align-items-center d-flex p-2", "col-sm-2 col-6 col-md-3");
            AddFiyatInput(builder, 918, "tooltip_hizlifiyatdegisikligi_fireler", InputGroupType.Text, "fireler", "align-items-center d-flex p-2", "col-sm-2 col-6 col-md-3");
            AddFiyatInput(builder, 927, "tooltip_hizlifiyatdegisikligi_satisiadeler", InputGroupType.Text, "satisiadeleri", "align-items-center d-flex p-2", "col-sm-2 col-6 col-md-3");
            AddFiyatInput(builder, 936, "tooltip_hizlifiyatdegisikligi_alinanfiyat", InputGroupType.Text, "alinanfiyat", "align-items-center d-flex p-2", "col-sm-2 col-6 col-md-3");
            AddFiyatInput(builder, 945, "tooltip_hizlifiyatdegisikligi_verilenfiyat", InputGroupType.Text, "verilenfiyat", "align-items-center d-flex p-2", "col-sm-2 col-6 col-md-3");
            AddFiyatInput(builder, 954, "tooltip_hizlifiyatdegisikligi_ydsatislari", InputGroupType.Text, "ydsatislari", "align-items-center d-flex p-2", "col-sm-2 col-6 col-md-3");
            AddGuncelleButonu(builder, 963, Localizer["guncelle"]);
            builder.CloseElement();
        }

        /// <summary>
        /// A single col-6 block of seven text inputs with label classes, spaced by 9 like the
        /// right-hand block above, followed by its own button at 1054.
        /// </summary>
        private void RenderHesaplar(RenderTreeBuilder builder)
        {
            builder.OpenElement(989, "div");
            builder.AddAttribute(990, "class", "col-6");
            AddFiyatInput(builder, 991, "tooltip_hizlifiyatdegisikligi_alimlarhesabi", InputGroupType.Text, "alimlarhesabi", "align-items-center d-flex p-2", "col-sm-2 col-6 col-md-3");
            AddFiyatInput(builder, 1000, "tooltip_hizlifiyatdegisikligi_satislar", InputGroupType.Text, "satislar", "align-items-center d-flex p-2", "col-sm-2 col-6 col-md-3");
            AddFiyatInput(builder, 1009, "tooltip_hizlifiyatdegisikligi_ureetimden", InputGroupType.Text, "uretimden", "align-items-center d-flex p-2", "col-sm-2 col-6 col-md-3");
            AddFiyatInput(builder, 1018, "tooltip_hizlifiyatdegisikligi_alimiadeleri", InputGroupType.Text, "alimiadeleri", "align-items-center d-flex p-2", "col-sm-2 col-6 col-md-3");
            AddFiyatInput(builder, 1027, "tooltip_hizlifiyatdegisikligi_digergirisler", InputGroupType.Text, "digergirisler", "align-items-center d-flex p-2", "col-sm-2 col-6 col-md-3");
            AddFiyatInput(builder, 1036, "tooltip_hizlifiyatdegisikligi_alisindirimleri", InputGroupType.Text, "alisindirimleri", "align-items-center d-flex p-2", "col-sm-2 col-6 col-md-3");
            AddFiyatInput(builder, 1045, "tooltip_hizlifiyatdegisikligi_satisindirimleri", InputGroupType.Text, "satisindirim", "align-items-center d-flex p-2", "col-sm-2 col-6 col-md-3");
            AddGuncelleButonu(builder, 1054, Localizer["guncelle"]);
            builder.CloseElement();
        }

        /// <summary>
        /// AddKolon uses up to six numbers, so bases step by 6; 1139 uses 1139 to 1144 and the next
        /// starts at 1145. Only the stokid column is added hidden.
        /// </summary>
        private void RenderEkBirimBarkodKolonlari(RenderTreeBuilder builder)
        {
            AddKolon(builder, 1139, "stokadi", true);
            AddKolon(builder, 1145, "stokekbarkod", true);
            AddKolon(builder, 1151, "stokbirim", true);
            AddKolon(builder, 1157, "basimadet", true);
            AddKolon(builder, 1163, "stokfiyat", true);
            AddKolon(builder, 1169, "stokcarpan", true);
            AddKolon(builder, 1175, "stokid", false);
        }

        /// <summary>
        /// Returns a fragment for a grid cell in edit mode that edits stok_adi on the row's edit
        /// model, which it expects to be a ReceteDetModel.
        /// </summary>
        private RenderFragment StokAdiEditTemplate(GridDataColumnCellEditTemplateContext context)
        {
            return builder =>
            {
                ReceteDetModel model = context.EditModel as ReceteDetModel;
                builder.OpenComponent<DxTextBox>(1182);
                // Text, TextChanged and TextExpression together form a two-way binding: each
                // change is written straight into the captured model, and the expression names the
                // bound property for the text box.
                builder.AddComponentParameter(1183, "Text", model.stok_adi);
                builder.AddComponentParameter(1184, "TextChanged", EventCallback.Factory.Create<string>(this, (string value) => { model.stok_adi = value; }));
                builder.AddComponentParameter(1185, "TextExpression", (Expression<Func<string>>)(() => model.stok_adi));
                builder.CloseComponent();
            };
        }

        /// <summary>
        /// Stores the grid instance, which arrives as an object; a non-null value that is not a
        /// GridView makes the cast throw InvalidCastException.
        /// </summary>
        private void SetEkBirimBarkodFiyatGuncelleGrid(object value)
        {
            EkBirimBarkodFiyatGuncelleGrid = (GridView)value;
        }

        private void SetLoadingPanelVisible(bool value)
        {
            LoadingPanelVisible = value;
        }

        private void AddFiyatInput(RenderTreeBuilder builder, int sequence, string tooltipKey, InputGroupType groupType, string labelKey, string cssClass, string labelCssClass = null)
        {
            // offset shifts the last three parameters by one when LabelCssClass is emitted.
            // Without a label class the frames take base to base+6; with one they take base to
            // base+7. Each call site always passes the same choice, so its sequence numbers stay
            // stable between renders.
            int offset = labelCssClass == null ? 0 : 1;
            builder.OpenComponent<QUAVINEXInput<string>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Tooltip", (string)Localizer[tooltipKey]);
            builder.AddComponentParameter(sequence + 2, "InputGroupType", groupType);
            builder.AddComponentParameter(sequence + 3, "MaxLength", (int?)20);
            if (labelCssClass != null)
                builder.AddComponentParameter(sequence + 4, "LabelCssClass", labelCssClass);
            builder.AddComponentParameter(sequence + 4 + offset, "Label", (string)Localizer[labelKey]);
            // Every input receives the same TextValue, and no change callback is passed, so edits
            // are not written back through this helper.
            builder.AddComponentParameter(sequence + 5 + offset, "Value", TextValue);
            builder.AddComponentParameter(sequence + 6 + offset, "CssClass", cssClass);
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps a primary DxButton in a centred div with vertical margin, using base to base+4.
        /// value may be a plain string or a localizer result; ToString turns it into the button
        /// text, and a null value gives null text.
        /// </summary>
        private void AddGuncelleButonu(RenderTreeBuilder builder, int sequence, object value)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "my-5 text-center");
            builder.OpenComponent<DxButton>(sequence + 2);
            builder.AddComponentParameter(sequence + 3, "Text", value?.ToString());
            builder.AddComponentParameter(sequence + 4, "CssClass", "btn btn-primary");
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Adds one auto-width grid column with a minimum width of 100 and a caption looked up by
        /// key.
        /// </summary>
        private void AddKolon(RenderTreeBuilder builder, int sequence, string captionKey, bool visible)
        {
            builder.OpenComponent<DxGridDataColumn>(sequence);
            builder.AddComponentParameter(sequence + 1, "Caption", (string)Localizer[captionKey]);
            builder.AddComponentParameter(sequence + 2, "FieldName", "");
            builder.AddComponentParameter(sequence + 3, "Width", "auto");
            builder.AddComponentParameter(sequence + 4, "MinWidth", 100);
            // Visible is emitted only for hidden columns, so visible columns keep the grid
            // column's default. base+5 is the sixth number that callers reserve.
            if (!visible)
                builder.AddComponentParameter(sequence + 5, "Visible", false);
            builder.CloseComponent();
        }
        #endregion
    }
}
