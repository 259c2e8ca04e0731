/*
 * Card page for one employee, kept as a tab in the tab layout with its data in PersonelModel.
 * OnCreatingPage loads the employee when an id is passed, gives HakedisPersonel the same a_id and
 * adds the name to the tab title. Saving inserts or updates depending on a_id, then opens the
 * PersonelAra list and closes this card. Deleting asks first and then closes the card. Server
 * calls count as successful only when the status is OK and DURUM equals the message of
 * NUMARATOR.Sql_Success.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.FinansYonetimi.Personel.PersonelKart;

/// <summary>
/// The employee card: a code and a name above five tabs (general, identity, workplace, leave,
/// earnings). Opened with an "id" it edits that employee, without one it adds a new one.
/// </summary>
public partial class Personel
{
    [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = null!;
    [Inject] private TabLayoutManager TabPageManager { get; set; } = null!;
    [Inject] private ApiService Api { get; set; } = null!;

    private MessageBox MessageBox = null!;
    private ToastProvider Toast = null!;

    public string Title { get; set; } = "Personel";
    public string Id { get; set; } = "finansyonetimi_personel_kart";
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.GeneralSave;
    public ITabLayoutPage? Parent { get; set; }
    public Guid GUID { get; set; }
    public bool SinglePage => false;
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; } = TabLayoutFooterButtonType.None;
    public bool FromPopup { get; set; }
    public Dictionary<string, object?> PageParameters { get; set; } = new();

    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment = null!;
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get => _footerFragment;
        set => _footerFragment = value;
    }

    public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();

    /// <summary>
    /// Drops the pending popup callbacks without running them.
    /// </summary>
    public async Task ClearPopupSelectedFunctions() => PageSelectBox_PopupSelectFunctions.Clear();

    public async Task OnPopupItemSelected<TData>(TData data)
    {
        // The loop runs over a copy, so callbacks may change the list. The list is then emptied,
        // so each callback serves one selection only.
        foreach (Func<object, Task> func in PageSelectBox_PopupSelectFunctions.ToList())
            await func(data!);

        PageSelectBox_PopupSelectFunctions.Clear();
    }

    protected PersonelModel PersonelModel { get; set; } = new();

    protected BYMModels.Models.Api.PersonelModel HakedisPersonel { get; set; } = new();

    private static readonly (string, string)[] Sekmeler =
    {
        ("genel", "genelbilgiler"), ("kimlik", "kimlikbilgileri"), ("isyeri", "isyeribilgileri"), ("izin", "izinbilgileri"), ("hakedis", "hakedisbilgileri")
    };

    /// <summary>
    /// Takes the first item of one of the Sekmeler pairs; the card opens on "genel".
    /// </summary>
    private string AktifSekme = "genel";

    protected override void OnInitialized()
    {
        Title = Localizer["personel"];
        _footerFragment = context => Footer;
        base.OnInitialized();
    }

    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        // With no "id" parameter the Value is null. So a missing id and "0" both leave an empty
        // card for a new employee.
        string? id = e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();
        if (string.IsNullOrEmpty(id) || id == "0") return;

        var check = Api.Send<PersonelModel>(EndPoints.PersonelGet, ("id", id));
        if (check.Status == System.Net.HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Sql_Success) && check.Response.ICERIK != null)
        {
            PersonelModel = check.Response.ICERIK;
            // Only the id is copied into HakedisPersonel; its other values start empty.
            HakedisPersonel = new() { a_id = PersonelModel.a_id };
            Title = Localizer["personel"].Value + " [" + PersonelModel.a_adi + "]";
            await TabPageManager.GetTabLayout()?.RefreshPage(this)!;
        }
        else
        {
            // On failure the model stays empty, and the server message, or a generic one, is
            // shown.
            Toast?.ShowError(check.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"].Value);
        }
        await InvokeAsync(StateHasChanged);
    }

    protected virtual async Task ClickedSaveButton()
    {
        // Only the name is checked before sending; whitespace counts as empty.
        if (string.IsNullOrWhiteSpace(PersonelModel.a_adi))
        {
            Toast?.ShowError(Localizer["personeladibosolamaz"]);
            return;
        }

        bool basarili;
        string? mesaj;
        // An a_id of 0 means the employee was never saved, so it is inserted; any other id updates
        // it.
        if (PersonelModel.a_id != 0)
        {
            var check = Api.Send<bool>(EndPoints.PersonelUpdate, PersonelModel);
            // An update counts only when ICERIK is true.
            basarili = check.Status == System.Net.HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Sql_Success) && check.Response.ICERIK;
            mesaj = check.Response?.MESAJ;
        }
        else
        {
            var check = Api.Send<int>(EndPoints.PersonelInsert, PersonelModel);
            // An insert counts only when the returned id is nonzero.
            basarili = check.Status == System.Net.HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Sql_Success) && check.Response.ICERIK != 0;
            mesaj = check.Response?.MESAJ;
        }

        if (!basarili)
        {
            Toast?.ShowError(mesaj ?? Localizer["islemtamamlanirkenhataolustu"].Value);
            return;
        }

        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
        TabPageLayout? page = TabPageManager.GetTabLayout();
        if (page is not null)
        {
            // The list opens before this card closes.
            await page.OpenPage<PersonelAra>();
            await page.ClosePage(this, false);
        }
    }

    protected virtual async Task ClickedDeleteButton()
    {
        // An unsaved employee cannot be deleted, so the button does nothing.
        if (PersonelModel.a_id == 0) return;

        DialogResult? result = await MessageBox.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru");
        // Anything but Yes cancels the delete.
        if (result != DialogResult.Yes) return;

        var check = Api.Send<bool>(EndPoints.PersonelDelete, ("id", PersonelModel.a_id.ToString()));
        if (check.Status == System.Net.HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Sql_Success) && check.Response.ICERIK)
        {
            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
            TabPageLayout? page = TabPageManager.GetTabLayout();
            if (page is not null) await page.ClosePage(this);
            return;
        }

        // The generic error is followed by the server message, which may be empty.
        Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value + " " + check.Response?.MESAJ);
    }

    private async Task Kapat()
    {
        TabPageLayout? page = TabPageManager.GetTabLayout();
        if (page is not null) await page.ClosePage(this);
    }

    public void Dispose()
    {
    }
}
