/*
 * Runs a two-step second-factor login dialog. A caller awaits Init with the login result rows and
 * an e-mail. The user then picks e-mail or, when the account allows it, SMS, and SendCode posts
 * the user id and chosen method to the Auth2FA endpoint. Six one-character inputs collect the
 * code, and SubmitCode posts it to the same endpoint. The codeSent flag picks which step
 * BuildContent renders, and a one-second timer counts timeRemaining down from 300 and locks the
 * inputs at zero. The task from Init completes when Close hides the popup and passes the result to
 * EndWait.
 */
using QUAVINEXModels;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.Models.BaseBussinesModels.Reporting;
using QUAVINEXModels.Models.BaseBussinesModels.ResultModels;
using QUAVINEXModels.Utilities;
using QUAVINEXModels.ResourceStrings;

using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using System.Timers;

using QUAVINEXModels.Models.Common;
using Client.Utilities;
using Client.Components.General;

using DevExpress.Blazor;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Client.Components.Resources;



namespace Client.Comps
{
    /// <summary>
    /// A bool-returning dialog built on DialogComponent, rendered entirely in code through
    /// BuildRenderTree and BuildContent rather than markup.
    /// </summary>
    public class Login2FA : Client.Components.General.DialogComponent<bool>
    {
        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject]
        private PermissionManager permissionManager { get; set; }
        [Inject]
        private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private Client.Services.EnumService EnumService { get; set; }
        [Inject]
        private Client.Services.DateTimeService DateTimeService { get; set; }
        [Inject]
        private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject]
        private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private Client.Services.ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private Client.Services.ApiService Api { get; set; }

        [Inject]
        private Client.Services.LoadingManager LoadingManager { get; set; }

        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it stays null until the component
        /// has rendered once; Init and Close both go through it.
        /// </summary>
        protected Client.Components.General.Popup Popup { get; set; }

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree and used by SendCode and SubmitCode
        /// to show server errors.
        /// </summary>
        protected Client.Components.General.MessageBox MessageBox { get; set; }

        /// <summary>
        /// Turned on while SendCode waits on the server, and also written back by the loading
        /// panel's VisibleChanged callback.
        /// </summary>
        private bool LoadingPanelVisible = false;
        /// <summary>
        /// False renders the method choice step and true renders the code entry step.
        /// </summary>
        private bool codeSent = false;
        private string userEmail = "";
        private string userPhone = "";
        /// <summary>
        /// 1 means e-mail and 2 means SMS, matching the two options BuildContent draws; null keeps
        /// the send button disabled.
        /// </summary>
        private int? selectedMethod = null;
        /// <summary>
        /// Seconds left to enter the code; 300 gives the five-minute window that OnTimerElapsed
        /// counts down one tick at a time.
        /// </summary>
        private int timeRemaining = 300;
        /// <summary>
        /// One entry per input box, each holding at most one character after OnCodeInput; null or
        /// empty marks a box not yet filled.
        /// </summary>
        private string[] codeDigits = new string[6];
        private System.Timers.Timer timer;
        /// <summary>
        /// User id taken from a_userid in Init and sent as master_user in both requests.
        /// </summary>
        protected int master { get; set; }
        /// <summary>
        /// Index of the box drawn with the focused class.
        /// </summary>
        private int currentFocusIndex = 0;
        /// <summary>
        /// True only when the first login row has a_2fa set and a non-empty a_gsm; it decides
        /// whether the SMS option is drawn at all.
        /// </summary>
        private bool gsm = false;

        /// <summary>
        /// Filled by element reference captures during rendering so focusElement can target a box
        /// by its index.
        /// </summary>
        private ElementReference[] inputRefs = new ElementReference[6];

        /// <summary>
        /// Emitted as raw markup after the popup by BuildRenderTree, and it styles the classes that
        /// BuildContent assigns.
        /// </summary>
        private const string AuthStyles = @"<style>
    .auth-container {
        max-width: 450px;
        margin: 2rem auto;
        padding: 2rem;
        background: white;
        border-radius: 10px;
        box-shadow: 0 0 20px rgba(0, 0, 0, 0.1);
    }

    .auth-step {
        display: flex;
        flex-direction: column;
        gap: 1.5rem;
    }

    .method-options {
        display: flex;
        flex-direction: column;
        gap: 1rem;
    }

    .method-option {
        padding: 1rem;
        border: 1px solid #ddd;
        border-radius: 8px;
        cursor: pointer;
        transition: all 0.2s;
        display: flex;
        flex-direction: column;
        gap: 0.5rem;
    }

        .method-option.selected {
            border-color: #4a6bff;
            background-color: #f5f8ff;
        }

        .method-option i {
            font-size: 1.5rem;
            color: #4a6bff;
        }

    .method-detail {
        font-size: 0.9rem;
        color: #666;
    }

    .code-input-container {
        display: flex;
        flex-direction: column;
        gap: 1.5rem;
        align-items: center;
    }

    .code-inputs {
        display: flex;
        gap: 0.5rem;
    }

    .code-input {
        width: 3rem;
        height: 3.5rem;
        text-align: center;
        font-size: 1.5rem;
        border: 1px solid #ddd;
        border-radius: 8px;
        transition: all 0.2s;
    }

        .code-input:focus, .code-input.focused {
            border-color: #4a6bff;
            outline: none;
            box-shadow: 0 0 0 2px rgba(74, 107, 255, 0.2);
        }

        .code-input:disabled {
            background-color: #f5f5f5;
            cursor: not-allowed;
        }

    .timer {
        font-size: 0.9rem;
        color: #4a6bff;
    }

        .timer.expired {
            color: #ff4a4a;
        }

    .btn {
        padding: 0.75rem 1.5rem;
        border-radius: 8px;
        border: none;
        cursor: pointer;
        font-weight: 500;
        transition: all 0.2s;
    }

    .btn-primary {
        background-color: #4a6bff;
        color: white;
        width: 100%;
    }

        .btn-primary:disabled {
            background-color: #cccccc;
            cursor: not-allowed;
        }

    .btn-link {
        background: none;
        color: #4a6bff;
        text-decoration: underline;
        padding: 0;
    }
</style>";

        /// <summary>
        /// Resets every per-attempt field first, so a reused instance starts at the method step
        /// with a full 300 seconds and no leftover timer. Only the first row of data is read, and
        /// an empty list makes First throw. Popup must already have been captured by a render, and
        /// the returned task stays pending until Close calls EndWait.
        /// </summary>
        public async Task<bool> Init(List<LoginResultModel> data, string eposta)
        {
            gsm = false;
            codeSent = false;
            LoadingPanelVisible = false;
            selectedMethod = null;
            Array.Fill(codeDigits, null);
            timeRemaining = 300;
            currentFocusIndex = 0;
            timer?.Dispose();

            master = data.First().a_userid;
            userEmail = eposta;
            userPhone = data.First().a_gsm;
            if(data.First().a_2fa)
            {
                string gsmK = data.First().a_gsm;
                if(!string.IsNullOrEmpty(gsmK))
                {
                    gsm = true;
                }
            }

            // Re-render before showing, so the popup opens with the new e-mail, phone and options
            // instead of the previous attempt's state.
            StateHasChanged();

            await Popup?.Show();
            return await WaitAsync();
        }
        /// <summary>
        /// Only records the choice; the EventCallback re-render after the click redraws the
        /// selected border and enables the send button.
        /// </summary>
        private void SelectMethod(int method)
        {
            selectedMethod = method;
        }

        private async Task SendCode()
        {
            // Show the loading panel and yield with Task.Delay so the renderer can draw it before
            // the blocking Api.Send call, whose result is read directly without awaiting.
            LoadingPanelVisible = true;
            StateHasChanged();
            
            await Task.Delay(1);
            // selectedMethod is read with the null-forgiving operator; the button that calls
            // SendCode is disabled while it has no value.
            var result = Api.Send<bool>(EndPoints.Auth2FA, new Login2FARequestModel
            {
                master_user = master,
                secenek = selectedMethod!.Value
            });
            LoadingPanelVisible = false;

            // Success needs all three: HTTP 200, a DURUM equal to the message for
            // NUMARATOR.BASARILI, and ICERIK true. Anything else, including a null Response, goes
            // to the error box, which uses MESAJ when present and the localized birhataolustu text
            // otherwise.
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && result.Response.ICERIK == true )
            {
                // Switching codeSent moves BuildContent to the code entry step, and the timer
                // counts from whatever timeRemaining Init or ResetVerification left.
                codeSent = true;
                StartTimer();
                StateHasChanged();
            }
            else
            {
                StateHasChanged();
                MessageBox?.ShowError(result.Response?.MESAJ ?? Localizer["birhataolustu"].Value, "Hata");
            }
      
        }
        /// <summary>
        /// System.Timers.Timer raises Elapsed every 1000 ms on a thread pool thread, repeating
        /// until OnTimerElapsed stops it at zero.
        /// </summary>
        private void StartTimer()
        {
            timer = new System.Timers.Timer(1000); // 1 second
            timer.Elapsed += OnTimerElapsed;
            timer.Start();
        }

        /// <summary>
        /// Bound to the oninput event of box index. The raw value is stored first, so clearing a
        /// box records an empty digit. For example, pasting 45 into box 1 keeps only 5 and moves
        /// focus to box 2. Box 5 is the last, so focus moves no further after it.
        /// </summary>
        private async Task OnCodeInput(ChangeEventArgs e, int index)
        {
            string value = e.Value?.ToString() ?? "";
            codeDigits[index] = value;

            if (!string.IsNullOrEmpty(value))
            {
                // If multiple characters were entered, keep only the last one
                if (value.Length > 1)
                {
                    value = value[^1].ToString(); // C# 8+ syntax for last char
                    codeDigits[index] = value;
                }

                // Move focus to next input if not last
                if (index < 5)
                {
                    currentFocusIndex = index + 1;
                    // focusElement is a JavaScript function called through interop with the
                    // captured element of the next box.
                    await JsRuntime.InvokeVoidAsync("focusElement", inputRefs[currentFocusIndex]);
                }
            }

            StateHasChanged();
        }
        /// <summary>
        /// keydown fires before the browser removes the character, so codeDigits still holds the
        /// old value. The first Backspace on a filled box clears it through OnCodeInput, and a
        /// second Backspace on the now-empty box moves focus back one. Box 0 never moves back.
        /// </summary>
        private async Task OnCodeKeyDown(KeyboardEventArgs e, int index)
        {
            if (e.Key == "Backspace" || e.Key == "Delete")
            {
                // If current input is empty and backspace is pressed, go back to previous input
                if (string.IsNullOrEmpty(codeDigits[index]) && index > 0)
                {
                    currentFocusIndex = index - 1;
                    await JsRuntime.InvokeVoidAsync("focusElement", inputRefs[currentFocusIndex]);
                }
            }
            StateHasChanged();
        }

        /// <summary>
        /// Keeps currentFocusIndex in step with clicks or tabbing, so the focused class follows the
        /// box the user is in.
        /// </summary>
        private async Task OnCodeFocusIn(FocusEventArgs e, int index)
        {
            currentFocusIndex = index;
            await JsRuntime.InvokeVoidAsync("focusElement", inputRefs[currentFocusIndex]);
        }
        /// <summary>
        /// Checks only that all six entries are non-empty, not that they are digits, and this
        /// drives the enabled state of the verify button.
        /// </summary>
        private bool IsCodeComplete()
        {
            return codeDigits.All(d => !string.IsNullOrEmpty(d));
        }

        /// <summary>
        /// Wired to the button shown after expiry. It returns to the method step with a fresh 300
        /// seconds and drops the old timer, while the e-mail, phone and gsm flag from Init stay as
        /// they were.
        /// </summary>
        private void ResetVerification()
        {
            codeSent = false;
            selectedMethod = null;
            Array.Fill(codeDigits, null);
            timeRemaining = 300;
            currentFocusIndex = 0;
            timer?.Dispose();
        }
        public void Dispose()
        {
            timer?.Dispose();
        }
        /// <summary>
        /// Joins the six boxes in order, so 1,2,3,4,5,6 becomes 123456, and sends the result with
        /// the same user id and method as SendCode. On the same three-part success check the dialog
        /// closes with true. Otherwise the error box appears and the entered digits stay for
        /// another try.
        /// </summary>
        private async Task SubmitCode()
        {
            string girilenkod = String.Join("", codeDigits);
            var result = Api.Send<bool>(EndPoints.Auth2FA, new Login2FARequestModel
            {
                master_user = master,
                secenek = selectedMethod!.Value,
                kod = girilenkod
            });

            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && result.Response.ICERIK == true )
            {
                await Close(true);
            }
            else
            {
                MessageBox?.ShowError(result.Response?.MESAJ ?? Localizer["birhataolustu"].Value, "Hata");
      
            }

        }

        /// <summary>
        /// The popup hides its close button and ignores Escape and outside clicks, so within this
        /// class the dialog ends only through Close, which SubmitCode calls after a successful
        /// check. The body wraps BuildContent in the loading panel, and the reference captures fill
        /// Popup and MessageBox for later calls.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Client.Components.General.Popup>(0);
            builder.AddAttribute(1, "MinWidth", "30vw");
            builder.AddAttribute(2, "MinHeight", "30vh");
            builder.AddAttribute(3, "ShowCloseButton", false);
            builder.AddAttribute(4, "CloseOnEscape", false);
            builder.AddAttribute(5, "CloseOnOutsideClick", false);
            builder.AddAttribute(6, "Body", (RenderFragment<IPopupElementInfo>)(context => body =>
            {
                body.OpenComponent<Client.Components.General.LoadingPanelComponent>(7);
                body.AddAttribute(8, "Visible", LoadingPanelVisible);
                body.AddAttribute(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { LoadingPanelVisible = value; }));
                body.AddAttribute(10, "ChildContent", (RenderFragment)BuildContent);
                body.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(11, component => Popup = (Client.Components.General.Popup)component);
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.General.MessageBox>(12);
            builder.AddComponentReferenceCapture(13, component => MessageBox = (Client.Components.General.MessageBox)component);
            builder.CloseComponent();

            builder.AddMarkupContent(14, AuthStyles);
        }

        /// <summary>
        /// codeSent picks which step is drawn. Sequence numbers are fixed per source position, so
        /// the loop reuses 40 to 49 for each of the six inputs, as Blazor's diffing expects.
        /// </summary>
        private void BuildContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "p-5");
            if (!codeSent)
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "auth-step");
                builder.AddMarkupContent(4, "<h3>Doğrulama Yöntemini Seçin</h3>");
                builder.AddMarkupContent(5, "<p>Hesabınıza giriş yapabilmek için size bir doğrulama kodu göndereceğiz.</p>");

                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "method-options");

                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "method-option " + (selectedMethod == 1 ? "selected" : ""));
                builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectMethod(1)));
                builder.AddMarkupContent(11, "<i class=\"fas fa-envelope\"></i>");
                builder.AddMarkupContent(12, "<span>E-Posta ile Gönder</span>");
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "method-detail");
                builder.AddContent(15, userEmail);
                builder.CloseElement();
                builder.CloseElement();

                // gsm can only be true when userPhone holds the same non-empty a_gsm from Init, so
                // the Length read below sees a string.
                if (gsm)
                {
                    builder.OpenElement(16, "div");
                    builder.AddAttribute(17, "class", "method-option " + (selectedMethod == 2 ? "selected" : ""));
                    builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectMethod(2)));
                    builder.AddMarkupContent(19, "<i class=\"fas fa-mobile-alt\"></i>");
                    builder.AddMarkupContent(20, "<span>SMS ile Gönder</span>");
                    builder.OpenElement(21, "div");
                    builder.AddAttribute(22, "class", "method-detail");
                    builder.AddContent(23, "******");
                    // Masks the number: a 10-character value ending in 4567 shows as ******
                    // followed by 4567, and a value of four characters or fewer shows only the
                    // asterisks.
                    builder.AddContent(24, userPhone.Length > 4 ? userPhone.Substring(userPhone.Length - 4) : "");
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.CloseElement();

                builder.OpenElement(25, "button");
                builder.AddAttribute(26, "class", "btn btn-primary");
                builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SendCode));
                // Blazor omits a false disabled attribute, so the button is disabled only while no
                // method is chosen.
                builder.AddAttribute(28, "disabled", !selectedMethod.HasValue);
                builder.AddContent(29, "Kodu Gönder");
                builder.CloseElement();

                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "auth-step");
                builder.AddMarkupContent(32, "<h3>Doğrulama Kodunu Girin</h3>");
                builder.OpenElement(33, "p");
                // Any method other than 1 is worded as the phone.
                builder.AddContent(34, selectedMethod == 1 ? "E-Posta adresinize" : "Telefon numaranıza");
                builder.AddContent(35, " gönderilen 6 haneli kodu giriniz.");
                builder.CloseElement();

                builder.OpenElement(36, "div");
                builder.AddAttribute(37, "class", "code-input-container");

                builder.OpenElement(38, "div");
                builder.AddAttribute(39, "class", "code-inputs");
                for (int i = 0; i < 6; i++)
                {
                    // Copy the loop variable, because a for loop shares i across iterations;
                    // lambdas capturing i would all see 6 after the loop and index past both
                    // arrays.
                    int index = i;
                    builder.OpenElement(40, "input");
                    builder.AddAttribute(41, "type", "text");
                    builder.AddAttribute(42, "maxlength", "1");
                    builder.AddAttribute(43, "class", "code-input " + (index == currentFocusIndex ? "focused" : ""));
                    builder.AddAttribute(44, "value", codeDigits[index]);
                    builder.AddAttribute(45, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnCodeInput(e, index)));
                    builder.AddAttribute(46, "onfocusin", EventCallback.Factory.Create<FocusEventArgs>(this, e => OnCodeFocusIn(e, index)));
                    builder.AddAttribute(47, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => OnCodeKeyDown(e, index)));
                    // All six boxes lock once time runs out.
                    builder.AddAttribute(48, "disabled", timeRemaining <= 0);
                    builder.AddElementReferenceCapture(49, reference => inputRefs[index] = reference);
                    builder.CloseElement();
                }
                builder.CloseElement();

                builder.OpenElement(50, "div");
                builder.AddAttribute(51, "class", "timer " + (timeRemaining <= 0 ? "expired" : ""));
                if (timeRemaining > 0)
                {
                    builder.OpenElement(52, "span");
                    builder.AddContent(53, "Kalan Süre: ");
                    // The m\:ss format shows minutes and zero-padded seconds: 300 shows as 5:00
                    // and 65 as 1:05.
                    builder.AddContent(54, TimeSpan.FromSeconds(timeRemaining).ToString("m\\:ss"));
                    builder.CloseElement();
                }
                else
                {
                    builder.AddMarkupContent(55, "<span>Süre Doldu!</span>");
                }
                builder.CloseElement();

                if (timeRemaining <= 0)
                {
                    builder.OpenElement(56, "button");
                    builder.AddAttribute(57, "class", "btn btn-link");
                    builder.AddAttribute(58, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ResetVerification));
                    builder.AddContent(59, "Yeni Kod Gönder");
                    builder.CloseElement();
                }

                builder.CloseElement();

                builder.OpenElement(60, "button");
                builder.AddAttribute(61, "class", "btn btn-primary");
                builder.AddAttribute(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SubmitCode));
                // Enabled only when all six boxes are filled and time remains.
                builder.AddAttribute(63, "disabled", !IsCodeComplete() || timeRemaining <= 0);
                builder.AddContent(64, "Doğrula");
                builder.CloseElement();

                builder.CloseElement();
            }
            builder.CloseElement();
        }

        #region Timer

        /// <summary>
        /// Takes one second off per tick and stops the timer at zero, so the countdown ends there.
        /// Elapsed runs off the renderer's context, which is why the re-render goes through
        /// InvokeAsync.
        /// </summary>
        private void OnTimerElapsed(object? sender, ElapsedEventArgs args)
        {
            timeRemaining--;
            if (timeRemaining <= 0)
                timer.Stop();

            InvokeAsync(StateHasChanged);
        }
        #endregion

        /// <summary>
        /// Hides the popup before EndWait hands data to whoever is awaiting the task from Init.
        /// </summary>
        public async Task Close(bool data)
        {
            await Popup?.Close();
            EndWait(data);
        }
    }
}
