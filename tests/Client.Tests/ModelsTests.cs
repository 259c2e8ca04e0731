/*
 * Checks that the two model libraries agree with each other: several enum names collapse to one
 * success status, the result envelope reads its upper-case JSON keys, the EndPoints attributes are
 * found by reflection, an identity value is taken from an id property, and the session user
 * converts both ways. Each test builds its own values and shares no state.
 */
using System.Reflection;
using Client.Utilities;
using Newtonsoft.Json;
using QUAVINEXModels.Attributes;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Interfaces;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using Xunit;

namespace Client.Tests;

public class ModelsTests
{
    [Fact]
    public void Every_success_name_gives_the_same_status_and_question_and_error_stay_apart()
    {
        // The message for BASARILI is the reference value that every other success name is
        // compared against; only equality is asserted, never a particular text.
        var basarili = EnumsHelper.GetMessage(NUMARATOR.BASARILI);

        Assert.Equal(basarili, EnumsHelper.GetMessage(NUMARATOR.Basarili));
        Assert.Equal(basarili, NUMARATOR.FATURA.GetMessage());
        Assert.Equal(basarili, EnumsHelper.GetMessage<NUMARATOR>(NUMARATOR.Success));
        // The raw number 1, cast to the enum, must resolve to the same message as the named
        // success members.
        Assert.Equal(basarili, EnumsHelper.GetMessage((NUMARATOR)1));
        // This crosses libraries: the BYMModels helper's message for ISLEM_YAPILDI must equal the
        // QUAVINEXModels success message.
        Assert.Equal(basarili, BYMModels.Utilities.EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.ISLEM_YAPILDI));
        Assert.Equal(basarili, EnumsHelper.GetMessage(MESAJ_TURU.BASARILI));

        var soru = EnumsHelper.GetMessage(NUMARATOR.SORU);
        var hata = BYMModels.Utilities.EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.HATA);
        Assert.Equal(soru, BYMModels.Utilities.EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.SORU));
        Assert.Equal(hata, EnumsHelper.GetMessage(NUMARATOR.HATA));
        // A distinct count of 3 proves that the success, question and error messages stayed three
        // separate values even though several names share each one.
        Assert.Equal(3, new[] { basarili, soru, hata }.Distinct().Count());
        Assert.NotEqual(basarili, EnumsHelper.GetMessage(NUMARATOR.PostaKutusuVar));
    }

    [Fact]
    public void Envelope_reads_its_keys_from_json()
    {
        // DURUM arrives as the name "SORU". The assertion below expects the message for
        // NUMARATOR.SORU back, so the envelope holds the status in its message form, not as the
        // raw name.
        var model = JsonConvert.DeserializeObject<ResultsModel<List<int>>>("{\"DURUM\":\"SORU\",\"MESAJ\":\"Devam?\",\"ICERIK\":[4,5]}");

        Assert.Equal(EnumsHelper.GetMessage(NUMARATOR.SORU), model.DURUM);
        Assert.Equal("Devam?", model.MESAJ);
        Assert.Equal([4, 5], model.ICERIK);
    }

    [Fact]
    public void Select_box_routes_are_found_through_the_plain_attribute_types()
    {
        var properties = typeof(EndPoints).GetProperties();

        // GetCustomAttribute yields null for properties without the attribute, hence the filter.
        // The singles use SelectMany because one property may carry several of them.
        var list = properties.Select(p => p.GetCustomAttribute<SelectBoxEndPointAttribute>()).Where(a => a != null).ToList();
        var singles = properties.SelectMany(p => p.GetCustomAttributes<SelectBoxSingleGetAttribute>()).ToList();
        // Single throws if no property is named StokSearchMamul, so renaming that endpoint fails
        // here first.
        var search = properties.Single(p => p.Name == nameof(EndPoints.StokSearchMamul)).GetCustomAttribute<SelectBoxSearchAttribute>();

        Assert.Contains(list, a => a.GetEndPointType() == typeof(QUAVINEXModels.Models.Api.CariModel));
        Assert.Contains(singles, a => a.GetModelType() == typeof(QUAVINEXModels.Models.Api.CariModel));
        Assert.Equal(typeof(QUAVINEXModels.Models.Api.StokMamulResultModel), search.GetSearchType());
        Assert.Equal("kod", search.GetColumnName());
    }

    [Fact]
    public void Identity_value_comes_from_the_id_property()
    {
        Assert.Equal(42, new Kayit { id = 42 }.GetIdentityColumnValue());
        // Calling the extension on a null model must return null rather than throw.
        Assert.Null(((IBYMApiModel)null).GetIdentityColumnValue());
    }

    [Fact]
    public void Session_user_converts_between_the_two_libraries()
    {
        var bym = new BYMModels.Models.BaseBussinesModels.UserFrmModel { KullaniciKodu = "K1", SubeId = 3, Peryot_Star = new DateTime(2026, 1, 1) };

        // Implicit conversions in both directions; the round trip must carry the code, branch and
        // period start across unchanged.
        QUAVINEXModels.Models.BaseBussinesModels.UserFrmModel quavinex = bym;
        BYMModels.Models.BaseBussinesModels.UserFrmModel geri = quavinex;

        Assert.Equal("K1", geri.KullaniciKodu);
        Assert.Equal(3, geri.SubeId);
        Assert.Equal(new DateTime(2026, 1, 1), quavinex.Peryot_Star);
    }

    /// <summary>
    /// The smallest IBYMApiModel possible: only a lower-case id, which the identity test reads back
    /// as 42.
    /// </summary>
    private sealed class Kayit : IBYMApiModel
    {
        public int id { get; set; }
    }
}
