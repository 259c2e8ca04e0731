/*
 * Builds the read-only detail view of an order revision by hand-writing Blazor render trees
 * instead of markup. RenderSiparisBilgileri emits the general order fields and
 * RenderTarihBilgileri the due and delivery dates, and both read from and write back to the same
 * Siparis object. Every control is set ReadOnly or Enabled false, yet each still gets a
 * ValueChanged callback that assigns into Siparis. The two yes/no pickers go through
 * EvetHayirSecimi, and each call is wrapped in its own render region so that its sequence numbers
 * stay separate from the caller's.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using QUAVINEXModels.Models.Api;
using Client.Components;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using DevExpress.Blazor;

namespace Client.Pages.SatisDagitim.Siparis;


public partial class SiparisRevizyonDetay : ComponentBase,ITabLayoutPage, IDisposable
{
    /// <summary>
    /// Looks up a display text by resource key so that labels and tooltips all resolve through one
    /// place; the indexer result is returned as a string.
    /// </summary>
    private string Metin(string anahtar) => Localizer[anahtar];

    /// <summary>
    /// A new dictionary is built on every call, so each render hands the combo box a fresh list of
    /// the two codes "E" and "H" with their captions.
    /// </summary>
    private static Dictionary<string, string> EvetHayirListesi() => new() { { "E", "Evet" }, { "H", "Hayir" } };

    /// <summary>
    /// Sequence numbers must be constant for a given source position and must increase within the
    /// method's region, because Blazor's diffing matches frames by these numbers between renders.
    /// Computing them at runtime or reusing one twice in this scope would make the diff patch the
    /// wrong controls.
    /// </summary>
    private void RenderSiparisBilgileri(RenderTreeBuilder builder)
    {
        builder.OpenComponent<QUAVINEXSelectBoxInput<PersonelModel>>(0);
        builder.AddComponentParameter(1, "InfoTooltip", Metin("tooltip_satisdagitim_siparisrevizyondetay_personel"));
        builder.AddComponentParameter(2, "Label", Metin("personel"));
        builder.AddComponentParameter(3, "ReadOnly", true);
        builder.AddComponentParameter(4, "Value", this.Siparis.a_personel);
        // The callback gets this as its receiver, so after Siparis is updated the component is
        // notified and re-renders with the new value.
        builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<int?>(this, deger => this.Siparis.a_personel = deger));
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXInput<string>>(10);
        builder.AddComponentParameter(11, "InfoTooltip", Metin("tooltip_satisdagitim_siparisrevizyondetay_referanssiparis"));
        builder.AddComponentParameter(12, "Type", InputGroupType.Text);
        builder.AddComponentParameter(13, "MaxLength", (int?)50);
        builder.AddComponentParameter(14, "Label", Metin("referanssiparis"));
        builder.AddComponentParameter(15, "ReadOnly", true);
        builder.AddComponentParameter(16, "Value", this.Siparis.a_msipno);
        builder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<string>(this, deger => this.Siparis.a_msipno = deger));
        // The lambda must be cast because it is passed as object and has no target type otherwise.
        // The cast also makes the compiler build an expression tree rather than a delegate, and
        // that tree points at a_msipno.
        builder.AddComponentParameter(18, "ValueExpression", (Expression<Func<string>>)(() => this.Siparis.a_msipno));
        builder.CloseComponent();

        // The memo is wrapped in a flex, full-width div so that it lines up with the
        // floating-label inputs around it.
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "align-items-center d-flex form-floating pb-2 w-100");
        builder.OpenComponent<QUAVINEXMemo>(22);
        builder.AddComponentParameter(23, "InfoTooltip", Metin("tooltip_satisdagitim_siparisrevizyon_aciklama"));
        builder.AddComponentParameter(24, "Label", Metin("aciklama"));
        builder.AddComponentParameter(25, "ReadOnly", true);
        builder.AddComponentParameter(26, "CssClass", "w-100 form-control");
        builder.AddComponentParameter(27, "ResizeMode", MemoResizeMode.Disabled);
        builder.AddComponentParameter(28, "Rows", 5);
        builder.AddComponentParameter(29, "Text", this.Siparis.a_ack);
        builder.AddComponentParameter(30, "TextChanged", EventCallback.Factory.Create<string>(this, deger => this.Siparis.a_ack = deger));
        builder.AddComponentParameter(31, "TextExpression", (Expression<Func<string>>)(() => this.Siparis.a_ack));
        builder.CloseComponent();
        builder.CloseElement();

        // The region starts a fresh sequence-number space, so EvetHayirSecimi can reuse its own
        // numbers 0 to 10 without clashing with the numbers already used in this method.
        builder.OpenRegion(40);
        // The getter, setter and expression are passed separately because the helper cannot reach
        // a_cyansit by itself. For example, a_cyansit "E" is shown as "Evet".
        EvetHayirSecimi(builder, "tooltip_satisdagitim_siparisrevizyondetay_cariyeyansit", "cariyeyansit",
            this.Siparis.a_cyansit, deger => this.Siparis.a_cyansit = deger, () => this.Siparis.a_cyansit);
        builder.CloseRegion();

        // This uses a second region with a new number, 41, because two regions at the same
        // sequence position would be treated as the same frame during diffing.
        builder.OpenRegion(41);
        EvetHayirSecimi(builder, "tooltip_satisdagitim_siparisrevizyondetay_stokrezerve", "stokrezerve",
            this.Siparis.a_syansit, deger => this.Siparis.a_syansit = deger, () => this.Siparis.a_syansit);
        builder.CloseRegion();

        builder.OpenComponent<ComboBoxInput<SipAlturModel, int>>(50);
        builder.AddComponentParameter(51, "InfoTooltip", Metin("tooltip_satisdagitim_siparisrevizyondetay_iletisimturu"));
        builder.AddComponentParameter(52, "Label", Metin("iletisimturu"));
        builder.AddComponentParameter(53, "AllowSearch", false);
        // The cancellation token supplied by the combo box is ignored, and the list always comes
        // from GetIletisimTurList.
        builder.AddComponentParameter(54, "DataAsync", new Func<CancellationToken, Task<IEnumerable<SipAlturModel>>>(async token => await GetIletisimTurList()));
        builder.AddComponentParameter(55, "TextFieldName", "adi");
        builder.AddComponentParameter(56, "ValueFieldName", "id");
        builder.AddComponentParameter(57, "Enabled", false);
        // Unlike the nullable select boxes, _sipaltur is a plain int, so the callback and the
        // expression types are int to match it.
        builder.AddComponentParameter(58, "Value", this.Siparis._sipaltur);
        builder.AddComponentParameter(59, "ValueChanged", EventCallback.Factory.Create<int>(this, deger => this.Siparis._sipaltur = deger));
        builder.AddComponentParameter(60, "ValueExpression", (Expression<Func<int>>)(() => this.Siparis._sipaltur));
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXSelectBoxInput<CariAdresModel>>(70);
        builder.AddComponentParameter(71, "InfoTooltip", Metin("tooltip_satisdagitim_siparisrevizyondetay_sevkadres"));
        builder.AddComponentParameter(72, "Label", Metin("sevkadres"));
        // The method groups are wrapped in explicit Func delegates because a method group cannot
        // be converted to object. This is the only select box here that is given its own list and
        // lookup actions.
        builder.AddComponentParameter(73, "CustomListAction", new Func<List<CariAdresModel>>(GetCariAdresList));
        builder.AddComponentParameter(74, "CustomGetAction", new Func<int, CariAdresModel>(GetCariAdres));
        builder.AddComponentParameter(75, "ReadOnly", true);
        builder.AddComponentParameter(76, "Value", this.Siparis.a_adresid);
        builder.AddComponentParameter(77, "ValueChanged", EventCallback.Factory.Create<int?>(this, deger => this.Siparis.a_adresid = deger));
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXSelectBoxInput<AmbarModel>>(80);
        builder.AddComponentParameter(81, "InfoTooltip", Metin("tooltip_satisdagitim_siparisrevizyondetay_rezervdepo"));
        builder.AddComponentParameter(82, "Label", Metin("rezervedepo"));
        builder.AddComponentParameter(83, "ReadOnly", true);
        builder.AddComponentParameter(84, "Value", this.Siparis.a_cambar_id);
        builder.AddComponentParameter(85, "ValueChanged", EventCallback.Factory.Create<int?>(this, deger => this.Siparis.a_cambar_id = deger));
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXSelectBoxInput<FListemModel>>(90);
        builder.AddComponentParameter(91, "InfoTooltip", Metin("tooltip_satisdagitim_siparisrevizyondetay_fiyatlistesi"));
        builder.AddComponentParameter(92, "Label", Metin("fiyatlistesi"));
        builder.AddComponentParameter(93, "ReadOnly", true);
        builder.AddComponentParameter(94, "Value", this.Siparis.a_fl_id);
        builder.AddComponentParameter(95, "ValueChanged", EventCallback.Factory.Create<int?>(this, deger => this.Siparis.a_fl_id = deger));
        builder.CloseComponent();

        builder.OpenComponent<QuavinexPageSelectBox<ProjeModel, Client.Pages.ProjeYonetimi.List>>(100);
        builder.AddComponentParameter(101, "InfoTooltip", Metin("tooltip_satisdagitim_siparisrevizyondetay_proje"));
        builder.AddComponentParameter(102, "Label", Metin("proje"));
        // The page passes itself through its ITabLayoutPage role as the CurrentPage value.
        builder.AddComponentParameter(103, "CurrentPage", (ITabLayoutPage)this);
        builder.AddComponentParameter(104, "ReadOnly", true);
        builder.AddComponentParameter(105, "Value", this.Siparis.a_proje);
        builder.AddComponentParameter(106, "ValueChanged", EventCallback.Factory.Create<int?>(this, deger => this.Siparis.a_proje = deger));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders one disabled yes/no combo box for whichever string field the caller supplies. The
    /// caller must open a region first, because the sequence numbers 0 to 10 here are only unique
    /// inside that region.
    /// </summary>
    private void EvetHayirSecimi(RenderTreeBuilder builder, string tooltipAnahtari, string etiketAnahtari,
        string deger, Action<string> degerDegisti, Expression<Func<string>> degerIfadesi)
    {
        builder.OpenComponent<ComboBoxInput<KeyValuePair<string, string>, string>>(0);
        builder.AddComponentParameter(1, "InfoTooltip", Metin(tooltipAnahtari));
        builder.AddComponentParameter(2, "Label", Metin(etiketAnahtari));
        builder.AddComponentParameter(3, "AllowSearch", false);
        builder.AddComponentParameter(4, "Data", (IEnumerable<KeyValuePair<string, string>>)EvetHayirListesi());
        // Display text comes from the dictionary's Value and the bound value from its Key. So the
        // field holds "E" or "H" while the user sees "Evet" or "Hayir", and a stored code that is
        // neither of these matches no item.
        builder.AddComponentParameter(5, "TextFieldName", "Value");
        builder.AddComponentParameter(6, "ValueFieldName", "Key");
        builder.AddComponentParameter(7, "Enabled", false);
        builder.AddComponentParameter(8, "Value", deger);
        // The caller's Action is wrapped with this as the receiver, so a change re-renders this
        // component just like the inline callbacks do.
        builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, degerDegisti));
        builder.AddComponentParameter(10, "ValueExpression", degerIfadesi);
        builder.CloseComponent();
    }

    private void RenderTarihBilgileri(RenderTreeBuilder builder)
    {
        // Due date is nullable, so the generic argument, the callback and the expression all use
        // DateTime? to match the field.
        builder.OpenComponent<QUAVINEXInput<DateTime?>>(0);
        builder.AddComponentParameter(1, "InfoTooltip", Metin("tooltip_satisdagitim_siparisrevizyondetay_vadetarihi"));
        builder.AddComponentParameter(2, "Type", InputGroupType.Date);
        builder.AddComponentParameter(3, "Label", Metin("vadetarihi"));
        builder.AddComponentParameter(4, "ReadOnly", true);
        builder.AddComponentParameter(5, "Value", this.Siparis.a_vadetarihi);
        builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, deger => this.Siparis.a_vadetarihi = deger));
        builder.AddComponentParameter(7, "ValueExpression", (Expression<Func<DateTime?>>)(() => this.Siparis.a_vadetarihi));
        builder.CloseComponent();

        // Delivery date is a non-nullable DateTime, so this input is instantiated for DateTime.
        // Its callback and expression must use that same type, or the component parameters would
        // not match.
        builder.OpenComponent<QUAVINEXInput<DateTime>>(10);
        builder.AddComponentParameter(11, "InfoTooltip", Metin("tooltip_satisdagitim_siparisrevizyondetay_teslimtarihi"));
        builder.AddComponentParameter(12, "Type", InputGroupType.Date);
        builder.AddComponentParameter(13, "Label", Metin("teslimtarihi"));
        builder.AddComponentParameter(14, "ReadOnly", true);
        builder.AddComponentParameter(15, "Value", this.Siparis.a_teslim);
        builder.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, deger => this.Siparis.a_teslim = deger));
        builder.AddComponentParameter(17, "ValueExpression", (Expression<Func<DateTime>>)(() => this.Siparis.a_teslim));
        builder.CloseComponent();
    }
}
