/*
 * A generic input that accepts many alias parameters for one setting and resolves each by taking
 * the first non-null alias in a fixed order. From TInput and Tur it derives an input type string,
 * a step and the text to show. On a text change, MetinDegisti parses with Cevir, rounds, writes
 * Value, Text and TextValue, raises their Changed callbacks, notifies the cascaded EditContext and
 * then raises OnChange. Keys pass through TusBasildi. OnParametersSet keeps one validation-state
 * subscription on the current form until Dispose removes it.
 */
using System.Globalization;
using System.Linq.Expressions;
using Client.Components.Models;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Forms;

namespace Client.Components.InputGroups
{
    public partial class QUAVINEXInput<TInput> : ComponentBase, IDisposable
    {
        /// <summary>
        /// The renderer fills this only once the element exists, so FocusAsync works only after the
        /// first render; that is why BYMInput waits for OnAfterRenderAsync.
        /// </summary>
        private ElementReference girdi;

        [CascadingParameter] private EditContext CascadedEditContext { get; set; }
        /// <summary>
        /// Value, Text and TextValue are alternative bindings for the same value: MetinDegisti
        /// writes all three and raises all three Changed callbacks, so whichever pair a page binds
        /// gets the update.
        /// </summary>
        [Parameter] public TInput Value { get; set; }
        [Parameter] public EventCallback<TInput> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TInput>> ValueExpression { get; set; }
        [Parameter] public Expression<Func<TInput>> For { get; set; }
        [Parameter] public TInput Text { get; set; }
        [Parameter] public EventCallback<TInput> TextChanged { get; set; }
        [Parameter] public Expression<Func<TInput>> TextExpression { get; set; }
        [Parameter] public TInput TextValue { get; set; }
        [Parameter] public EventCallback<TInput> TextValueChanged { get; set; }
        [Parameter] public Expression<Func<TInput>> TextValueExpression { get; set; }

        [Parameter] public InputGroupType? Type { get; set; }
        [Parameter] public InputGroupType? InputType { get; set; }
        [Parameter] public InputGroupType? InputGroupType { get; set; }
        [Parameter] public InputGroupType? GroupType { get; set; }
        [Parameter] public InputGroupType? GroupTypes { get; set; }
        [Parameter] public InputGroupType? Input_GroupType { get; set; }
        [Parameter] public InputGroupType? DataType { get; set; }
        [Parameter] public InputGroupType? IconType { get; set; }
        [Parameter] public InputGroupType? TipGrubu { get; set; }

        [Parameter] public string Label { get; set; }
        [Parameter] public string LabelText { get; set; }
        [Parameter] public string Caption { get; set; }
        [Parameter] public string Title { get; set; }
        [Parameter] public string InfoTooltip { get; set; }
        [Parameter] public string Tooltip { get; set; }
        [Parameter] public string TooltipText { get; set; }
        [Parameter] public string AfterLabelTooltipContent { get; set; }

        [Parameter] public object MaxLength { get; set; }
        [Parameter] public int? MaxLenght { get; set; }
        [Parameter] public int? MaxCharacter { get; set; }
        [Parameter] public int? MaxCharacters { get; set; }
        [Parameter] public int? MaxlengthWhenLabelFloats { get; set; }
        [Parameter] public int? Input_MaxLength { get; set; }
        [Parameter] public int? InputMaxLength { get; set; }
        [Parameter] public int? MaximumLength { get; set; }
        [Parameter] public int? Length { get; set; }

        [Parameter] public bool ReadOnly { get; set; }
        [Parameter] public bool IsReadOnly { get; set; }
        [Parameter] public bool Disabled { get; set; }
        /// <summary>false locks the input (the pages pass their edit flag: true = editable); unset leaves it open.</summary>
        [Parameter] public bool? Enabled { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public bool AutoFocus { get; set; }
        [Parameter] public bool IsGridInput { get; set; }
        [Parameter] public bool IsGridEditor { get; set; }
        [Parameter] public bool InGrid { get; set; }
        [Parameter] public bool Required { get; set; }
        [Parameter] public string LeftLabelText { get; set; }
        [Parameter] public bool LeftLabelReadOnly { get; set; }
        [Parameter] public string DxMaskCheckType { get; set; }
        [Parameter] public bool? Multiline { get; set; }

        [Parameter] public string CssClass { get; set; }
        [Parameter] public string DivCssClass { get; set; }
        [Parameter] public string Class { get; set; }
        [Parameter] public string DivClass { get; set; }
        [Parameter] public string BoxCssClass { get; set; }
        [Parameter] public string BoxDivCssClass { get; set; }
        [Parameter] public string ContainerCssClass { get; set; }
        [Parameter] public string InputGroupClass { get; set; }
        [Parameter] public string InputGroupCssClass { get; set; }
        [Parameter] public string InputGroupAddOnCssClass { get; set; }
        [Parameter] public string FieldCss { get; set; }
        [Parameter] public string LabelCssClass { get; set; }
        [Parameter] public string LabelCss { get; set; }
        [Parameter] public string CssLabelClass { get; set; }
        [Parameter] public string InputCssClass { get; set; }
        [Parameter] public string InputClass { get; set; }
        [Parameter] public string TextAlign { get; set; }
        [Parameter] public string ColWidth { get; set; }
        [Parameter] public int? MaxWidth { get; set; }
        [Parameter] public int? LabelWidth { get; set; }
        [Parameter] public int? InputWidth { get; set; }
        [Parameter] public int? Width { get; set; }
        [Parameter] public int? LabelColSize { get; set; }
        [Parameter] public int? RowSize { get; set; }
        [Parameter] public int? TabIndex { get; set; }
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public string NullText { get; set; }
        [Parameter] public string PrependButtonText { get; set; }
        [Parameter] public string AutoComplete { get; set; }

        [Parameter] public string DisplayFormat { get; set; }
        [Parameter] public string Format { get; set; }
        [Parameter] public string EditFormat { get; set; }
        [Parameter] public string Mask { get; set; }
        [Parameter] public string DateTime_Mask { get; set; }
        [Parameter] public string DateTime_DisplayFormat { get; set; }
        [Parameter] public string DateTimeMask { get; set; }
        [Parameter] public string DateMask { get; set; }
        [Parameter] public string DateTimeFormat { get; set; }
        [Parameter] public MaskMode MaskMode { get; set; }
        [Parameter] public BindValueMode BindValueMode { get; set; }
        [Parameter] public int? OndalikHane { get; set; }
        [Parameter] public int? DecimalPlaces { get; set; }
        [Parameter] public int? Decimals { get; set; }
        [Parameter] public int? Precision { get; set; }
        [Parameter] public int? RoundDigit { get; set; }

        [Parameter] public List<string> ShortcutKeys { get; set; }
        [Parameter] public List<string> Shortcuts { get; set; }
        [Parameter] public List<string> HotKeys { get; set; }
        [Parameter] public List<string> Key { get; set; }
        [Parameter] public List<string> Keys { get; set; }
        [Parameter] public List<string> KeyList { get; set; }
        [Parameter] public List<string> CustomCodeShortcuts { get; set; }
        [Parameter] public List<string> KeyPressActionKeys { get; set; }
        [Parameter] public List<string> EnabledButtons { get; set; }
        [Parameter] public List<string> PreventDefaultKeys { get; set; }
        [Parameter] public List<string> ButtonCssClasses { get; set; }

        /// <summary>
        /// Receives the raw typed text, not the parsed value, and fires only after a successful
        /// parse and all value callbacks.
        /// </summary>
        [Parameter] public EventCallback<string> OnChange { get; set; }
        /// <summary>
        /// TusBasildi awaits OnKeyDown, KeyDown and KeyPress for every key, in that order, before
        /// it checks shortcuts.
        /// </summary>
        [Parameter] public EventCallback<KeyboardEventArgs> OnKeyDown { get; set; }
        [Parameter] public EventCallback<KeyboardEventArgs> OnKeyUp { get; set; }
        [Parameter] public EventCallback<KeyboardEventArgs> KeyDown { get; set; }
        [Parameter] public EventCallback<KeyboardEventArgs> KeyPress { get; set; }
        [Parameter] public EventCallback<KeyboardEventArgs> OnShortcut { get; set; }
        [Parameter] public EventCallback<KeyboardEventArgs> OnShortcutKey { get; set; }
        [Parameter] public EventCallback<KeyboardEventArgs> ShortcutKeyPressed { get; set; }
        [Parameter] public EventCallback<KeyboardEventArgs> ShortcutPressed { get; set; }
        [Parameter] public EventCallback<KeyboardEventArgs> ShortcutKeyDown { get; set; }
        [Parameter] public EventCallback<KeyboardEventArgs> OnKeyPressAction { get; set; }
        [Parameter] public EventCallback<KeyboardEventArgs> ButtonClicked { get; set; }
        [Parameter] public EventCallback<KeyboardEventArgs> Click { get; set; }
        [Parameter] public EventCallback<FocusEventArgs> OnFocus { get; set; }

        [Parameter] public RenderFragment Buttons { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public Dictionary<string, object> InputAttributes { get; set; }
        /// <summary>
        /// Collects every attribute the component does not declare; GirdiOznitelikleri forwards
        /// only style, id and name from it.
        /// </summary>
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }

        /// <summary>
        /// The first non-null alias in this order wins: with Type null and InputType set to Email,
        /// Tur is Email; with all of them null it is Default.
        /// </summary>
        private InputGroupType Tur => Type ?? InputType ?? InputGroupType ?? DataType ?? Input_GroupType ?? GroupTypes ?? TipGrubu ?? Models.InputGroupType.Default;
        /// <summary>
        /// LeftLabelText is consulted last, so any of the other four label parameters overrides it.
        /// </summary>
        private string EtiketMetni => Label ?? LabelText ?? Caption ?? Title ?? LeftLabelText;
        private string IpucuMetni => InfoTooltip ?? Tooltip ?? TooltipText;
        /// <summary>
        /// Each flag locks on its own and none unlocks: ReadOnly true with Enabled true stays
        /// locked, and a Readonly Tur locks even when every flag is false.
        /// </summary>
        private bool Kilitli => ReadOnly || IsReadOnly || Disabled || Enabled == false || LeftLabelReadOnly || Tur == Models.InputGroupType.Readonly;
        /// <summary>
        /// MaxLength goes through Sayi first, so it beats every int alias, and
        /// MaxlengthWhenLabelFloats comes last; a double MaxLength of 10.7 reaches Convert.ToInt32
        /// and rounds to 11.
        /// </summary>
        private int? EnFazla => Sayi(MaxLength) ?? MaxLenght ?? MaxCharacter ?? MaxCharacters ?? Input_MaxLength ?? InputMaxLength ?? MaximumLength ?? Length ?? MaxlengthWhenLabelFloats;
        // Sayfalar uzunluğu sayı ya da metin olarak verir.
        private static int? Sayi(object deger) => deger switch
        {
            null => null,
            int i => i,
            string s when int.TryParse(s, out var n) => n,
            IConvertible c => Convert.ToInt32(c, CultureInfo.InvariantCulture),
            _ => null
        };

        /// <summary>
        /// The flex classes are always present, and only the first non-null alias is appended; ??
        /// tests for null only, so an empty DivCssClass still hides CssClass.
        /// </summary>
        private string KutuSinifi => "d-flex align-items-center " + (DivCssClass ?? CssClass ?? Class ?? DivClass ?? BoxCssClass ?? BoxDivCssClass ?? ContainerCssClass ?? InputGroupClass ?? FieldCss ?? "");
        /// <summary>
        /// Empty parts are dropped and a numeric TInput adds text-end, so InputClass "w-50" on an
        /// int input gives "w-50 text-end".
        /// </summary>
        private string GirdiSinifi => string.Join(" ", new[] { InputCssClass, InputClass, TextAlign, SayisalMi ? "text-end" : null }.Where(s => !string.IsNullOrEmpty(s)));

        /// <summary>
        /// Unwraps Nullable&lt;T&gt;, so int? counts as numeric and DateTime? as a date in the
        /// checks below.
        /// </summary>
        private Type DegerTuru => Nullable.GetUnderlyingType(typeof(TInput)) ?? typeof(TInput);
        private bool TarihMi => DegerTuru == typeof(DateTime) || DegerTuru == typeof(DateOnly);
        private bool SayisalMi => DegerTuru == typeof(int) || DegerTuru == typeof(long) || DegerTuru == typeof(short) || DegerTuru == typeof(byte)
                                  || DegerTuru == typeof(double) || DegerTuru == typeof(decimal) || DegerTuru == typeof(float);
        /// <summary>
        /// Either condition alone is enough, so Multiline false does not override a text-area Tur.
        /// </summary>
        private bool Cok_Satirli => Multiline == true || Tur is Models.InputGroupType.TextArea or Models.InputGroupType.memo or Models.InputGroupType.Memo
                                    or Models.InputGroupType.ResizableText or Models.InputGroupType.TEXT_AREA_INPUT;
        private bool SaatliMi => Tur is Models.InputGroupType.DateTime or Models.InputGroupType.DATETIME or Models.InputGroupType.DateTimePicker or Models.InputGroupType.DateTimeSelect;

        /// <summary>
        /// Checks run in this order and the first match wins: an int TInput with an Email Tur gets
        /// "number", a DateTime with a Time Tur gets "datetime-local", and a string with a Time Tur
        /// gets "time".
        /// </summary>
        private string GirdiTuru
        {
            get
            {
                if (Tur is Models.InputGroupType.Time) return DegerTuru == typeof(string) || DegerTuru == typeof(TimeSpan) ? "time" : "datetime-local";
                if (TarihMi) return SaatliMi ? "datetime-local" : "date";
                if (SayisalMi) return "number";
                if (Tur is Models.InputGroupType.Email) return "email";
                if (Tur is Models.InputGroupType.Phone or Models.InputGroupType.PhoneInput or Models.InputGroupType.PhoneNumber or Models.InputGroupType.Telefon or Models.InputGroupType.telefon or Models.InputGroupType.TelephoneInput) return "tel";
                return "text";
            }
        }

        /// <summary>
        /// Gives "any" to floating types so fractions are accepted, "1" to integer types, and null
        /// to non-numeric inputs.
        /// </summary>
        private string Adim
        {
            get
            {
                if (!SayisalMi) return null;
                if (DegerTuru == typeof(double) || DegerTuru == typeof(decimal) || DegerTuru == typeof(float)) return "any";
                return "1";
            }
        }

        // Value, Text ya da TextValue bağlamalarından hangisi verildiyse o okunur ve yazılır.
        private TInput GuncelDeger => ValueChanged.HasDelegate || ValueExpression != null ? Value : TextChanged.HasDelegate || TextExpression != null ? Text : TextValueChanged.HasDelegate ? TextValue : Value ?? Text ?? TextValue;

        private string Metin
        {
            get
            {
                object deger = GuncelDeger;
                // Formats to what the chosen input type expects: a DateTime on a date input
                // becomes yyyy-MM-dd. Numbers use the invariant culture, so 12.5 shows as 12.5
                // even in a comma-decimal culture. A TimeSpan keeps hours and minutes only, so
                // 02:30:15 shows as 02:30.
                return deger switch
                {
                    null => "",
                    DateTime dt when GirdiTuru == "date" => dt.ToString("yyyy-MM-dd"),
                    DateTime dt when GirdiTuru == "datetime-local" => dt.ToString("yyyy-MM-ddTHH:mm"),
                    DateTime dt when GirdiTuru == "time" => dt.ToString("HH:mm"),
                    DateOnly d => d.ToString("yyyy-MM-dd"),
                    TimeSpan ts => ts.ToString(@"hh\:mm"),
                    IFormattable f when SayisalMi => f.ToString(null, CultureInfo.InvariantCulture),
                    _ => deger.ToString()
                };
            }
        }

        /// <summary>
        /// Order matters here. Nothing changes if Cevir fails. The value callbacks run before the
        /// form is notified, so a two-way bound field already holds the new value. OnChange runs
        /// last. For example, typing 12,5 into a double input sends 12.5 to ValueChanged and the
        /// text "12,5" to OnChange.
        /// </summary>
        private async Task MetinDegisti(ChangeEventArgs e)
        {
            var metin = e.Value?.ToString();
            if (!Cevir(metin, out TInput yeni)) return;
            // The parameters are set here too, so the next render shows the new value even when
            // the parent does not pass it back.
            Value = yeni;
            Text = yeni;
            TextValue = yeni;
            await ValueChanged.InvokeAsync(yeni);
            await TextChanged.InvokeAsync(yeni);
            await TextValueChanged.InvokeAsync(yeni);
            AlanDegistiBildir();
            await OnChange.InvokeAsync(metin);
        }

        /// <summary>
        /// Inside an EditForm the bound field is reported to its EditContext, as the framework's inputs
        /// do, so the form's OnFieldChanged handlers (validation, save button state) run.
        /// </summary>
        private void AlanDegistiBildir()
        {
            // Alan is non-null only when CascadedEditContext is set, so this call never runs
            // without a form.
            if (Alan is FieldIdentifier alan)
                CascadedEditContext.NotifyFieldChanged(alan);
        }

        private FieldIdentifier? Alan
        {
            get
            {
                var ifade = ValueExpression ?? For;
                if (CascadedEditContext == null || ifade == null) return null;
                // FieldIdentifier.Create throws ArgumentException for an expression that is not a
                // member access, such as () => 5; that case is treated as having no field.
                try { return FieldIdentifier.Create(ifade); }
                catch (ArgumentException) { return null; }
            }
        }

        /// <summary>The form's validation messages for the bound field, shown under the input.</summary>
        private IEnumerable<string> DogrulamaMesajlari
            => Alan is FieldIdentifier alan ? CascadedEditContext.GetValidationMessages(alan) : Enumerable.Empty<string>();

        /// <summary>
        /// The EditContext currently subscribed to, kept so the handler is removed from that same
        /// instance when the cascaded form changes or the component is disposed.
        /// </summary>
        private EditContext dinlenenForm;

        protected override void OnParametersSet()
        {
            // ReferenceEquals passes over the usual case of the same form on every parameter set,
            // so the handler is attached once; a changed form is detached before the new one is
            // attached.
            if (!ReferenceEquals(dinlenenForm, CascadedEditContext))
            {
                if (dinlenenForm != null) dinlenenForm.OnValidationStateChanged -= DogrulamaDegisti;
                dinlenenForm = CascadedEditContext;
                if (dinlenenForm != null) dinlenenForm.OnValidationStateChanged += DogrulamaDegisti;
            }
            base.OnParametersSet();
        }

        /// <summary>
        /// InvokeAsync runs StateHasChanged on the renderer's dispatcher, so the validation
        /// messages redraw even when the event fires outside it.
        /// </summary>
        private void DogrulamaDegisti(object sender, ValidationStateChangedEventArgs e) => InvokeAsync(StateHasChanged);

        /// <summary>
        /// Detaching stops a form that outlives this component from calling back into it after
        /// disposal.
        /// </summary>
        public void Dispose()
        {
            if (dinlenenForm != null) dinlenenForm.OnValidationStateChanged -= DogrulamaDegisti;
        }

        /// <summary>
        /// Returns true with the parsed value, or false with default, in which case the caller
        /// changes nothing.
        /// </summary>
        private bool Cevir(string metin, out TInput sonuc)
        {
            sonuc = default;
            if (string.IsNullOrEmpty(metin))
                return Nullable.GetUnderlyingType(typeof(TInput)) != null || !typeof(TInput).IsValueType;
            try
            {
                object deger;
                // Strings pass as typed. Dates and times parse in the invariant culture, so the
                // yyyy-MM-dd and HH:mm text the input produces reads back. Enum text must be a
                // member name or a number. Anything else goes through Convert.ChangeType after
                // commas become dots, so "12,5" reads as 12.5.
                if (DegerTuru == typeof(string)) deger = metin;
                else if (DegerTuru == typeof(DateTime)) deger = DateTime.Parse(metin, CultureInfo.InvariantCulture);
                else if (DegerTuru == typeof(DateOnly)) deger = DateOnly.Parse(metin, CultureInfo.InvariantCulture);
                else if (DegerTuru == typeof(TimeSpan)) deger = TimeSpan.Parse(metin, CultureInfo.InvariantCulture);
                else if (DegerTuru.IsEnum) deger = Enum.Parse(DegerTuru, metin);
                else deger = Convert.ChangeType(metin.Replace(',', '.'), DegerTuru, CultureInfo.InvariantCulture);
                // The first non-null decimal alias applies, and only within 0 to 15, the range
                // Math.Round accepts for double; float and integer values are never rounded.
                var ondalik = OndalikHane ?? DecimalPlaces ?? Decimals ?? Precision ?? RoundDigit;
                if (ondalik is >= 0 and < 16 && deger is double d) deger = Math.Round(d, ondalik.Value);
                // Math.Round rounds halves to even by default: with 2 places, 2.345m becomes 2.34
                // and 2.355m becomes 2.36.
                if (ondalik is >= 0 and < 16 && deger is decimal m) deger = Math.Round(m, ondalik.Value);
                // Unboxing succeeds because deger already holds the underlying type, and a boxed
                // int also unboxes to int?.
                sonuc = (TInput)deger;
                return true;
            }
            catch (Exception ex) when (ex is FormatException or InvalidCastException or OverflowException or ArgumentException)
            {
                // Only parse and conversion errors are caught: an unknown enum name, "300" for a
                // byte or "abc" for an int returns false, while other exceptions propagate.
                return false;
            }
        }

        /// <summary>
        /// Callbacks are awaited one after another, and unset EventCallbacks do nothing. The
        /// shortcut group fires only for a listed key, which must match e.Key exactly, case
        /// included. KeyPressActionKeys is checked separately, so a key in both lists fires the
        /// shortcut group first and then OnKeyPressAction.
        /// </summary>
        private async Task TusBasildi(KeyboardEventArgs e)
        {
            await OnKeyDown.InvokeAsync(e);
            await KeyDown.InvokeAsync(e);
            await KeyPress.InvokeAsync(e);
            // The first non-null list wins, with Keys ahead of Key; a non-null empty list ends the
            // search, and with no keys F5 alone counts as a shortcut.
            var kisayollar = (ShortcutKeys ?? Shortcuts ?? HotKeys ?? Keys ?? Key ?? KeyList ?? CustomCodeShortcuts ?? new List<string>());
            if (kisayollar.Contains(e.Key) || (kisayollar.Count == 0 && e.Key == "F5"))
            {
                await OnShortcut.InvokeAsync(e);
                await OnShortcutKey.InvokeAsync(e);
                await ShortcutKeyPressed.InvokeAsync(e);
                await ShortcutPressed.InvokeAsync(e);
                await ShortcutKeyDown.InvokeAsync(e);
                await ButtonClicked.InvokeAsync(e);
                await Click.InvokeAsync(e);
            }
            if (KeyPressActionKeys?.Contains(e.Key) == true)
                await OnKeyPressAction.InvokeAsync(e);
        }

        /// <summary>
        /// Built fresh on every read, with later sources overwriting earlier ones: an id from
        /// InputAttributes replaces one from Attributes, and required and autocomplete are set
        /// last. Required false adds nothing, but it does not remove a required key that
        /// InputAttributes supplied.
        /// </summary>
        private Dictionary<string, object> GirdiOznitelikleri
        {
            get
            {
                var sozluk = new Dictionary<string, object>();
                if (Attributes != null)
                    foreach (var a in Attributes.Where(a => a.Key is "style" or "id" or "name"))
                        sozluk[a.Key] = a.Value;
                if (InputAttributes != null)
                    foreach (var a in InputAttributes) sozluk[a.Key] = a.Value;
                if (Required) sozluk["required"] = true;
                if (!string.IsNullOrEmpty(AutoComplete)) sozluk["autocomplete"] = AutoComplete;
                return sozluk;
            }
        }

        public async Task FocusAsync() => await girdi.FocusAsync();
    }
}
