/*
 * Gathers the client's API endpoint descriptions in one static class. Each public static property
 * holds an ApiRequestOption built from a first argument that groups related calls, an optional
 * second argument that names an action, and a RequestType verb. Nothing here sends a request or
 * joins the parts; callers read a property by name and pass the value on. Where two properties
 * share both strings, only the verb tells them apart, so the verb is part of each endpoint's
 * identity. Some properties carry attributes that attach a model type or a cache mark as metadata,
 * leaving the built values unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using QUAVINEXModels.Attributes;
using QUAVINEXModels.Models.Api;
using Client.Components.Attributes;
using ReceteModel = QUAVINEXModels.Models.Api.ReceteModel;
using StokMasrafResultModel = BYMModels.Models.Api.StokMasrafResultModel;

namespace Client.Utilities;

/// <summary>
/// CA1515 is the .NET analyzer rule that suggests making public types internal. The suppression
/// keeps EndPoints public, so assemblies that reference this one can read its properties. The class
/// is static, so it cannot be instantiated or inherited. Each property's private setter lets only
/// code inside this class replace an endpoint after its initializer runs. With no static
/// constructor, the runtime may run the initializers at any point before the first property is
/// read, in their textual order.
/// </summary>
[SuppressMessage("Maintainability", "CA1515:Consider making public types internal")]
public static class EndPoints
{
    #region AUTH

    /// <summary>
    /// Every auth entry uses the first argument auth with POST, AuthCheckToken and AuthUserID
    /// included, so the second argument alone separates them. A new entry in this group that reused
    /// an existing second argument would be built from the same three values as the older one, and
    /// nothing here could tell the two apart.
    /// </summary>
    public static ApiRequestOption AuthLogin { get; private set; } = new("auth", "login", RequestType.POST);
    public static ApiRequestOption AuthGetCompanies { get; private set; } = new("auth", "company", RequestType.POST);
    public static ApiRequestOption AuthFilterCompanies { get; private set; } = new("auth", "searchcompany", RequestType.POST);
    public static ApiRequestOption AuthCreateToken { get; private set; } = new("auth", "createtoken", RequestType.POST);
    public static ApiRequestOption Auth2FA { get; private set; } = new("auth", "2fa", RequestType.POST);
    public static ApiRequestOption AuthCheckToken { get; private set; } = new("auth", "checktoken", RequestType.POST);
    public static ApiRequestOption AuthSingOut { get; private set; } = new("auth", "singout", RequestType.POST);
    /// <summary>
    /// AuthChangeFirma and AuthChangeFirmaToken are separate POST entries whose second arguments
    /// differ only by the token suffix. Either one builds a valid option and nothing in this class
    /// checks which one a caller picks, so read the second argument before choosing.
    /// </summary>
    public static ApiRequestOption AuthChangeFirma { get; private set; } = new("auth", "changefirma", RequestType.POST);
    public static ApiRequestOption AuthChangeFirmaToken { get; private set; } = new("auth", "changefirmatoken", RequestType.POST);
    public static ApiRequestOption AuthUserID { get; private set; } = new("auth", "userid", RequestType.POST);

    #endregion

    #region PASSWORD RESET

    /// <summary>
    /// All four password entries share the hyphenated first argument forgot-password and use POST,
    /// the code check included. Their hyphens are part of the strings, while most other groups run
    /// words together in lowercase, so copy these values exactly as written rather than rebuilding
    /// them in a neighbouring group's style.
    /// </summary>
    public static ApiRequestOption ResetPasswordMail { get; private set; } = new("forgot-password", "reset-password-mail", RequestType.POST);//Şifremi unuttum mail kodu gönderim EP
    public static ApiRequestOption VerifyPasswordResetCode { get; private set; } = new("forgot-password", "verify-code", RequestType.POST);//Şifremi unuttum mail kodu doğrulama EP
    public static ApiRequestOption SetNewPassword { get; private set; } = new("forgot-password", "set-new-password", RequestType.POST);//Şifremi unuttum yeni şifre belirleme
    public static ApiRequestOption PasswordRenewal { get; private set; } = new("forgot-password", "password-renewal", RequestType.POST);//Şifre yenileme

    #endregion

    #region DASHBOARD

    /// <summary>
    /// DashboardGet uses the two-argument constructor, which supplies no second argument. The same
    /// form appears throughout the class for a resource's plain get, insert, update and delete,
    /// while the three-argument form adds an action string. DashboardCard passes DashboardCards
    /// with capitals and uses POST; the case stays exactly as written.
    /// </summary>
    public static ApiRequestOption DashboardGet { get; private set; } = new("dashboard", RequestType.GET);
    public static ApiRequestOption DashboardGetAuthLog { get; private set; } = new("dashboard", "authlog", RequestType.GET);
    public static ApiRequestOption DashboardCard { get; private set; } = new("dashboard", "DashboardCards", RequestType.POST);

    #endregion

    #region ABOUT TOUR

    /// <summary>
    /// The tour pair separates reading from writing by string as well as by verb: TourHasSeen is a
    /// GET on hasseen and TourMarkAsSeen is a POST on markasseen. Renaming one leaves the other
    /// unchanged.
    /// </summary>
    public static ApiRequestOption TourHasSeen { get; private set; } = new("tour", "hasseen", RequestType.GET);
    public static ApiRequestOption TourMarkAsSeen { get; private set; } = new("tour", "markasseen", RequestType.POST);

    #endregion
    #region RECETE

    /// <summary>
    /// ReceteModel resolves through the alias at the top of the file to the type in the imported
    /// models API namespace. C# looks up aliases before types from imported namespaces, so the
    /// binding holds even if another imported namespace declares a ReceteModel. Generic attributes
    /// such as SelectBoxEndPoint&lt;T&gt; need C# 11 or later, and their type argument is fixed at
    /// compile time as metadata on this property.
    /// </summary>
    [SelectBoxEndPoint<ReceteModel>]
    public static ApiRequestOption ReceteGetList { get; private set; } = new("recete", "list", RequestType.GET);
    /// <summary>
    /// A list entry tagged SelectBoxEndPoint&lt;T&gt;, paired with a bare GET tagged
    /// SelectBoxSingleGet&lt;T&gt; for the same T, recurs in many groups below, for example
    /// Operator, Makine, Istasyon and Rota. The two attributes do not reference each other, so
    /// renaming a model means updating both tags by hand.
    /// </summary>
    [SelectBoxSingleGet<ReceteModel>]
    public static ApiRequestOption ReceteGet { get; private set; } = new("recete", RequestType.GET);
    /// <summary>
    /// Delete, Insert and Update reuse ReceteGet's first argument and have no second argument, so
    /// these four entries differ only in RequestType. Changing the first argument on one of them
    /// alone would separate that call from the rest of the group, which still uses recete.
    /// </summary>
    public static ApiRequestOption ReceteDelete { get; private set; } = new("recete", RequestType.DELETE);
    public static ApiRequestOption ReceteInsert { get; private set; } = new("recete", RequestType.POST);
    public static ApiRequestOption ReceteUpdate { get; private set; } = new("recete", RequestType.PUT);
    /// <summary>
    /// ReceteMaliyetGuncelle is a POST with its own second argument, maliyetguncelle, rather than a
    /// PUT on the bare resource like ReceteUpdate. The two are separate endpoints and cannot
    /// replace each other.
    /// </summary>
    public static ApiRequestOption ReceteMaliyetGuncelle { get; private set; } = new("recete", "maliyetguncelle", RequestType.POST);

    #endregion
    #region OPERATOR

    [SelectBoxEndPoint<OperatorModel>]
    public static ApiRequestOption OperatorGetList { get; private set; } = new("operator", "list", RequestType.GET);
    [SelectBoxSingleGet<OperatorModel>]
    public static ApiRequestOption OperatorGet { get; private set; } = new("operator", RequestType.GET);
    public static ApiRequestOption OperatorDelete { get; private set; } = new("operator", RequestType.DELETE);
    public static ApiRequestOption OperatorInsert { get; private set; } = new("operator", RequestType.POST);
    public static ApiRequestOption OperatorUpdate { get; private set; } = new("operator", RequestType.PUT);
    /// <summary>
    /// The second argument getlistfromistasyonid also appears in MakineGetListFromIstasyonId under
    /// a different first argument, so the action string alone does not identify an endpoint; the
    /// first argument operator keeps this one apart. Neither entry carries a select-box attribute,
    /// unlike OperatorGetList.
    /// </summary>
    public static ApiRequestOption OperatorGetListFromIstasyonId { get; private set; } = new("operator", "getlistfromistasyonid", RequestType.GET);

    #endregion
    #region MAKINE

    [SelectBoxEndPoint<MakineModel>]
    public static ApiRequestOption MakineGetList { get; private set; } = new("makine", "list", RequestType.GET);
    [SelectBoxSingleGet<MakineModel>]
    public static ApiRequestOption MakineGet { get; private set; } = new("makine", RequestType.GET);
    public static ApiRequestOption MakineDelete { get; private set; } = new("makine", RequestType.DELETE);
    public static ApiRequestOption MakineInsert { get; private set; } = new("makine", RequestType.POST);
    public static ApiRequestOption MakineUpdate { get; private set; } = new("makine", RequestType.PUT);
    public static ApiRequestOption MakineGetListFromIstasyonId { get; private set; } = new("makine", "getlistfromistasyonid", RequestType.GET);

    #endregion
    #region ISTASYON

    [SelectBoxEndPoint<IstasyonModel>]
    public static ApiRequestOption IstasyonGetList { get; private set; } = new("istasyon", "list", RequestType.GET);
    [SelectBoxSingleGet<IstasyonModel>]
    public static ApiRequestOption IstasyonGet { get; private set; } = new("istasyon", RequestType.GET);
    public static ApiRequestOption IstasyonGetFromKod { get; private set; } = new("istasyon", "fromkod", RequestType.GET);
    /// <summary>
    /// IstasyonGetFromKod and IstasyonGetLastNo are GETs with their own second arguments. The
    /// lastno string recurs under operasyon, rota and uretimemri, where only the first argument
    /// tells the entries apart.
    /// </summary>
    public static ApiRequestOption IstasyonGetLastNo { get; private set; } = new("istasyon", "lastno", RequestType.GET);
    public static ApiRequestOption IstasyonDelete { get; private set; } = new("istasyon", RequestType.DELETE);
    public static ApiRequestOption IstasyonInsert { get; private set; } = new("istasyon", RequestType.POST);
    public static ApiRequestOption IstasyonUpdate { get; private set; } = new("istasyon", RequestType.PUT);

    #endregion
    #region OPERASYON

    [SelectBoxEndPoint<OperasyonModel>]
    public static ApiRequestOption OperasyonGetList { get; private set; } = new("operasyon", "list", RequestType.GET);
    [SelectBoxSingleGet<OperasyonModel>]
    public static ApiRequestOption OperasyonGet { get; private set; } = new("operasyon", RequestType.GET);
    public static ApiRequestOption OperasyonDelete { get; private set; } = new("operasyon", RequestType.DELETE);
    public static ApiRequestOption OperasyonInsert { get; private set; } = new("operasyon", RequestType.POST);
    public static ApiRequestOption OperasyonUpdate { get; private set; } = new("operasyon", RequestType.PUT);
    public static ApiRequestOption OperasyonGetLastNo { get; private set; } = new("operasyon", "lastno", RequestType.GET);
    /// <summary>
    /// Reading and writing the timeline use different second arguments, timelinelist for the GET
    /// and timeline for the POST. Many pairs elsewhere share one string and differ only by verb,
    /// but here renaming one leaves the other unchanged.
    /// </summary>
    public static ApiRequestOption OperasyonGetTimelineList { get; private set; } = new("operasyon", "timelinelist", RequestType.GET);
    public static ApiRequestOption OperasyonUpdateTimelineList { get; private set; } = new("operasyon", "timeline", RequestType.POST);

    #endregion
    #region ROTA

    [SelectBoxEndPoint<RotaModel>]
    public static ApiRequestOption RotaGetList { get; private set; } = new("rota", "list", RequestType.GET);
    [SelectBoxSingleGet<RotaModel>]
    public static ApiRequestOption RotaGet { get; private set; } = new("rota", RequestType.GET);
    public static ApiRequestOption RotaDelete { get; private set; } = new("rota", RequestType.DELETE);
    public static ApiRequestOption RotaInsert { get; private set; } = new("rota", RequestType.POST);
    public static ApiRequestOption RotaUpdate { get; private set; } = new("rota", RequestType.PUT);
    public static ApiRequestOption RotaGetLastNo { get; private set; } = new("rota", "lastno", RequestType.GET);
    /// <summary>
    /// RotaGetOrCreateFromOperationList uses POST, the verb the insert entries use. Its second
    /// argument is one long lowercase string and must be kept character for character.
    /// </summary>
    public static ApiRequestOption RotaGetOrCreateFromOperationList { get; private set; } = new("rota", "getorcreateroutefromoperationlist", RequestType.POST);

    #endregion
    #region PERSONEL

    [SelectBoxEndPoint<PersonelModel>]
    public static ApiRequestOption PersonelGetList { get; private set; } = new("personel", "list", RequestType.GET);
    [SelectBoxSingleGet<PersonelModel>]
    public static ApiRequestOption PersonelGet { get; private set; } = new("personel", RequestType.GET);
    public static ApiRequestOption PersonelDelete { get; private set; } = new("personel", RequestType.DELETE);
    public static ApiRequestOption PersonelInsert { get; private set; } = new("personel", RequestType.POST);
    public static ApiRequestOption PersonelUpdate { get; private set; } = new("personel", RequestType.PUT);
    /// <summary>
    /// PersonelHakedisList and PersonelIzinList are GET lists on personel with no select-box
    /// attribute. Of the Personel entries, only PersonelGetList and PersonelGet carry model-type
    /// metadata.
    /// </summary>
    public static ApiRequestOption PersonelHakedisList { get; private set; } = new("personel", "hakedislist", RequestType.GET);
    public static ApiRequestOption PersonelIzinList { get; private set; } = new("personel", "izinlist", RequestType.GET);

    #endregion
    #region ABONE

    /// <summary>
    /// No Abone entry carries a select-box attribute, unlike the AbonePlan group below, whose first
    /// argument is the separate single word aboneplan. AboneGetFromBelge reads belge, a second
    /// argument distinct from list.
    /// </summary>
    public static ApiRequestOption AboneGetList { get; private set; } = new("abone", "list", RequestType.GET);
    public static ApiRequestOption AboneGet { get; private set; } = new("abone", RequestType.GET);
    public static ApiRequestOption AboneGetFromBelge { get; private set; } = new("abone", "belge", RequestType.GET);
    /// <summary>
    /// AboneFaturaOlustur posts to abone with fatura as the action. It is built under the abone
    /// first argument, not under the fatura group's, so changes to the Fatura entries do not touch
    /// it.
    /// </summary>
    public static ApiRequestOption AboneFaturaOlustur { get; private set; } = new("abone", "fatura", RequestType.POST);
    /// <summary>
    /// AboneLogEkle and AboneLogListesi share abone and log and differ only by POST versus GET.
    /// Swapping the verb on either one would make the two values identical.
    /// </summary>
    public static ApiRequestOption AboneLogEkle { get; private set; } = new("abone", "log", RequestType.POST);
    public static ApiRequestOption AboneLogListesi { get; private set; } = new("abone", "log", RequestType.GET);
    public static ApiRequestOption AboneInsert { get; private set; } = new("abone", RequestType.POST);
    public static ApiRequestOption AboneUpdate { get; private set; } = new("abone", RequestType.PUT);
    public static ApiRequestOption AboneDelete { get; private set; } = new("abone", RequestType.DELETE);

    #endregion
    #region ABONE PLAN

    /// <summary>
    /// AbonePlan follows the list and single-get pattern, with AbonePlanModel on both attributes,
    /// and adds the bare insert, update and delete.
    /// </summary>
    [SelectBoxEndPoint<AbonePlanModel>]
    public static ApiRequestOption AbonePlanGetList { get; private set; } = new("aboneplan", "list", RequestType.GET);
    [SelectBoxSingleGet<AbonePlanModel>]
    public static ApiRequestOption AbonePlanGet { get; private set; } = new("aboneplan", RequestType.GET);
    public static ApiRequestOption AbonePlanInsert { get; private set; } = new("aboneplan", RequestType.POST);
    public static ApiRequestOption AbonePlanUpdate { get; private set; } = new("aboneplan", RequestType.PUT);
    public static ApiRequestOption AbonePlanDelete { get; private set; } = new("aboneplan", RequestType.DELETE);

    #endregion

    #region FATURATUR

    /// <summary>
    /// The list property is named FaturaTurList, not FaturaTurGetList. It still carries
    /// SelectBoxEndPoint&lt;FaturaTurModel&gt; alongside FaturaTurGet's single-get tag, so search
    /// by the attribute type rather than the property name to find the pair.
    /// </summary>
    [SelectBoxEndPoint<FaturaTurModel>]
    public static ApiRequestOption FaturaTurList { get; private set; } = new("faturatur", "list", RequestType.GET);
    [SelectBoxSingleGet<FaturaTurModel>]
    public static ApiRequestOption FaturaTurGet { get; private set; } = new("faturatur", RequestType.GET);
    public static ApiRequestOption FaturaTurDelete { get; private set; } = new("faturatur", RequestType.DELETE);
    public static ApiRequestOption FaturaTurInsert { get; private set; } = new("faturatur", RequestType.POST);
    public static ApiRequestOption FaturaTurUpdate { get; private set; } = new("faturatur", RequestType.PUT);

    #endregion
    #region RANDEVU

    /// <summary>
    /// These firma entries sit in the RANDEVU region. GetUserFirma, GetFirmaKart, the HesapPlani,
    /// EvrakKesin and CariIslemKontrol entries, and FirmaYenilikleriGuncelle also use firma as
    /// their first argument. FirmaList's SelectBoxEndPoint&lt;FirmaModel&gt; has its single-get
    /// counterpart on GetFirmaKart, whose second argument is kart.
    /// </summary>
    [SelectBoxEndPoint<FirmaModel>]
    public static ApiRequestOption FirmaList { get; private set; } = new("firma", "list", RequestType.GET);
    public static ApiRequestOption FirmaInsert { get; private set; } = new("firma", RequestType.POST);
    public static ApiRequestOption FirmaUpdate { get; private set; } = new("firma", RequestType.PUT);
    /// <summary>
    /// FirmaGetLastKod reads lastkod, not the lastno string that Istasyon, Operasyon, Rota and
    /// UretimEmri use. These are different second arguments.
    /// </summary>
    public static ApiRequestOption FirmaGetLastKod { get; private set; } = new("firma", "lastkod", RequestType.GET);

    #endregion

    #region ROTA YÖNETİMİ

    /// <summary>
    /// The hyphenated rota-yonetimi is a separate first argument from rota above. These attributes
    /// bind RotaYonetimiResultModel, so the Rota and RotaYonetimi select-box pairs attach different
    /// model types.
    /// </summary>
    [SelectBoxEndPoint<RotaYonetimiResultModel>]
    public static ApiRequestOption RotaYonetimiGetList { get; private set; } = new("rota-yonetimi", "list", RequestType.GET);
    [SelectBoxSingleGet<RotaYonetimiResultModel>]
    public static ApiRequestOption RotaYonetimiGet { get; private set; } = new("rota-yonetimi", RequestType.GET);
    public static ApiRequestOption RotaYonetimiDelete { get; private set; } = new("rota-yonetimi", RequestType.DELETE);
    public static ApiRequestOption RotaYonetimiInsert { get; private set; } = new("rota-yonetimi", RequestType.POST);
    public static ApiRequestOption RotaYonetimiUpdate { get; private set; } = new("rota-yonetimi", RequestType.PUT);

    #endregion

    #region STOK

    /// <summary>
    /// StokGetList binds StokModel as its list type, but StokGet further down is tagged with
    /// StokYariMamulResultModel. As a result, the stok group has no list and bare single get on one
    /// model type.
    /// </summary>
    [SelectBoxEndPoint<StokModel>]
    public static ApiRequestOption StokGetList { get; private set; } = new("stok", "list", RequestType.GET);
    /// <summary>
    /// SelectBoxInputIdentityGet&lt;T&gt; is a third kind of select-box attribute. In this class it
    /// appears on StokGetFromKod, FiyatListesiGetByKod, CariGetFromKod and GetMuhasebeFromKod, each
    /// a GET whose second argument contains kod.
    /// </summary>
    [SelectBoxInputIdentityGet<StokModel>]
    public static ApiRequestOption StokGetFromKod { get; private set; } = new("stok", "getfromkod", RequestType.GET);
    public static ApiRequestOption StokFiltreListesi { get; private set; } = new("stok", "filtrelistesi", RequestType.GET);
    /// <summary>
    /// The second argument stokcıkıs uses the dotless ı twice instead of ASCII i. The string is
    /// taken literally, so an ASCII spelling is a different value, and a text search for stokcikis
    /// will not find this line.
    /// </summary>
    public static ApiRequestOption StokCıkısIslemList { get; private set; } = new("stok", "stokcıkıs", RequestType.GET);
    public static ApiRequestOption StokDevirliHareketGet { get; private set; } = new("stok", "devirlihareketstok", RequestType.GET);
    public static ApiRequestOption StokSabitHareketGet { get; private set; } = new("stok", "sabithareketstok", RequestType.GET);
    public static ApiRequestOption StokFaturaHareket { get; private set; } = new("stok", "faturahareket", RequestType.GET);

    /// <summary>
    /// The mamul and yarimamul lists bind their own result models, StokMamulResultModel and
    /// StokYariMamulResultModel, not StokModel. Each of these lists shares its model type with the
    /// search entry for it below.
    /// </summary>
    [SelectBoxEndPoint<StokMamulResultModel>]
    public static ApiRequestOption StokGetMamulList { get; private set; } = new("stok", "mamullist", RequestType.GET);
    [SelectBoxEndPoint<StokYariMamulResultModel>]
    public static ApiRequestOption StokGetYariMamulList { get; private set; } = new("stok", "yarimamullist", RequestType.GET);
    /// <summary>
    /// SelectBoxSearch&lt;T&gt; is the only attribute kind here that also takes a constructor
    /// argument, and both uses pass kod. Attribute arguments must be compile-time constants, so
    /// this value cannot come from configuration; changing it means editing the attribute.
    /// </summary>
    [SelectBoxSearch<StokMamulResultModel>("kod")]
    public static ApiRequestOption StokSearchMamul { get; private set; } = new("stok", "mamullistsearch", RequestType.GET);
    [SelectBoxSearch<StokYariMamulResultModel>("kod")]
    public static ApiRequestOption StokSearchYariMamul { get; private set; } = new("stok", "yarimamullistsearch", RequestType.GET);

    /// <summary>
    /// The first argument stok/resim contains a slash, so a sub-resource is folded into the group
    /// string. MarkaGetList, ModelGetList, KasaIslemGetList and the rapor/... reports do the same,
    /// while other entries put the slash in the second argument instead.
    /// </summary>
    public static ApiRequestOption StokResimList { get; private set; } = new("stok/resim", "list", RequestType.GET);
    public static ApiRequestOption StokAnalizGet { get; private set; } = new("stok", "analiz", RequestType.GET);
    /// <summary>
    /// StokGet is tagged with StokYariMamulResultModel, the model type of StokGetYariMamulList's
    /// list tag, not the StokModel of StokGetList. Check both tags before changing either model.
    /// </summary>
    [SelectBoxSingleGet<StokYariMamulResultModel>]
    public static ApiRequestOption StokGet { get; private set; } = new("stok", RequestType.GET);
    public static ApiRequestOption StokBilgiGet { get; private set; } = new("stok", "bilgiget", RequestType.GET);
    public static ApiRequestOption StokDelete { get; private set; } = new("stok", RequestType.DELETE);
    public static ApiRequestOption StokInsert { get; private set; } = new("stok", RequestType.POST);
    public static ApiRequestOption StokUpdate { get; private set; } = new("stok", RequestType.PUT);
    public static ApiRequestOption StokFilterValues { get; private set; } = new("stok", "filtervalues", RequestType.GET);
    public static ApiRequestOption StokFiyatListesi { get; private set; } = new("stok", "fiyatlistesi", RequestType.GET);
    /// <summary>
    /// GetSubeDepoBazliStokMiktar reads deposubemiktar by GET, while GetStokDepoMiktarList posts to
    /// depomiktar. As a POST, the second can carry a request body. The two second arguments differ
    /// only by the sube part.
    /// </summary>
    public static ApiRequestOption GetSubeDepoBazliStokMiktar { get; private set; } = new("stok", "deposubemiktar", RequestType.GET);
    public static ApiRequestOption GetStokDepoMiktarList { get; private set; } = new("stok", "depomiktar", RequestType.POST);


    #endregion
    #region STOK FIYAT LISTESI

    /// <summary>
    /// FiyatListesiGetList reads listbycariid and carries no attribute; the tagged list for
    /// FListemModel is GetStokFiyatListesi on list. Three entries in this group bind FListemModel,
    /// one for each select-box attribute kind.
    /// </summary>
    public static ApiRequestOption FiyatListesiGetList { get; private set; } = new("fiyatlistesi", "listbycariid", RequestType.GET);
    [SelectBoxSingleGet<FListemModel>]
    public static ApiRequestOption FiyatListesiGet { get; private set; } = new("fiyatlistesi", RequestType.GET);
    [SelectBoxInputIdentityGet<FListemModel>]
    public static ApiRequestOption FiyatListesiGetByKod { get; private set; } = new("fiyatlistesi", "getbykod", RequestType.GET);
    [SelectBoxEndPoint<FListemModel>]
    public static ApiRequestOption GetStokFiyatListesi { get; private set; } = new("fiyatlistesi", "list", RequestType.GET);
    /// <summary>
    /// GetStokFiyatListesiByID uses listID with a capital ID, a different string from the list used
    /// by GetStokFiyatListesi. The case stays as written.
    /// </summary>
    public static ApiRequestOption GetStokFiyatListesiByID { get; private set; } = new("fiyatlistesi", "listID", RequestType.GET);
    public static ApiRequestOption DeleteStokFiyatListesi { get; private set; } = new("fiyatlistesi", RequestType.DELETE);
    public static ApiRequestOption SaveStokFiyatListesi { get; private set; } = new("fiyatlistesi", RequestType.POST);
    /// <summary>
    /// CopyStokFiyatListesi posts to copy, while SaveStokFiyatListesi posts to the bare
    /// fiyatlistesi. Both are POSTs, so only the second argument separates copying from saving.
    /// </summary>
    public static ApiRequestOption CopyStokFiyatListesi { get; private set; } = new("fiyatlistesi", "copy", RequestType.POST);

    /// <summary>
    /// StokMasrafResultModel comes through the alias at the top of the file from a models namespace
    /// that no other using imports, so this attribute depends on that alias. The entry uses stok as
    /// its first argument, though it sits in the price-list region.
    /// </summary>
    [SelectBoxEndPoint<StokMasrafResultModel>]
    public static ApiRequestOption StokMasrafList { get; private set; } = new("stok", "stokmasraflist", RequestType.GET);

    #endregion
    #region EMANET STOK

    /// <summary>
    /// The emanetstok GETs each use their own list action, and the delete is the bare DELETE.
    /// Insert and update carry the separate strings emanetinsert and emanetislemput, so no two
    /// entries in this group share a second argument.
    /// </summary>
    public static ApiRequestOption EmanetIslemleriList { get; private set; } = new("emanetstok", "emanetislemlerilist", RequestType.GET);
    public static ApiRequestOption PesinIslemlerList { get; private set; } = new("emanetstok", "pesinislemlerlist", RequestType.GET);
    public static ApiRequestOption DevirliEmanetIslemlerList { get; private set; } = new("emanetstok", "devirliemanetlist", RequestType.GET);

    public static ApiRequestOption EmanetIslemleriPost { get; private set; } = new("emanetstok", "emanetinsert", RequestType.POST);
    public static ApiRequestOption EmanetIslemleriDelete { get; private set; } = new("emanetstok", RequestType.DELETE);
    public static ApiRequestOption EmanetIslemleriPut { get; private set; } = new("emanetstok", "emanetislemput", RequestType.PUT);
    #endregion

    #region SUBE

    /// <summary>
    /// SubeGetList and SubeGet work on the bare sube resource. SubeDelete uses sube with kart, the
    /// same two strings as SubeKartGet, SubeKartInsert and SubeKartUpdate, and differs from them
    /// only by DELETE.
    /// </summary>
    [SelectBoxEndPoint<SubeModel>]
    public static ApiRequestOption SubeGetList { get; private set; } = new("sube", "list", RequestType.GET);
    [SelectBoxSingleGet<SubeModel>]
    public static ApiRequestOption SubeGet { get; private set; } = new("sube", RequestType.GET);
    public static ApiRequestOption SubeKartGet { get; private set; } = new("sube", "kart", RequestType.GET);
    public static ApiRequestOption SubeKartGetList { get; private set; } = new("sube", "kart/list", RequestType.GET);
    public static ApiRequestOption SubeDelete { get; private set; } = new("sube", "kart", RequestType.DELETE);
    public static ApiRequestOption SubeKartPageInfoGet { get; private set; } = new("sube", "kart/pageinfo", RequestType.GET);
    public static ApiRequestOption SubeKartInsert { get; private set; } = new("sube", "kart", RequestType.POST);
    public static ApiRequestOption SubeKartUpdate { get; private set; } = new("sube", "kart", RequestType.PUT);
    /// <summary>
    /// SubeYedekleme uses bankasube as its first argument, not sube, so by value it belongs with
    /// the BankaSube entries. The entries in the Yedekleme region use yedekleme instead, while
    /// AmbarYedekleme and KasaYedekleme each stay under their own resource.
    /// </summary>
    public static ApiRequestOption SubeYedekleme { get; private set; } = new("bankasube", "subeyedekleme", RequestType.POST);

    #endregion

    #region AMBAR

    /// <summary>
    /// AmbarGetListWithSube is a separate list on listwithsube with no attribute, next to the
    /// tagged AmbarGetList. Only the tagged list binds AmbarModel.
    /// </summary>
    public static ApiRequestOption AmbarGetListWithSube { get; private set; } = new("ambar", "listwithsube", RequestType.GET);
    [SelectBoxEndPoint<AmbarModel>]
    public static ApiRequestOption AmbarGetList { get; private set; } = new("ambar", "list", RequestType.GET);
    [SelectBoxSingleGet<AmbarModel>]
    public static ApiRequestOption AmbarGet { get; private set; } = new("ambar", RequestType.GET);
    public static ApiRequestOption AmbarInsert { get; private set; } = new("ambar", RequestType.POST);
    public static ApiRequestOption AmbarUpdate { get; private set; } = new("ambar", RequestType.PUT);
    public static ApiRequestOption AmbarDelete { get; private set; } = new("ambar", RequestType.DELETE);
    /// <summary>
    /// The four depotransferfisi entries share ambar and depotransferfisi and differ only by verb.
    /// This is the bare-resource get, insert, update and delete pattern applied to a named second
    /// argument.
    /// </summary>
    public static ApiRequestOption DepoTransferFisiGet { get; private set; } = new("ambar", "depotransferfisi", RequestType.GET);
    public static ApiRequestOption DepoTransferFisiInsert { get; private set; } = new("ambar", "depotransferfisi", RequestType.POST);
    public static ApiRequestOption DepoTransferFisiUpdate { get; private set; } = new("ambar", "depotransferfisi", RequestType.PUT);
    public static ApiRequestOption DepoTransferFisiDelete { get; private set; } = new("ambar", "depotransferfisi", RequestType.DELETE);
    public static ApiRequestOption AmbarYedekleme { get; private set; } = new("ambar", "ambaryedekleme", RequestType.POST);

    #endregion

    #region CARI VIRMAN

    /// <summary>
    /// The cari virman entries use carihesap with virman for all four verbs, but
    /// CariVirmanFisiYedekle goes to yedekleme with carivirman. Moving the four entries therefore
    /// does not move the backup.
    /// </summary>
    public static ApiRequestOption CariVirmanFisiGet { get; private set; } = new("carihesap", "virman", RequestType.GET);
    public static ApiRequestOption CariVirmanFisiInsert { get; private set; } = new("carihesap", "virman", RequestType.POST);
    public static ApiRequestOption CariVirmanFisiUpdate { get; private set; } = new("carihesap", "virman", RequestType.PUT);
    public static ApiRequestOption CariVirmanFisiDelete { get; private set; } = new("carihesap", "virman", RequestType.DELETE);
    public static ApiRequestOption CariVirmanFisiYedekle { get; private set; } = new("yedekleme", "carivirman", RequestType.POST);

    #endregion
    #region CARI

    /// <summary>
    /// Cari has all three select-box kinds on CariModel: the list, the bare single get and the
    /// getfromkod lookup.
    /// </summary>
    [SelectBoxEndPoint<CariModel>]
    public static ApiRequestOption CariGetList { get; private set; } = new("cari", "list", RequestType.GET);
    [SelectBoxSingleGet<CariModel>]
    public static ApiRequestOption CariGet { get; private set; } = new("cari", RequestType.GET);
    [SelectBoxInputIdentityGet<CariModel>]
    public static ApiRequestOption CariGetFromKod { get; private set; } = new("cari", "getfromkod", RequestType.GET);
    /// <summary>
    /// GetAllCariList reads getallcarilist and has no attribute, separate from the tagged
    /// CariGetList on list.
    /// </summary>
    public static ApiRequestOption GetAllCariList { get; private set; } = new("cari", "getallcarilist", RequestType.GET);
    public static ApiRequestOption CariCekSenetGet { get; private set; } = new("cari", "ceksenetlist", RequestType.GET);
    public static ApiRequestOption CariBankalarGet { get; private set; } = new("cari", "bankahesaplari", RequestType.GET);
    public static ApiRequestOption CariInsert { get; private set; } = new("cari", RequestType.POST);
    public static ApiRequestOption CariUpdate { get; private set; } = new("cari", RequestType.PUT);
    public static ApiRequestOption CariDelete { get; private set; } = new("cari", RequestType.DELETE);
    public static ApiRequestOption CariTaksitGet { get; private set; } = new("cari", "taksit", RequestType.GET);
    public static ApiRequestOption CariTurmobRequest { get; private set; } = new("cari", "turmobrequest", RequestType.GET);
    public static ApiRequestOption CariHareketGet { get; private set; } = new("cari", "hareketler", RequestType.GET);
    public static ApiRequestOption CariDovizliHareketGet { get; private set; } = new("cari", "dovizlihareketler", RequestType.GET);
    public static ApiRequestOption CariDovizliBakiyeToplamlari { get; private set; } = new("cari", "dovizlibakiyetoplamlari", RequestType.GET);
    /// <summary>
    /// GetListFaturaHareket, GetListSiparisHareket, GetListTeklifHareket and GetListCekSenetHareket
    /// read carifatura, carisiparis, cariteklif and cariceksenet under cari. CariSiparisHareketGet
    /// below uses the different string carisiparishareket.
    /// </summary>
    public static ApiRequestOption GetListFaturaHareket { get; private set; } = new("cari", "carifatura", RequestType.GET);
    public static ApiRequestOption GetListSiparisHareket { get; private set; } = new("cari", "carisiparis", RequestType.GET);
    public static ApiRequestOption GetListTeklifHareket { get; private set; } = new("cari", "cariteklif", RequestType.GET);
    public static ApiRequestOption GetListCekSenetHareket { get; private set; } = new("cari", "cariceksenet", RequestType.GET);
    public static ApiRequestOption CariCalısanGet { get; private set; } = new("cari", "calisanlar", RequestType.GET);
    public static ApiRequestOption CariOzelGunGet { get; private set; } = new("cari", "ozelgun", RequestType.GET);
    public static ApiRequestOption CariDokumanGet { get; private set; } = new("cari", "caridokuman", RequestType.GET);
    public static ApiRequestOption CariGorusmelerGet { get; private set; } = new("cari", "gorusmeler", RequestType.GET);
    public static ApiRequestOption CariSiparisHareketGet { get; private set; } = new("cari", "carisiparishareket", RequestType.GET);
    /// <summary>
    /// caritopluıslemfisilist contains the dotless ı where islem would have an i. It differs from
    /// any ASCII spelling and must be kept exactly as written.
    /// </summary>
    public static ApiRequestOption CariTopluIslemFisiGet { get; private set; } = new("cari", "caritopluıslemfisilist", RequestType.GET);
    public static ApiRequestOption CariPortfoydekiCekSenetTutari { get; private set; } = new("cari", "portfoydekiceksenettutari", RequestType.GET);
    public static ApiRequestOption CariGetSatilanAlinanList { get; private set; } = new("cari", "satilanalinanlist", RequestType.GET);
    /// <summary>
    /// CariTakipLinki is a POST on carilinkolustur, and the verb sets it apart from the GETs around
    /// it.
    /// </summary>
    public static ApiRequestOption CariTakipLinki { get; private set; } = new("cari", "carilinkolustur", RequestType.POST);
    public static ApiRequestOption CariFiltreListesi { get; private set; } = new("cari", "filtrelistesi", RequestType.GET);
    /// <summary>
    /// CariTopluBorcAlacakGet sits in the cari region but uses carihesap as its first argument, so
    /// by value it belongs with the CariHesap entries.
    /// </summary>
    public static ApiRequestOption CariTopluBorcAlacakGet { get; private set; } = new("carihesap", "caritopluborcalacak", RequestType.GET);

    #endregion
    #region CARI HESAP

    /// <summary>
    /// CariHesapIslemiGet, Insert, Update and Delete share the bare carihesap and differ only by
    /// verb. The CariVirman entries use the same first argument plus virman, so dropping virman
    /// from them would make them equal to these.
    /// </summary>
    public static ApiRequestOption CariHesapIslemiGet { get; private set; } = new("carihesap", RequestType.GET);
    public static ApiRequestOption CariHesapIslemiInsert { get; private set; } = new("carihesap", RequestType.POST);
    public static ApiRequestOption CariHesapIslemiUpdate { get; private set; } = new("carihesap", RequestType.PUT);
    public static ApiRequestOption CariHesapIslemiDelete { get; private set; } = new("carihesap", RequestType.DELETE);
    public static ApiRequestOption CariHesapIslemiYedekle { get; private set; } = new("yedekleme", "cariislem", RequestType.POST);
    public static ApiRequestOption CariHesapIslemiFilterValues { get; private set; } = new("carihesap", "filtrelistesi", RequestType.GET);
    /// <summary>
    /// carihesapıslem contains the dotless ı. CariHesapIslemleriGet is a separate GET from the bare
    /// CariHesapIslemiGet and relies on this exact spelling.
    /// </summary>
    public static ApiRequestOption CariHesapIslemleriGet { get; private set; } = new("carihesap", "carihesapıslem", RequestType.GET);

    #endregion
    #region BANKA HESAP

    /// <summary>
    /// BankaHesap, Banka, BankaSube and BankaIslem each follow the bare four-verb pattern under
    /// their own first argument, bankahesap, banka, bankasube and bankaislem. Their further GETs
    /// add a second argument.
    /// </summary>
    public static ApiRequestOption BankaHesapInsert { get; private set; } = new("bankahesap", RequestType.POST);
    public static ApiRequestOption BankaHesapUpdate { get; private set; } = new("bankahesap", RequestType.PUT);
    /// <summary>
    /// BankaHesapGet binds BankaHesapModel for single gets. Its list counterpart is BankaHesapAra
    /// on bankahesap with list, named Ara rather than GetList.
    /// </summary>
    [SelectBoxSingleGet<BankaHesapModel>]
    public static ApiRequestOption BankaHesapGet { get; private set; } = new("bankahesap", RequestType.GET);
    public static ApiRequestOption BankaHesapCekGet { get; private set; } = new("bankahesap", "cekler", RequestType.GET);
    public static ApiRequestOption BankaHesapTahsilGet { get; private set; } = new("bankahesap", "bankatahsil", RequestType.GET);
    /// <summary>
    /// BankaGetList and GetBanka both bind BankaKartModel, a different type from BankaHesapModel,
    /// so the banka and bankahesap select-box entries carry separate metadata.
    /// </summary>
    [SelectBoxEndPoint<BankaKartModel>]
    public static ApiRequestOption BankaGetList { get; private set; } = new("banka", "list", RequestType.GET);
    [SelectBoxEndPoint<BankaHesapModel>]
    public static ApiRequestOption BankaHesapAra { get; private set; } = new("bankahesap", "list", RequestType.GET);
    public static ApiRequestOption BankaHesapPosGet { get; private set; } = new("bankahesap", "bankapos", RequestType.GET);
    /// <summary>
    /// Under bankasube, GetBankaSube uses list and GetBankaSubeList uses bankasubeler. The property
    /// names do not match the second arguments one to one, so check the string before choosing.
    /// </summary>
    public static ApiRequestOption GetBankaSube { get; private set; } = new("bankasube", "list", RequestType.GET);
    public static ApiRequestOption GetBankaSubeList { get; private set; } = new("bankasube", "bankasubeler", RequestType.GET);
    public static ApiRequestOption BankaHesapDelete { get; private set; } = new("bankahesap", RequestType.DELETE);
    public static ApiRequestOption GetBankaTakor { get; private set; } = new("bankahesap", "bankahesaptako", RequestType.GET);
    public static ApiRequestOption GetBankaGeriOdeme { get; private set; } = new("bankahesap", "bankahesapgeri", RequestType.GET);
    public static ApiRequestOption GetBankaHareketList { get; private set; } = new("bankahesap", "bankahareketler", RequestType.GET);
    public static ApiRequestOption GetBankaDovizHareket { get; private set; } = new("bankahesap", "bankadovizhareket", RequestType.GET);
    [SelectBoxSingleGet<BankaKartModel>]
    public static ApiRequestOption GetBanka { get; private set; } = new("banka", RequestType.GET);
    public static ApiRequestOption BankaInsert { get; private set; } = new("banka", RequestType.POST);
    public static ApiRequestOption BankaUpdate { get; private set; } = new("banka", RequestType.PUT);
    public static ApiRequestOption BankaDelete { get; private set; } = new("banka", RequestType.DELETE);

    public static ApiRequestOption BankaSubeDelete { get; private set; } = new("bankasube", RequestType.DELETE);
    public static ApiRequestOption BankaSubeInsert { get; private set; } = new("bankasube", RequestType.POST);
    public static ApiRequestOption BankaSubeUpdate { get; private set; } = new("bankasube", RequestType.PUT);
    public static ApiRequestOption BankaSubeGet { get; private set; } = new("bankasube", RequestType.GET);

    public static ApiRequestOption BankaIslemInsert { get; private set; } = new("bankaislem", RequestType.POST);
    public static ApiRequestOption BankaIslemGet { get; private set; } = new("bankaislem", RequestType.GET);
    public static ApiRequestOption BankaIslemUpdate { get; private set; } = new("bankaislem", RequestType.PUT);
    public static ApiRequestOption BankaIslemDelete { get; private set; } = new("bankaislem", RequestType.DELETE);
    public static ApiRequestOption BankaIslemFiltreListesi { get; private set; } = new("bankaislem", "filtrelistesi", RequestType.GET);

    #endregion
    #region KASA

    /// <summary>
    /// KasaGetList and KasaGet form the usual pair on KasaModel. GetKasaHareket keeps the capitals
    /// of KasaHareket as written.
    /// </summary>
    [SelectBoxEndPoint<KasaModel>]
    public static ApiRequestOption KasaGetList { get; private set; } = new("kasa", "list", RequestType.GET);
    [SelectBoxSingleGet<KasaModel>]
    public static ApiRequestOption KasaGet { get; private set; } = new("kasa", RequestType.GET);
    public static ApiRequestOption GetKasaHareket { get; private set; } = new("kasa", "KasaHareket", RequestType.GET);
    public static ApiRequestOption KasaDelete { get; private set; } = new("kasa", RequestType.DELETE);
    public static ApiRequestOption KasaInsert { get; private set; } = new("kasa", RequestType.POST);
    public static ApiRequestOption KasaUpdate { get; private set; } = new("kasa", RequestType.PUT);
    /// <summary>
    /// KasaYedekleme posts to kasa with kasayedekleme, while KasaYedekle in the Yedekleme region
    /// posts to yedekleme with kasa. They are two distinct endpoints with nearly identical names.
    /// </summary>
    public static ApiRequestOption KasaYedekleme { get; private set; } = new("kasa", "kasayedekleme", RequestType.POST);
    public static ApiRequestOption GetDovizHareket { get; private set; } = new("kasa", "dovizhareket", RequestType.GET);
    /// <summary>
    /// The four kasaislem entries share kasa and kasaislem and differ by verb. Their list,
    /// KasaIslemGetList, instead folds kasaislem into the first argument as kasa/kasaislem and adds
    /// list.
    /// </summary>
    public static ApiRequestOption KasaIslemGet { get; private set; } = new("kasa", "kasaislem", RequestType.GET);
    public static ApiRequestOption KasaIslemInsert { get; private set; } = new("kasa", "kasaislem", RequestType.POST);
    public static ApiRequestOption KasaIslemUpdate { get; private set; } = new("kasa", "kasaislem", RequestType.PUT);
    public static ApiRequestOption KasaIslemDelete { get; private set; } = new("kasa", "kasaislem", RequestType.DELETE);
    public static ApiRequestOption KasaIslemGetList { get; private set; } = new("kasa/kasaislem", "list", RequestType.GET);


    #endregion
    #region OKC

    /// <summary>
    /// The okc entries put the action word in the second argument, such as insert, update, delete
    /// and getbyid, and each also carries the matching verb. In the bare-resource pattern, by
    /// contrast, the verb alone separates the actions.
    /// </summary>
    public static ApiRequestOption OkcFiltreListesi { get; private set; } = new("okc", "filtrelistesi", RequestType.GET);
    public static ApiRequestOption OkcInsert { get; private set; } = new("okc", "insert", RequestType.POST);
    public static ApiRequestOption OkcUpdate { get; private set; } = new("okc", "update", RequestType.PUT);
    public static ApiRequestOption OkcDelete { get; private set; } = new("okc", "delete", RequestType.DELETE);
    public static ApiRequestOption OkcGetById { get; private set; } = new("okc", "getbyid", RequestType.GET);
    public static ApiRequestOption GetOkcZReport { get; private set; } = new("okc", "zreport", RequestType.GET);
    public static ApiRequestOption GetOkcIslemler { get; private set; } = new("okc", "islempagerlist", RequestType.GET);
    #endregion

    #region KULLANICI

    /// <summary>
    /// KullaniciGetList and KullaniciGet have no select-box attributes. The kart entries for the
    /// same first argument are in the KULLANICI KART region.
    /// </summary>
    public static ApiRequestOption KullaniciGetList { get; private set; } = new("kullanici", "list", RequestType.GET);
    public static ApiRequestOption KullaniciGet { get; private set; } = new("kullanici", RequestType.GET);
    public static ApiRequestOption KullaniciGrupTur { get; private set; } = new("kullanici", "gruptur", RequestType.GET);
    public static ApiRequestOption KullaniciYedekleme { get; private set; } = new("kullanici", "useryedekleme", RequestType.POST);

    #endregion
    #region DOVIZ

    /// <summary>
    /// DovizGetInfos carries two attributes, the list tag on DovizResultModel and CachableEndpoint.
    /// C# gives attribute order on a member no defined meaning, and StokBirimGetList lists the same
    /// two kinds in the other order.
    /// </summary>
    [SelectBoxEndPoint<DovizResultModel>]
    [CachableEndpoint]
    public static ApiRequestOption DovizGetInfos { get; private set; } = new("doviz", "info", RequestType.GET);
    /// <summary>
    /// DovizGet's single-get tag and DovizGetInfos's list tag both name DovizResultModel, although
    /// the list's second argument is info rather than list.
    /// </summary>
    [SelectBoxSingleGet<DovizResultModel>]
    public static ApiRequestOption DovizGet { get; private set; } = new("doviz", RequestType.GET);
    public static ApiRequestOption DovizInsert { get; private set; } = new("doviz", RequestType.POST);
    public static ApiRequestOption DovizUpdate { get; private set; } = new("doviz", RequestType.PUT);

    #endregion
    #region STOK LOT GIRIS
    /// <summary>
    /// These GETs use stoklot as their first argument. StokLotGet in the StokLot region uses stok
    /// with lot instead, so lot data is spread over two first arguments.
    /// </summary>
    public static ApiRequestOption StokLotGetListWithStok { get; private set; } = new("stoklot", "listwithstok", RequestType.GET);
    public static ApiRequestOption StokLotGetListNew { get; private set; } = new("stoklot", "liststokbrm", RequestType.GET);
    #endregion
    #region STOK BIRIM

    /// <summary>
    /// In this class CachableEndpoint marks DovizGetInfos, StokBirimGetList and the four entries
    /// ulke, il, ilce and mahalle. The insert, update and delete entries for stokbirim carry no
    /// such mark.
    /// </summary>
    [CachableEndpoint]
    [SelectBoxEndPoint<StokBirimModel>]
    public static ApiRequestOption StokBirimGetList { get; private set; } = new("stokbirim", "list", RequestType.GET);
    public static ApiRequestOption StokBirimDelete { get; private set; } = new("stokbirim", RequestType.DELETE);
    public static ApiRequestOption StokBirimInsert { get; private set; } = new("stokbirim", RequestType.POST);
    public static ApiRequestOption StokBirimUpdate { get; private set; } = new("stokbirim", RequestType.PUT);
    /// <summary>
    /// StokEBirimGetList reads ebirimlist under stokbirim, a separate second argument from list,
    /// and has neither a cache mark nor a select-box attribute.
    /// </summary>
    public static ApiRequestOption StokEBirimGetList { get; private set; } = new("stokbirim", "ebirimlist", RequestType.GET);

    #endregion

    #region JetStok

    /// <summary>
    /// The product entries here put a slash inside the second argument, as in product/list,
    /// product/detail and product/Delete, the last with a capital D kept as written. The member
    /// entries in the same region use a different first argument.
    /// </summary>
    public static ApiRequestOption JetStokProductList { get; private set; } = new("jetstok", "product/list", RequestType.GET);
    public static ApiRequestOption JetStokProductGet { get; private set; } = new("jetstok", "product/detail", RequestType.GET);
    public static ApiRequestOption JetStokProductDelete { get; private set; } = new("jetstok", "product/Delete", RequestType.DELETE);
    public static ApiRequestOption ERPToJetStokCreate { get; private set; } = new("jetstok", "erpdenjetstokolustur", RequestType.POST);
    public static ApiRequestOption SyvetoMembersList { get; private set; } = new("syveto", "memberslist", RequestType.GET);
    public static ApiRequestOption SyvetoMemberDelete { get; private set; } = new("syveto", "member", RequestType.DELETE);
    public static ApiRequestOption JetStokToR1 { get; private set; } = new("jetstok", "jetstoksiparis", RequestType.POST);
    public static ApiRequestOption JetStokStokGet { get; private set; } = new("jetstok", "jetstokstok", RequestType.GET);


    #endregion

    #region Pobol
    /// <summary>
    /// This group names every action in the second argument with a matching verb: deleteproduct and
    /// deletemember use DELETE, createmember uses POST, and the match and updatetransferred calls
    /// are POSTs as well.
    /// </summary>
    public static ApiRequestOption PobolMatchCari { get; private set; } = new("pobol", "matchcari", RequestType.POST);
    public static ApiRequestOption PobolOrdersList { get; private set; } = new("pobol", "orderslist", RequestType.GET);
    public static ApiRequestOption PobolMembersList { get; private set; } = new("pobol", "memberslist", RequestType.GET);
    public static ApiRequestOption PobolProductList { get; private set; } = new("pobol", "productslist", RequestType.GET);
    public static ApiRequestOption PobolOrderToR1 { get; private set; } = new("pobol", "pobolordertor1", RequestType.POST);
    public static ApiRequestOption PobolCreateProduct { get; private set; } = new("pobol", "r1producttopobol", RequestType.POST);
    public static ApiRequestOption PobolProductDelete { get; private set; } = new("pobol", "deleteproduct", RequestType.DELETE);
    public static ApiRequestOption PobolMemberDelete { get; private set; } = new("pobol", "deletemember", RequestType.DELETE);
    public static ApiRequestOption PobolMemberPost { get; private set; } = new("pobol", "createmember", RequestType.POST);
    public static ApiRequestOption PobolMatchStok { get; private set; } = new("pobol", "matchstok", RequestType.POST);
    public static ApiRequestOption PobolUpdateTransferredProducts { get; private set; } = new("pobol", "updatetransferredproducts", RequestType.POST);
    public static ApiRequestOption PobolUpdateTransferredMembers { get; private set; } = new("pobol", "updatetransferredmembers", RequestType.POST);
    #endregion

    #region Ticimax
    /// <summary>
    /// Both entries in this group are POSTs, including the one that selects orders, so each can
    /// send a request body.
    /// </summary>
    public static ApiRequestOption TicimaxSiparsList { get; private set; } = new("ticimax", "selectsiparis", RequestType.POST);
    public static ApiRequestOption TicimaxImportBelge { get; private set; } = new("ticimax", "importbelge", RequestType.POST);
    #endregion

    #region PAZARYERI
    /// <summary>
    /// PazarYeri follows the bare four-verb pattern plus list. PazarYeriSetTokens posts to tokens,
    /// separate from the bare POST that PazarYeriInsert uses.
    /// </summary>
    public static ApiRequestOption PazarYeriGet { get; private set; } = new("pazaryeri", RequestType.GET);
    public static ApiRequestOption PazarYeriGetList { get; private set; } = new("pazaryeri", "list", RequestType.GET);
    public static ApiRequestOption PazarYeriInsert { get; private set; } = new("pazaryeri", RequestType.POST);
    public static ApiRequestOption PazarYeriUpdate { get; private set; } = new("pazaryeri", RequestType.PUT);
    public static ApiRequestOption PazarYeriDelete { get; private set; } = new("pazaryeri", RequestType.DELETE);
    public static ApiRequestOption PazarYeriSetTokens { get; private set; } = new("pazaryeri", "tokens", RequestType.POST);

    #endregion

    #region TRENDYOL
    /// <summary>
    /// All three entries share one first argument. The order and product GETs use their own long
    /// second arguments, and the order transfer is a POST.
    /// </summary>
    public static ApiRequestOption TrendyolOrderList { get; private set; } = new("trendyolmarket", "tmarketordersget", RequestType.GET);
    public static ApiRequestOption TrendyolProductList { get; private set; } = new("trendyolmarket", "tmarketproductsget", RequestType.GET);
    public static ApiRequestOption TrendyolToOrderR1 { get; private set; } = new("trendyolmarket", "trendyolmarketsiparis", RequestType.POST);
    #endregion

    #region Parametre
    /// <summary>
    /// The parametre list is a GET on list, while ParametreUpdateList is a bare POST rather than a
    /// PUT, so the two differ in both second argument and verb.
    /// </summary>
    public static ApiRequestOption ParamtreGetList { get; private set; } = new("parametre", "list", RequestType.GET);
    public static ApiRequestOption ParametreUpdateList { get; private set; } = new("parametre", RequestType.POST);
    #endregion

    #region TURPAK
    /// <summary>
    /// In this group the transaction read and write are both POSTs, and only the rapor entry is a
    /// GET.
    /// </summary>
    public static ApiRequestOption TurparkOrders { get; private set; } = new("turpak", "gettransactions", RequestType.POST);
    public static ApiRequestOption TurpakSetTransactions { get; private set; } = new("turpak", "settransactions", RequestType.POST);
    public static ApiRequestOption TurpakFatura { get; private set; } = new("turpak", "turpakfatura", RequestType.POST);
    public static ApiRequestOption TurpakRapor { get; private set; } = new("turpak", "rapor", RequestType.GET);
    #endregion

    #region UretimEmri
    /// <summary>
    /// UretimEmri binds UretimEmriModel on the plain list and the bare get.
    /// UretimEmriGetListWithFilters reads filteredlist and has no attribute, so the filtered list
    /// carries no model-type metadata.
    /// </summary>
    [SelectBoxEndPoint<UretimEmriModel>]
    public static ApiRequestOption UretimEmriGetList { get; private set; } = new("uretimemri", "list", RequestType.GET);

    [SelectBoxSingleGet<UretimEmriModel>]
    public static ApiRequestOption UretimEmriGet { get; private set; } = new("uretimemri", RequestType.GET);
    public static ApiRequestOption UretimEmriGetListWithFilters { get; private set; } = new("uretimemri", "filteredlist", RequestType.GET);
    public static ApiRequestOption UretimEmriDelete { get; private set; } = new("uretimemri", RequestType.DELETE);
    public static ApiRequestOption UretimEmriInsert { get; private set; } = new("uretimemri", RequestType.POST);
    public static ApiRequestOption UretimEmriUpdate { get; private set; } = new("uretimemri", RequestType.PUT);
    public static ApiRequestOption UretimEmriGetLastUretimNo { get; private set; } = new("uretimemri", "lastno", RequestType.GET);
    /// <summary>
    /// UretimEmriIhtiyacList is a POST on ihtiyacliste and can carry a request body, while most
    /// other reads in this group are GETs.
    /// </summary>
    public static ApiRequestOption UretimEmriIhtiyacList { get; private set; } = new("uretimemri", "ihtiyacliste", RequestType.POST);
    public static ApiRequestOption UretimEmriGetOprsDetList { get; private set; } = new("uretimemri", "operasyondetlist", RequestType.GET);
    /// <summary>
    /// UretimEmriOprsDetUpdate, UretimEmriUpdateDurum, UretimEmriUpdatePlan, OperasyonSatirUpdate
    /// and UretimEmriUpdateIslem are all PUTs on uretimemri, told apart only by their second
    /// arguments. UretimEmriUpdate is the bare PUT.
    /// </summary>
    public static ApiRequestOption UretimEmriOprsDetUpdate { get; private set; } = new("uretimemri", "operasyondet", RequestType.PUT);
    public static ApiRequestOption UretimEmriUpdateDurum { get; private set; } = new("uretimemri", "durum", RequestType.PUT);
    public static ApiRequestOption UretimEmriUpdatePlan { get; private set; } = new("uretimemri", "plan", RequestType.PUT);
    /// <summary>
    /// OperasyonSatirUpdate and OperasyonYogunluk are named after Operasyon but use uretimemri, so
    /// by value they belong with the UretimEmri entries, not with the operasyon group.
    /// </summary>
    public static ApiRequestOption OperasyonSatirUpdate { get; private set; } = new("uretimemri", "oprsrowupdate", RequestType.PUT);
    public static ApiRequestOption OperasyonYogunluk { get; private set; } = new("uretimemri", "oprsyogunluk", RequestType.GET);
    public static ApiRequestOption SiparistenUretimPost { get; private set; } = new("uretimemri", "insertfromsiparis", RequestType.POST);
    public static ApiRequestOption UretimEmriGetUrunAgaci { get; private set; } = new("uretimemri", "urunagaci", RequestType.GET);
    public static ApiRequestOption UretimEmriUpdateIslem { get; private set; } = new("uretimemri", "islem", RequestType.PUT);
    public static ApiRequestOption GetUretimEmriRota { get; private set; } = new("uretimemri", "rota", RequestType.GET);

    #endregion

    #region UretimGerekce
    /// <summary>
    /// uretim-gerekce is hyphenated, unlike uretimemri and uretimstatu. UretimGerekceGetListByOprs
    /// adds listbyoperasyon as a second list without an attribute.
    /// </summary>
    [SelectBoxEndPoint<UretimGerekceModel>]
    public static ApiRequestOption UretimGerekceGetList { get; private set; } = new("uretim-gerekce", "list", RequestType.GET);
    [SelectBoxSingleGet<UretimGerekceModel>]
    public static ApiRequestOption UretimGerekceGet { get; private set; } = new("uretim-gerekce", RequestType.GET);
    public static ApiRequestOption UretimGerekceDelete { get; private set; } = new("uretim-gerekce", RequestType.DELETE);
    public static ApiRequestOption UretimGerekceInsert { get; private set; } = new("uretim-gerekce", RequestType.POST);
    public static ApiRequestOption UretimGerekceUpdate { get; private set; } = new("uretim-gerekce", RequestType.PUT);
    public static ApiRequestOption UretimGerekceGetListByOprs { get; private set; } = new("uretim-gerekce", "listbyoperasyon", RequestType.GET);


    #endregion

    #region UretimOperasyonKuralı
    /// <summary>
    /// Here the single-get tag is on UretimOperasyonKuralGetFromSelectBox with getfromselectbox,
    /// not on the bare UretimOperasyonKuralGet. As a result, the tagged single get and the ordinary
    /// get use different values.
    /// </summary>
    [SelectBoxEndPoint<OperasyonKuralListModel>]
    public static ApiRequestOption UretimOperasyonKuralGetList { get; private set; } = new("operasyonkural", "list", RequestType.GET);
    [SelectBoxSingleGet<OperasyonKuralListModel>]
    public static ApiRequestOption UretimOperasyonKuralGetFromSelectBox { get; private set; } = new("operasyonkural", "getfromselectbox", RequestType.GET);
    public static ApiRequestOption UretimOperasyonKuralGet { get; private set; } = new("operasyonkural", RequestType.GET);
    public static ApiRequestOption UretimOperasyonKuralInsert { get; private set; } = new("operasyonkural", RequestType.POST);
    public static ApiRequestOption UretimOperasyonKuralUpdate { get; private set; } = new("operasyonkural", RequestType.PUT);
    public static ApiRequestOption UretimOperasyonKuralDelete { get; private set; } = new("operasyonkural", RequestType.DELETE);


    #endregion

    #region Siparis

    /// <summary>
    /// Siparis names insert, update and delete in the second argument (siparisekle, siparisguncelle
    /// and siparissil), unlike Teklif and Talep, which use the bare resource with the verb.
    /// </summary>
    public static ApiRequestOption SiparisGetList { get; private set; } = new("siparis", "list", RequestType.GET);
    public static ApiRequestOption SiparisFiltreListesi { get; private set; } = new("siparis", "filtrelistesi", RequestType.GET);
    public static ApiRequestOption InsertSiparis { get; private set; } = new("siparis", "siparisekle", RequestType.POST);
    public static ApiRequestOption UpdateSiparis { get; private set; } = new("siparis", "siparisguncelle", RequestType.PUT);
    public static ApiRequestOption AlinanSiparisGetList { get; private set; } = new("siparis", "alinansiparislist", RequestType.GET);
    /// <summary>
    /// GetSiparisBilgi and GetSiparisRevizyonBilgi are POSTs although their names start with Get,
    /// so each can carry a body. The revizyon detay and list entries are GETs.
    /// </summary>
    public static ApiRequestOption GetSiparisBilgi { get; private set; } = new("siparis", "siparisbilgi", RequestType.POST);
    public static ApiRequestOption GetSiparisRevizyonBilgi { get; private set; } = new("siparis", "siparisrevbilgi", RequestType.POST);
    public static ApiRequestOption GetSiparisRevizyonDetay { get; private set; } = new("siparis", "siparisrevdetay", RequestType.GET);
    public static ApiRequestOption GetSiparisRevizyonList { get; private set; } = new("siparis", "siparisrevlist", RequestType.GET);
    /// <summary>
    /// SipAlturGetList uses its own first argument, sipaltur, and is not tied to siparis by value.
    /// SiparisTurGetList further down uses siparis_tur with an underscore.
    /// </summary>
    public static ApiRequestOption SipAlturGetList { get; private set; } = new("sipaltur", "list", RequestType.GET);
    public static ApiRequestOption DeleteSiparis { get; private set; } = new("siparis", "siparissil", RequestType.DELETE);
    public static ApiRequestOption DeleteSiparisSatir { get; private set; } = new("siparis", "siparissatirsil", RequestType.DELETE);
    public static ApiRequestOption DeleteSiparisSatirlari { get; private set; } = new("siparis", "siparissatirlarisil", RequestType.DELETE);
    public static ApiRequestOption GetAlinanSiparisDetay { get; private set; } = new("siparis", "alinansiparisdetay", RequestType.GET);
    public static ApiRequestOption SiparisBelgeBag { get; private set; } = new("siparis", "belgebag", RequestType.POST);
    public static ApiRequestOption SiparisStokBazliList { get; private set; } = new("siparis", "siparisstokbazlilist", RequestType.GET);
    /// <summary>
    /// SiparisOnay and SiparisOnayIptal are paired POSTs. Fatura, Teklif and Talep have the same
    /// Onay and OnayIptal pair, each under its own first argument.
    /// </summary>
    public static ApiRequestOption SiparisOnay { get; private set; } = new("siparis", "siparisonay", RequestType.POST);
    public static ApiRequestOption SiparisOnayIptal { get; private set; } = new("siparis", "siparisonayiptal", RequestType.POST);
    public static ApiRequestOption SiparisBagliBelgeListesi { get; private set; } = new("siparis", "belgelistesi", RequestType.GET);

    #endregion

    #region AZURE

    /// <summary>
    /// In this group, the four entries ulke, il, ilce and mahalle carry CachableEndpoint and the
    /// tevkifat pair binds TevkifatModel. The remaining entries here carry neither attribute.
    /// </summary>
    [CachableEndpoint]
    public static ApiRequestOption AzureUlkeGetList { get; private set; } = new("azure", "ulke", RequestType.GET);
    [CachableEndpoint]
    public static ApiRequestOption AzureIlGetList { get; private set; } = new("azure", "il", RequestType.GET);
    [CachableEndpoint]
    public static ApiRequestOption AzureIlceGetList { get; private set; } = new("azure", "ilce", RequestType.GET);
    [CachableEndpoint]
    public static ApiRequestOption AzureMahalleGetList { get; private set; } = new("azure", "mahalle", RequestType.GET);
    /// <summary>
    /// The tevkifat list and single get put the sub-path in the second argument, as tevkifat/list
    /// and tevkifat, instead of using list on a bare first argument.
    /// </summary>
    [SelectBoxEndPoint<TevkifatModel>]
    public static ApiRequestOption AzureTevkifatGetList { get; private set; } = new("azure", "tevkifat/list", RequestType.GET);
    [SelectBoxSingleGet<TevkifatModel>]
    public static ApiRequestOption AzureTevkifatGet { get; private set; } = new("azure", "tevkifat", RequestType.GET);
    public static ApiRequestOption AzureBankaGetList { get; private set; } = new("azure", "banka", RequestType.GET);
    public static ApiRequestOption AzureStopajGetList { get; private set; } = new("azure", "stopaj/list", RequestType.GET);
    public static ApiRequestOption AzureBankaSubeGet { get; private set; } = new("azure", "bankasube", RequestType.GET);
    public static ApiRequestOption AzureVergiDairesiList { get; private set; } = new("azure", "vergidairesilist", RequestType.GET);
    #endregion

    #region STOKTUR

    /// <summary>
    /// Each stoktur level N uses stoktur as its first argument and stokturN as its second, with the
    /// plain level repeating stoktur, and the verb picks the action. The level is fixed in each
    /// string, so another level needs new properties.
    /// </summary>
    public static ApiRequestOption StokturGetList { get; private set; } = new("stoktur", "stoktur", RequestType.GET);
    public static ApiRequestOption StokturInsert { get; private set; } = new("stoktur", "stoktur", RequestType.POST);
    public static ApiRequestOption StokturUpdate { get; private set; } = new("stoktur", "stoktur", RequestType.PUT);
    public static ApiRequestOption StokturDelete { get; private set; } = new("stoktur", "stoktur", RequestType.DELETE);
    public static ApiRequestOption Stoktur1GetList { get; private set; } = new("stoktur", "stoktur1", RequestType.GET);
    public static ApiRequestOption Stoktur1Insert { get; private set; } = new("stoktur", "stoktur1", RequestType.POST);
    public static ApiRequestOption Stoktur1Update { get; private set; } = new("stoktur", "stoktur1", RequestType.PUT);
    public static ApiRequestOption Stoktur1Delete { get; private set; } = new("stoktur", "stoktur1", RequestType.DELETE);
    public static ApiRequestOption Stoktur2GetList { get; private set; } = new("stoktur", "stoktur2", RequestType.GET);
    public static ApiRequestOption Stoktur2Insert { get; private set; } = new("stoktur", "stoktur2", RequestType.POST);
    public static ApiRequestOption Stoktur2Update { get; private set; } = new("stoktur", "stoktur2", RequestType.PUT);
    public static ApiRequestOption Stoktur2Delete { get; private set; } = new("stoktur", "stoktur2", RequestType.DELETE);
    public static ApiRequestOption Stoktur3GetList { get; private set; } = new("stoktur", "stoktur3", RequestType.GET);
    public static ApiRequestOption Stoktur3Insert { get; private set; } = new("stoktur", "stoktur3", RequestType.POST);
    public static ApiRequestOption Stoktur3Update { get; private set; } = new("stoktur", "stoktur3", RequestType.PUT);
    public static ApiRequestOption Stoktur3Delete { get; private set; } = new("stoktur", "stoktur3", RequestType.DELETE);
    public static ApiRequestOption Stoktur5GetList { get; private set; } = new("stoktur", "stoktur5", RequestType.GET);
    public static ApiRequestOption Stoktur6GetList { get; private set; } = new("stoktur", "stoktur6", RequestType.GET);
    public static ApiRequestOption Stoktur7GetList { get; private set; } = new("stoktur", "stoktur7", RequestType.GET);
    public static ApiRequestOption Stoktur7Insert { get; private set; } = new("stoktur", "stoktur7", RequestType.POST);
    public static ApiRequestOption Stoktur7Delete { get; private set; } = new("stoktur", "stoktur7", RequestType.DELETE);

    #endregion

    #region Quavinex GENEL
    /// <summary>
    /// These bymgenel entries keep mixed-case second arguments such as kodUret and GetMaxSayi. The
    /// case is kept exactly as written.
    /// </summary>
    public static ApiRequestOption GetKodUret { get; private set; } = new("bymgenel", "kodUret", RequestType.GET);
    public static ApiRequestOption GetFirmaZmxKod { get; private set; } = new("bymgenel", "ZmxFKod", RequestType.GET);
    public static ApiRequestOption GetPeriyotZmxKod { get; private set; } = new("bymgenel", "ZmxPKod", RequestType.GET);
    public static ApiRequestOption GetMaxSayi { get; private set; } = new("bymgenel", "GetMaxSayi", RequestType.GET);
    #endregion

    #region MUHASEBE

    /// <summary>
    /// GetMuhasebeKod is the tagged list for MuhasebeModel, although its second argument is
    /// muhasebeKod rather than list. Together with GetMuhasebe and GetMuhasebeFromKod,
    /// MuhasebeModel carries all three select-box kinds.
    /// </summary>
    [SelectBoxEndPoint<MuhasebeModel>]
    public static ApiRequestOption GetMuhasebeKod { get; private set; } = new("muhasebe", "muhasebeKod", RequestType.GET);
    [SelectBoxSingleGet<MuhasebeModel>]
    public static ApiRequestOption GetMuhasebe { get; private set; } = new("muhasebe", RequestType.GET);
    [SelectBoxInputIdentityGet<MuhasebeModel>]
    public static ApiRequestOption GetMuhasebeFromKod { get; private set; } = new("muhasebe", "getfromkod", RequestType.GET);

    /// <summary>
    /// The uretimmaliyetfis and uretimmaliyetdagitfis groups mirror each other: a bare get, post,
    /// put and delete, a second DELETE on deletedet, and a tagged list, with one model type per
    /// group. The single-get tag comes before the list tag here, which changes nothing.
    /// </summary>
    [SelectBoxSingleGet<UretimMaliyetFisModel>]
    public static ApiRequestOption UretimMaliyetFisGet { get; private set; } = new("uretimmaliyetfis", RequestType.GET);
    public static ApiRequestOption UretimMaliyetFisPost { get; private set; } = new("uretimmaliyetfis", RequestType.POST);
    public static ApiRequestOption UretimMaliyetFisUpdate { get; private set; } = new("uretimmaliyetfis", RequestType.PUT);
    public static ApiRequestOption UretimMaliyetFisDelete { get; private set; } = new("uretimmaliyetfis", RequestType.DELETE);
    public static ApiRequestOption UretimMaliyetFisDeleteDet { get; private set; } = new("uretimmaliyetfis", "deletedet", RequestType.DELETE);
    [SelectBoxEndPoint<UretimMaliyetFisModel>]
    public static ApiRequestOption UretimMaliyetFisGetList { get; private set; } = new("uretimmaliyetfis", "list", RequestType.GET);

    [SelectBoxSingleGet<UretimMaliyetDagitFisModel>]
    public static ApiRequestOption UretimMaliyetDagitFisGet { get; private set; } = new("uretimmaliyetdagitfis", RequestType.GET);
    public static ApiRequestOption UretimMaliyetDagitFisPost { get; private set; } = new("uretimmaliyetdagitfis", RequestType.POST);
    public static ApiRequestOption UretimMaliyetDagitFisUpdate { get; private set; } = new("uretimmaliyetdagitfis", RequestType.PUT);
    public static ApiRequestOption UretimMaliyetDagitFisDelete { get; private set; } = new("uretimmaliyetdagitfis", RequestType.DELETE);
    public static ApiRequestOption UretimMaliyetDagitFisDeleteDet { get; private set; } = new("uretimmaliyetdagitfis", "deletedet", RequestType.DELETE);
    [SelectBoxEndPoint<UretimMaliyetDagitFisModel>]
    public static ApiRequestOption UretimMaliyetDagitFisGetList { get; private set; } = new("uretimmaliyetdagitfis", "list", RequestType.GET);

    #endregion
    #region UBL

    /// <summary>
    /// EFaturaGonderList reads efaturagonder by GET, and EFaturaGonderPost posts to the same
    /// string. EFaturaGonder posts to faturagonder, without the leading e. These are three distinct
    /// values and must not be swapped.
    /// </summary>
    public static ApiRequestOption EFaturaGonderList { get; private set; } = new("edevlet", "efaturagonder", RequestType.GET);
    public static ApiRequestOption EFaturaGelenGetList { get; private set; } = new("edevlet", "gelenefaturalist", RequestType.GET);
    public static ApiRequestOption EFaturaGidenGetList { get; private set; } = new("edevlet", "gidenefaturalist", RequestType.GET);
    public static ApiRequestOption EArsivGidenGetList { get; private set; } = new("edevlet", "gidenearsivlist", RequestType.GET);
    public static ApiRequestOption EIrsaliyeGonder { get; private set; } = new("edevlet", "irsaliyegonder", RequestType.POST);
    public static ApiRequestOption EIrsaliyeGonderList { get; private set; } = new("edevlet", "eirsaliyegonderlist", RequestType.GET);
    public static ApiRequestOption EIrsaliyeGelenGetList { get; private set; } = new("edevlet", "geleneirsaliyelist", RequestType.GET);
    public static ApiRequestOption EIrsaliyeGidenGetList { get; private set; } = new("edevlet", "gideneirsaliyelist", RequestType.GET);
    /// <summary>
    /// irsaliyecevap by GET, irsaliyecevapgonder by POST and irsaliyekesincevap by POST are three
    /// distinct second arguments under edevlet.
    /// </summary>
    public static ApiRequestOption EIrsaliyeCevapGet { get; private set; } = new("edevlet", "irsaliyecevap", RequestType.GET);
    public static ApiRequestOption EIrsaliyeCevapGonder { get; private set; } = new("edevlet", "irsaliyecevapgonder", RequestType.POST);
    public static ApiRequestOption EIrsaliyeKesinCevapGonder { get; private set; } = new("edevlet", "irsaliyekesincevap", RequestType.POST);
    public static ApiRequestOption EDevletGetDocument { get; private set; } = new("edevlet", "faturagoruntule", RequestType.GET);
    public static ApiRequestOption EDevletGetDocumentFromKID { get; private set; } = new("edevlet", "faturagoruntulekid", RequestType.GET);
    public static ApiRequestOption EFaturaGonderPost { get; private set; } = new("edevlet", "efaturagonder", RequestType.POST);
    public static ApiRequestOption EFaturaGonder { get; private set; } = new("edevlet", "faturagonder", RequestType.POST);
    public static ApiRequestOption EBelgeTekrarGonder { get; private set; } = new("edevlet", "tekrargonder", RequestType.POST);
    public static ApiRequestOption EBelgeCevapla { get; private set; } = new("edevlet", "belgecevap", RequestType.POST);
    public static ApiRequestOption EBelgeIptal { get; private set; } = new("edevlet", "belgeiptal", RequestType.POST);
    public static ApiRequestOption EBelgeFlag { get; private set; } = new("edevlet", "belgeflag", RequestType.POST);
    public static ApiRequestOption EBelgeDurumDegis { get; private set; } = new("edevlet", "belgedurumdegis", RequestType.POST);
    public static ApiRequestOption EDevletRapor { get; private set; } = new("edevlet", "rapor", RequestType.POST);
    public static ApiRequestOption EDevletFaturaGizle { get; private set; } = new("edevlet", "faturagizle", RequestType.POST);
    /// <summary>
    /// EDevletFaturaRedIsaretle is a GET on faturaredisaretle, while EDevletFaturaHariciRedIsaretle
    /// is a POST on hariciredisaretile. They differ in both verb and string, so neither can stand
    /// in for the other.
    /// </summary>
    public static ApiRequestOption EDevletFaturaRedIsaretle { get; private set; } = new("edevlet", "faturaredisaretle", RequestType.GET);
    public static ApiRequestOption EDevletFaturaHariciRedIsaretle { get; private set; } = new("edevlet", "hariciredisaretile", RequestType.POST);
    public static ApiRequestOption EDevletHataliBelgeListesi { get; private set; } = new("edevlet", "hatalibelgelistesi", RequestType.GET);
    /// <summary>
    /// GetEFaturaTurId is a POST whose second argument, GetFaturaTurId, keeps its capitals as
    /// written.
    /// </summary>
    public static ApiRequestOption GetEFaturaTurId { get; private set; } = new("edevlet", "GetFaturaTurId", RequestType.POST);

    #endregion
    #region VARDIYA (AKARYAKIT)
    /// <summary>
    /// AkaryakitVardiyaGetMasterList uses akaryakit as its first argument, separate from the
    /// vardiya entries in the later VARDIYA region.
    /// </summary>
    public static ApiRequestOption AkaryakitVardiyaGetMasterList { get; private set; } = new("akaryakit", "vardiyamasterlist", RequestType.GET);

    #endregion Vardiya

    #region GENEL MUHASEBE
    /// <summary>
    /// These entries share muhasebe with the select-box entries in the MUHASEBE region.
    /// GenelMuhasebeMuhasebeciGet and GenelMuhasebeMuhasebeciPost share muhasebecibilgi and differ
    /// only by verb.
    /// </summary>
    public static ApiRequestOption GenelMuhasebeHesapPlaniGetList { get; private set; } = new("muhasebe", "muhasebeplanlist", RequestType.GET);
    public static ApiRequestOption GenelMuhasebeKdvHesaplariGetList { get; private set; } = new("muhasebe", "kdvhesaplarilist", RequestType.GET);
    public static ApiRequestOption GenelMuhasebeMuhasebeciGet { get; private set; } = new("muhasebe", "muhasebecibilgi", RequestType.GET);
    public static ApiRequestOption GenelMuhasebeMuhasebeciPost { get; private set; } = new("muhasebe", "muhasebecibilgi", RequestType.POST);
    public static ApiRequestOption GenelMuhasebeEntegrasyonSablonGetList { get; private set; } = new("muhasebe", "entegrasyonsablonlist", RequestType.GET);
    #endregion GENEL MUHASEBE

    #region Fatura

    /// <summary>
    /// Fatura names insert, update and delete in the second argument (faturaekle, faturaguncelle
    /// and faturasil) and has two further deletes, faturasatirsil and faturasatirlarisil, each with
    /// its own string.
    /// </summary>
    public static ApiRequestOption GetBelgeKalemFiyat { get; private set; } = new("fatura", "kalemfiyatgetir", RequestType.GET);
    public static ApiRequestOption GetFaturaBilgi { get; private set; } = new("fatura", "faturabilgi", RequestType.POST);
    public static ApiRequestOption InsertFatura { get; private set; } = new("fatura", "faturaekle", RequestType.POST);
    public static ApiRequestOption PrepFatura { get; private set; } = new("fatura", "faturapreperation", RequestType.GET);
    public static ApiRequestOption FaturaFiltreListesi { get; private set; } = new("fatura", "filtrelistesi", RequestType.GET);
    public static ApiRequestOption UpdateFatura { get; private set; } = new("fatura", "faturaguncelle", RequestType.PUT);
    public static ApiRequestOption DeleteFatura { get; private set; } = new("fatura", "faturasil", RequestType.DELETE);
    public static ApiRequestOption GetSatisFaturasiList { get; private set; } = new("fatura", "satisfaturasilist", RequestType.GET);
    public static ApiRequestOption GetSatisFaturasiDetay { get; private set; } = new("fatura", "satisfaturasidetay", RequestType.GET);
    public static ApiRequestOption GetAlisFaturasiDetay { get; private set; } = new("fatura", "alisfaturasidetay", RequestType.GET);
    public static ApiRequestOption DeleteFaturaSatir { get; private set; } = new("fatura", "faturasatirsil", RequestType.DELETE);
    public static ApiRequestOption DeleteFaturaSatirlari { get; private set; } = new("fatura", "faturasatirlarisil", RequestType.DELETE);
    public static ApiRequestOption FaturaBnoKontrol { get; private set; } = new("fatura", "bnokontrol", RequestType.GET);
    public static ApiRequestOption FaturaIrsaliyeBag { get; private set; } = new("fatura", "irsaliyebag", RequestType.GET);
    /// <summary>
    /// GetFaturaIrsaliyeBagla and PostFaturaIrsaliyeBagla share irsaliyebagla and differ by verb.
    /// GetFaturaIrsaliyeBaglaDetay extends the same string with /detay. FaturaIrsaliyeBag reads the
    /// shorter irsaliyebag.
    /// </summary>
    public static ApiRequestOption GetFaturaIrsaliyeBagla { get; private set; } = new("fatura", "irsaliyebagla", RequestType.GET);
    public static ApiRequestOption PostFaturaIrsaliyeBagla { get; private set; } = new("fatura", "irsaliyebagla", RequestType.POST);
    public static ApiRequestOption GetFaturaIrsaliyeBaglaDetay { get; private set; } = new("fatura", "irsaliyebagla/detay", RequestType.GET);
    /// <summary>
    /// FaturaFiyatGuncelle is a GET on fiyatguncelle. The alisfaturasifiyatguncelle string has both
    /// a GET and a POST, through FaturaGetAlisFaturasiFiyatGuncelle and
    /// FaturaPostAlisFaturasiFiyatGuncelle.
    /// </summary>
    public static ApiRequestOption FaturaFiyatGuncelle { get; private set; } = new("fatura", "fiyatguncelle", RequestType.GET);
    public static ApiRequestOption FaturaSiparisBaglaList { get; private set; } = new("fatura", "siparisbaglist", RequestType.GET);
    public static ApiRequestOption FaturaSiparisBagla { get; private set; } = new("fatura", "siparisbag", RequestType.POST);
    public static ApiRequestOption FaturaBagliSiparisList { get; private set; } = new("fatura", "baglisiparislist", RequestType.GET);
    public static ApiRequestOption FaturaOnay { get; private set; } = new("fatura", "faturaonay", RequestType.POST);
    public static ApiRequestOption FaturaOnayIptal { get; private set; } = new("fatura", "faturaonayiptal", RequestType.POST);
    public static ApiRequestOption FaturaGetAlisFaturasiFiyatGuncelle { get; private set; } = new("fatura", "alisfaturasifiyatguncelle", RequestType.GET);
    public static ApiRequestOption FaturaPostAlisFaturasiFiyatGuncelle { get; private set; } = new("fatura", "alisfaturasifiyatguncelle", RequestType.POST);
    public static ApiRequestOption AlisFaturasiOnayDevirGet { get; private set; } = new("fatura", "alisfaturasionaydevir", RequestType.GET);
    /// <summary>
    /// FaturaCevirGetList and FaturaCevirPost share faturacevir and differ only by verb.
    /// </summary>
    public static ApiRequestOption FaturaCevirGetList { get; private set; } = new("fatura", "faturacevir", RequestType.GET);
    public static ApiRequestOption FaturaCevirPost { get; private set; } = new("fatura", "faturacevir", RequestType.POST);
    #endregion
    #region Irsaliye

    /// <summary>
    /// Irsaliye insert, update and delete name their action in the second argument.
    /// GetIrsaliyeBilgi is a POST, like GetFaturaBilgi and GetSiparisBilgi.
    /// </summary>
    public static ApiRequestOption GetIrsaliyeBilgi { get; private set; } = new("irsaliye", "irsaliyebilgi", RequestType.POST);
    public static ApiRequestOption InsertIrsaliye { get; private set; } = new("irsaliye", "irsaliyeekle", RequestType.POST);
    public static ApiRequestOption UpdateIrsaliye { get; private set; } = new("irsaliye", "irsaliyeguncelle", RequestType.PUT);
    public static ApiRequestOption DeleteIrsaliye { get; private set; } = new("irsaliye", "irsaliyesil", RequestType.DELETE);
    public static ApiRequestOption DeleteIrsaliyeSatir { get; private set; } = new("irsaliye", "irsaliyesatirsil", RequestType.DELETE);
    /// <summary>
    /// The satis and alis lists and details each have their own second argument under irsaliye,
    /// four strings in all.
    /// </summary>
    public static ApiRequestOption GetSatisIrsaliyesiList { get; private set; } = new("irsaliye", "satisirsaliyesilist", RequestType.GET);
    public static ApiRequestOption GetAlisIrsaliyesiList { get; private set; } = new("irsaliye", "alisirsaliyesilist", RequestType.GET);
    public static ApiRequestOption GetSatisIrsaliyesiDetay { get; private set; } = new("irsaliye", "satisirsaliyesidetay", RequestType.GET);
    public static ApiRequestOption GetAlisIrsaliyesiDetay { get; private set; } = new("irsaliye", "alisirsaliyesidetay", RequestType.GET);

    #endregion
    #region Teklif

    /// <summary>
    /// Teklif uses the bare teklif resource for insert, update and delete, unlike Siparis and
    /// Fatura. Its bilgi and revbilgi entries are POSTs, as theirs are.
    /// </summary>
    public static ApiRequestOption GetTeklifBilgi { get; private set; } = new("teklif", "teklifbilgi", RequestType.POST);
    public static ApiRequestOption GetTeklifRevizyonBilgi { get; private set; } = new("teklif", "teklifrevbilgi", RequestType.POST);
    public static ApiRequestOption GetTeklifRevizyonDetay { get; private set; } = new("teklif", "teklifrevdetay", RequestType.GET);
    public static ApiRequestOption GetTeklifRevizyonList { get; private set; } = new("teklif", "teklifrevlist", RequestType.GET);
    public static ApiRequestOption GetTeklifStokBazliFaturaList { get; private set; } = new("teklif", "stokbazlifaturalist", RequestType.GET);
    public static ApiRequestOption InsertTeklif { get; private set; } = new("teklif", RequestType.POST);
    public static ApiRequestOption UpdateTeklif { get; private set; } = new("teklif", RequestType.PUT);
    public static ApiRequestOption DeleteTeklif { get; private set; } = new("teklif", RequestType.DELETE);
    public static ApiRequestOption GetVerilenTeklifDetay { get; private set; } = new("teklif", "verilenteklifdetay", RequestType.GET);
    /// <summary>
    /// VerilenTeklifSave posts to verilenteklifkaydet, a separate value from the bare POST that
    /// InsertTeklif uses.
    /// </summary>
    public static ApiRequestOption VerilenTeklifSave { get; private set; } = new("teklif", "verilenteklifkaydet", RequestType.POST);
    public static ApiRequestOption TeklifBelgeBag { get; private set; } = new("teklif", "belgebag", RequestType.POST);
    public static ApiRequestOption TeklifFiltreListesi { get; private set; } = new("teklif", "filtrelistesi", RequestType.GET);
    public static ApiRequestOption TeklifOnay { get; private set; } = new("teklif", "teklifonay", RequestType.POST);
    public static ApiRequestOption TeklifOnayIptal { get; private set; } = new("teklif", "teklifonayiptal", RequestType.POST);

    #endregion
    #region Talep

    /// <summary>
    /// Talep follows the bare pattern for insert, update and delete, with bilgi as a POST and detay
    /// as a GET. TalepTeklifOlustur posts to teklifolustur under talep, not teklif.
    /// </summary>
    public static ApiRequestOption GetTalepBilgi { get; private set; } = new("talep", "bilgi", RequestType.POST);
    public static ApiRequestOption InsertTalep { get; private set; } = new("talep", RequestType.POST);
    public static ApiRequestOption UpdateTalep { get; private set; } = new("talep", RequestType.PUT);
    public static ApiRequestOption DeleteTalep { get; private set; } = new("talep", RequestType.DELETE);
    public static ApiRequestOption GetTalepDetay { get; private set; } = new("talep", "detay", RequestType.GET);
    public static ApiRequestOption TalepOnay { get; private set; } = new("talep", "onay", RequestType.POST);
    public static ApiRequestOption TalepOnayIptal { get; private set; } = new("talep", "onayiptal", RequestType.POST);
    public static ApiRequestOption TalepTeklifOlustur { get; private set; } = new("talep", "teklifolustur", RequestType.POST);


    #endregion
    #region MaxId

    /// <summary>
    /// GetMaxId is the bare GET on maxid. NumaratorMaxIdList in the NUMARATOR region also uses
    /// maxid, with alllist.
    /// </summary>
    public static ApiRequestOption GetMaxId { get; private set; } = new("maxid", RequestType.GET);
    public static ApiRequestOption GetMaxIdListByTur { get; private set; } = new("maxid", "getlistbytur", RequestType.GET);
    public static ApiRequestOption MaxIdGetirGet { get; private set; } = new("maxid", "getir", RequestType.GET);

    #endregion

    #region SERVIS

    public static ApiRequestOption ServisGetList { get; private set; } = new("servisIslem", "list", RequestType.GET);
    public static ApiRequestOption ServisGet { get; private set; } = new("servisIslem", "get", RequestType.GET);
    public static ApiRequestOption HareketServisGet { get; private set; } = new("servisIslem", "hareket", RequestType.GET);
    public static ApiRequestOption ServisGirisGet { get; private set; } = new("servisIslem", "ariza", RequestType.GET);
    public static ApiRequestOption ServisPersonelGet { get; private set; } = new("servisIslem", "personel", RequestType.GET);
    public static ApiRequestOption ServisMalzemeGet { get; private set; } = new("servisIslem", "malzeme", RequestType.GET);
    public static ApiRequestOption ServisInsert { get; private set; } = new("servisIslem", "insert", RequestType.POST);
    public static ApiRequestOption ServisDelete { get; private set; } = new("servisIslem", "delete", RequestType.DELETE);
    /// <summary>
    /// DeleteGirisCıkıs has a dotless ı in its property name, but its second argument, giriscikis,
    /// is plain ASCII. A search by property name and a search by string need different spellings.
    /// </summary>
    public static ApiRequestOption DeleteGirisCıkıs { get; private set; } = new("servisIslem", "giriscikis", RequestType.DELETE);
    public static ApiRequestOption ServisPersonelDelete { get; private set; } = new("servisIslem", "personel", RequestType.DELETE);

    #endregion
    #region Validation


    /// <summary>
    /// The Validation entries use fatura as their first argument. GetMukellefSorgula reads
    /// mukellefsorgula by GET there, while EDevletMukellefSorgula posts the same second argument
    /// under edevlet.
    /// </summary>
    public static ApiRequestOption GetFaturaKod { get; private set; } = new("fatura", "kod", RequestType.GET);
    public static ApiRequestOption GetFaturaBelgeNo { get; private set; } = new("fatura", "belgeno", RequestType.GET);
    public static ApiRequestOption GetMukellefSorgula { get; private set; } = new("fatura", "mukellefsorgula", RequestType.GET);

    #endregion
    #region BelgeKilit

    /// <summary>
    /// Most belgekilit entries name their action in the second argument, but KilitDeleteFromIdTur
    /// is the bare DELETE and KilitDeleteAll uses deleteall. That gives three distinct DELETE
    /// values in this group.
    /// </summary>
    public static ApiRequestOption KilitGet { get; private set; } = new("belgekilit", "kilitget", RequestType.GET);
    public static ApiRequestOption KilitGetList { get; private set; } = new("belgekilit", "kilitgetlist", RequestType.GET);
    public static ApiRequestOption KilitInsert { get; private set; } = new("belgekilit", "kilitinsert", RequestType.POST);
    public static ApiRequestOption KilitDelete { get; private set; } = new("belgekilit", "kilitdelete", RequestType.DELETE);
    public static ApiRequestOption KilitDeleteFromIdTur { get; private set; } = new("belgekilit", RequestType.DELETE);
    public static ApiRequestOption KilitDeleteAll { get; private set; } = new("belgekilit", "deleteall", RequestType.DELETE);

    #endregion

    #region CariAdres
    /// <summary>
    /// The cariadres entries have two lists, list and kartlist, plus the bare four-verb set, and
    /// none carries an attribute.
    /// </summary>
    public static ApiRequestOption CariAdresGetList { get; private set; } = new("cariadres", "list", RequestType.GET);
    public static ApiRequestOption CariAdresGetKartList { get; private set; } = new("cariadres", "kartlist", RequestType.GET);
    public static ApiRequestOption CariAdresGet { get; private set; } = new("cariadres", RequestType.GET);
    public static ApiRequestOption CariAdresDelete { get; private set; } = new("cariadres", RequestType.DELETE);
    public static ApiRequestOption CariAdresInsert { get; private set; } = new("cariadres", RequestType.POST);
    public static ApiRequestOption CariAdresUpdate { get; private set; } = new("cariadres", RequestType.PUT);
    #endregion


    #region FaturaKapat

    /// <summary>
    /// FaturaKapatGet, FaturaKapatInsert and FaturaKapatDelete all use the bare faturakapat and
    /// differ only by verb.
    /// </summary>
    public static ApiRequestOption FaturaKapatGet { get; private set; } = new("faturakapat", RequestType.GET);
    public static ApiRequestOption FaturaKapatInsert { get; private set; } = new("faturakapat", RequestType.POST);
    public static ApiRequestOption FaturaKapatDelete { get; private set; } = new("faturakapat", RequestType.DELETE);
    #endregion

    #region Masraf

    /// <summary>
    /// GetMasrafList reads masraf with list. The tagged StokMasrafList under stok is a different
    /// value.
    /// </summary>
    public static ApiRequestOption GetMasrafList { get; private set; } = new("masraf", "list", RequestType.GET);

    #endregion

    #region Cek/Senet

    /// <summary>
    /// GetCekSenetBordo and PostCekSenetBordroDetay share bordrodetay under GET and POST, and the
    /// bordro string serves POST, DELETE and PUT. GetCekSenetKart and UpdateCekSenetKart share kart
    /// under GET and PUT.
    /// </summary>
    public static ApiRequestOption GetCekSenetBordo { get; private set; } = new("ceksenet", "bordrodetay", RequestType.GET);
    public static ApiRequestOption CekSenetFiltreListesi { get; private set; } = new("ceksenet", "filtrelistesi", RequestType.GET);
    public static ApiRequestOption PostCekSenetBordro { get; private set; } = new("ceksenet", "bordro", RequestType.POST);
    public static ApiRequestOption DeleteCekSenetBordro { get; private set; } = new("ceksenet", "bordro", RequestType.DELETE);
    public static ApiRequestOption UpdateCekSenetBordro { get; private set; } = new("ceksenet", "bordro", RequestType.PUT);
    public static ApiRequestOption PostCekSenetBordroDetay { get; private set; } = new("ceksenet", "bordrodetay", RequestType.POST);
    public static ApiRequestOption GetCekSenetBordroMaxId { get; private set; } = new("ceksenet", "bordromaxid", RequestType.GET);
    public static ApiRequestOption GetCekSenetKart { get; private set; } = new("ceksenet", "kart", RequestType.GET);
    public static ApiRequestOption GetCekSenetKartDetay { get; private set; } = new("ceksenet", "kartdetay", RequestType.GET);
    public static ApiRequestOption GetCekSenetKartTurList { get; private set; } = new("ceksenet", "turlist", RequestType.GET);
    public static ApiRequestOption UpdateCekSenetKart { get; private set; } = new("ceksenet", "kart", RequestType.PUT);

    #endregion

    #region Firma

    /// <summary>
    /// GetUserFirma is the bare GET on firma, and GetFirmaKart carries the single-get tag with
    /// kart. The firma list tag is on FirmaList in the RANDEVU region.
    /// </summary>
    public static ApiRequestOption GetUserFirma { get; private set; } = new("firma", RequestType.GET);
    [SelectBoxSingleGet<FirmaModel>]
    public static ApiRequestOption GetFirmaKart { get; private set; } = new("firma", "kart", RequestType.GET);

    #endregion

    #region Odeme Yeri
    /// <summary>
    /// GetOdemeYeriList uses getlist as its second argument, not list.
    /// </summary>
    public static ApiRequestOption GetOdemeYeriList { get; private set; } = new("odemeyeri", "getlist", RequestType.GET);
    #endregion

    #region EFirma

    /// <summary>
    /// EfirmaGet reads efirmaid and EfirmaSeriGetList reads efirmaseri, both under efirma.
    /// </summary>
    public static ApiRequestOption EfirmaGet { get; private set; } = new("efirma", "efirmaid", RequestType.GET);
    public static ApiRequestOption EfirmaSeriGetList { get; private set; } = new("efirma", "efirmaseri", RequestType.GET);

    #endregion

    #region EBelge

    /// <summary>
    /// GetFaturaEBelge is the bare GET on ebelge. It is separate from the ebelgekuyruk entries
    /// further down, whose first argument only begins with the same letters.
    /// </summary>
    public static ApiRequestOption GetFaturaEBelge { get; private set; } = new("ebelge", RequestType.GET);
    public static ApiRequestOption EBelgeList { get; private set; } = new("ebelge", "list", RequestType.GET);
    public static ApiRequestOption GetXsltList { get; private set; } = new("ebelge", "xsltlist", RequestType.GET);
    public static ApiRequestOption MuafiyetGetList { get; private set; } = new("ebelge", "muafiyetlist", RequestType.GET);

    #endregion

    #region HareketKodu

    /// <summary>
    /// The first argument hareketkodu/6 holds the number inside the path string, so another number
    /// would need its own property rather than a parameter.
    /// </summary>
    public static ApiRequestOption HareketKodu6GetList { get; private set; } = new("hareketkodu/6", "list", RequestType.GET);

    #endregion

    #region STOK GRUP
    /// <summary>
    /// StokGrup follows the bare four-verb pattern plus list, with no select-box attribute on
    /// either the list or the get.
    /// </summary>
    public static ApiRequestOption StokGrupGetList { get; private set; } = new("stokgrup", "list", RequestType.GET);
    public static ApiRequestOption StokGrupInsert { get; private set; } = new("stokgrup", RequestType.POST);
    public static ApiRequestOption StokGrupUpdate { get; private set; } = new("stokgrup", RequestType.PUT);
    public static ApiRequestOption StokGrupDelete { get; private set; } = new("stokgrup", RequestType.DELETE);
    public static ApiRequestOption StokGrupGet { get; private set; } = new("stokgrup", RequestType.GET);
    #endregion

    #region OZEL KODLAR
    public static ApiRequestOption OzelKodGetList { get; private set; } = new("ozelKod", "list", RequestType.GET);
    /// <summary>
    /// OzelKodGet binds GruplarModel, a model name unlike the property's own name. ozelKod keeps a
    /// capital K in its first argument.
    /// </summary>
    [SelectBoxSingleGet<GruplarModel>]
    public static ApiRequestOption OzelKodGet { get; private set; } = new("ozelKod", RequestType.GET);
    public static ApiRequestOption OzelKodInsert { get; private set; } = new("ozelKod", RequestType.POST);
    public static ApiRequestOption OzelKodUpdate { get; private set; } = new("ozelKod", RequestType.PUT);
    public static ApiRequestOption OzelKodDelete { get; private set; } = new("ozelKod", RequestType.DELETE);
    public static ApiRequestOption OzelKodTurGetList { get; private set; } = new("ozelKod", "turlist", RequestType.GET);
    #endregion

    #region MARKA
    /// <summary>
    /// MarkaGetList folds marka into the first argument as stok/marka with list, while MarkaGet,
    /// MarkaDelete, MarkaUpdate and MarkaInsert use stok with marka. The Model entries below split
    /// the same way.
    /// </summary>
    [SelectBoxEndPoint<StokMarkaModel>]
    public static ApiRequestOption MarkaGetList { get; private set; } = new("stok/marka", "list", RequestType.GET);
    [SelectBoxSingleGet<StokMarkaModel>]
    public static ApiRequestOption MarkaGet { get; private set; } = new("stok", "marka", RequestType.GET);
    public static ApiRequestOption MarkaDelete { get; private set; } = new("stok", "marka", RequestType.DELETE);
    public static ApiRequestOption MarkaUpdate { get; private set; } = new("stok", "marka", RequestType.PUT);
    public static ApiRequestOption MarkaInsert { get; private set; } = new("stok", "marka", RequestType.POST);
    #endregion

    #region MODEL
    public static ApiRequestOption ModelGetList { get; private set; } = new("stok/model", "list", RequestType.GET);
    [SelectBoxSingleGet<StokModelModel>]
    public static ApiRequestOption ModelGet { get; private set; } = new("stok", "model", RequestType.GET);
    public static ApiRequestOption ModelUpdate { get; private set; } = new("stok", "model", RequestType.PUT);
    public static ApiRequestOption ModelInsert { get; private set; } = new("stok", "model", RequestType.POST);
    public static ApiRequestOption ModelDelete { get; private set; } = new("stok", "model", RequestType.DELETE);
    #endregion

    #region CARI GRUP 1
    /// <summary>
    /// Each cari grup level lists on cari/grup/N with list, but its get, insert, update and delete
    /// use cari/grup with N as the second argument. The number therefore sits in the first argument
    /// for lists and in the second for the rest.
    /// </summary>
    public static ApiRequestOption CariGrup1GetList { get; private set; } = new("cari/grup/1", "list", RequestType.GET);
    /// <summary>
    /// Level 1 binds CariGrupModel, while levels 2 to 4 bind CariGrup2Model, CariGrup3Model and
    /// CariGrup4Model.
    /// </summary>
    [SelectBoxSingleGet<CariGrupModel>]
    public static ApiRequestOption CariGrup1Get { get; private set; } = new("cari/grup", "1", RequestType.GET);
    public static ApiRequestOption CariGrup1Insert { get; private set; } = new("cari/grup", "1", RequestType.POST);
    public static ApiRequestOption CariGrup1Update { get; private set; } = new("cari/grup", "1", RequestType.PUT);
    public static ApiRequestOption CariGrup1Delete { get; private set; } = new("cari/grup", "1", RequestType.DELETE);
    #endregion

    #region CARI GRUP 2
    public static ApiRequestOption CariGrup2GetList { get; private set; } = new("cari/grup/2", "list", RequestType.GET);
    [SelectBoxSingleGet<CariGrup2Model>]
    public static ApiRequestOption CariGrup2Get { get; private set; } = new("cari/grup", "2", RequestType.GET);
    public static ApiRequestOption CariGrup2Insert { get; private set; } = new("cari/grup", "2", RequestType.POST);
    public static ApiRequestOption CariGrup2Update { get; private set; } = new("cari/grup", "2", RequestType.PUT);
    public static ApiRequestOption CariGrup2Delete { get; private set; } = new("cari/grup", "2", RequestType.DELETE);
    #endregion

    #region CARI GRUP 3
    public static ApiRequestOption CariGrup3GetList { get; private set; } = new("cari/grup/3", "list", RequestType.GET);
    [SelectBoxSingleGet<CariGrup3Model>]
    public static ApiRequestOption CariGrup3Get { get; private set; } = new("cari/grup", "3", RequestType.GET);
    public static ApiRequestOption CariGrup3Insert { get; private set; } = new("cari/grup", "3", RequestType.POST);
    public static ApiRequestOption CariGrup3Update { get; private set; } = new("cari/grup", "3", RequestType.PUT);
    public static ApiRequestOption CariGrup3Delete { get; private set; } = new("cari/grup", "3", RequestType.DELETE);
    #endregion

    #region CARI GRUP 4
    public static ApiRequestOption CariGrup4GetList { get; private set; } = new("cari/grup/4", "list", RequestType.GET);
    [SelectBoxSingleGet<CariGrup4Model>]
    public static ApiRequestOption CariGrup4Get { get; private set; } = new("cari/grup", "4", RequestType.GET);
    public static ApiRequestOption CariGrup4Insert { get; private set; } = new("cari/grup", "4", RequestType.POST);
    public static ApiRequestOption CariGrup4Update { get; private set; } = new("cari/grup", "4", RequestType.PUT);
    public static ApiRequestOption CariGrup4Delete { get; private set; } = new("cari/grup", "4", RequestType.DELETE);
    #endregion

    #region NUMARATOR

    /// <summary>
    /// NumaratorMaxIdList reads maxid with alllist, while the other entries here use numarator.
    /// NumaratorGetNo reads numara.
    /// </summary>
    public static ApiRequestOption NumaratorMaxIdList { get; private set; } = new("maxid", "alllist", RequestType.GET);
    public static ApiRequestOption NumaratorGetList { get; private set; } = new("numarator", "list", RequestType.GET);
    public static ApiRequestOption NumaratorGet { get; private set; } = new("numarator", RequestType.GET);
    public static ApiRequestOption NumaratorInsert { get; private set; } = new("numarator", RequestType.POST);
    public static ApiRequestOption NumaratorUpdate { get; private set; } = new("numarator", RequestType.PUT);
    public static ApiRequestOption NumaratorGetNo { get; private set; } = new("numarator", "numara", RequestType.GET);

    #endregion

    #region RAPOR

    /// <summary>
    /// The rapor definitions follow the bare four-verb pattern plus list and info.
    /// DefaultRaporUpdate and RaporDefaultGet use two different second arguments, default and
    /// defaultget.
    /// </summary>
    public static ApiRequestOption RaporInsert { get; private set; } = new("rapor", RequestType.POST);
    public static ApiRequestOption RaporUpdate { get; private set; } = new("rapor", RequestType.PUT);
    public static ApiRequestOption RaporDelete { get; private set; } = new("rapor", RequestType.DELETE);
    public static ApiRequestOption DefaultRaporUpdate { get; private set; } = new("rapor", "default", RequestType.PUT);
    public static ApiRequestOption RaporList { get; private set; } = new("rapor", "list", RequestType.GET);
    public static ApiRequestOption RaporGet { get; private set; } = new("rapor", RequestType.GET);
    public static ApiRequestOption RaporDefaultGet { get; private set; } = new("rapor", "defaultget", RequestType.GET);
    public static ApiRequestOption RaporGetInfo { get; private set; } = new("rapor", "info", RequestType.GET);

    // Uretim
    public static ApiRequestOption UretimFisRaporuGet { get; private set; } = new("rapor/uretim", "fisraporu", RequestType.GET);
    /// <summary>
    /// These reports fold the area into the first argument as rapor/uretim and name the report in
    /// the second. The stok, cari, siparis and kasa reports below use their own area in the same
    /// way.
    /// </summary>
    public static ApiRequestOption UretimOperasyonFisRaporuGet { get; private set; } = new("rapor/uretim", "operasyonfisraporu", RequestType.GET);
    public static ApiRequestOption ReceteRaporuGet { get; private set; } = new("rapor/uretim", "receteraporu", RequestType.GET);
    public static ApiRequestOption UretimIhtiyaclariRaporuGet { get; private set; } = new("rapor/uretim", "ihtiyaclistesiraporu", RequestType.GET);
    public static ApiRequestOption UretimDetayRaporuGet { get; private set; } = new("rapor/uretim", "detayraporu", RequestType.GET);
    public static ApiRequestOption UretimPersonelPerformansRaporuGet { get; private set; } = new("rapor/uretim", "personelperformansraporu", RequestType.GET);
    public static ApiRequestOption UretimSatirlariRaporuGet { get; private set; } = new("rapor/uretim", "uretimsatirlariraporu", RequestType.GET);
    public static ApiRequestOption UretimMamulDurumRaporuGet { get; private set; } = new("rapor/uretim", "mamuldurumraporu", RequestType.GET);
    public static ApiRequestOption ReceteMaliyetRaporuGet { get; private set; } = new("rapor/uretim", "recetemaliyetraporu", RequestType.GET);

    // Stok
    public static ApiRequestOption StokEnvanterIkiTarihArasiRaporuGet { get; private set; } = new("rapor/stok", "envanterikitariharasi", RequestType.GET);
    public static ApiRequestOption StokFiyatListesiRaporuGet { get; private set; } = new("rapor/stok", "fiyatlistesi", RequestType.GET);
    public static ApiRequestOption StokMinStokListesiRaporuGet { get; private set; } = new("rapor/stok", "minstoklistesi", RequestType.GET);
    public static ApiRequestOption StokMaxStokListesiRaporuGet { get; private set; } = new("rapor/stok", "maxstoklistesi", RequestType.GET);
    public static ApiRequestOption StokYeterlilikleriRaporuGet { get; private set; } = new("rapor/stok", "yeterlilikleri", RequestType.GET);
    public static ApiRequestOption StokBrutKarlilikRaporuGet { get; private set; } = new("rapor/stok", "brutkarlilik", RequestType.GET);


    // Cari
    public static ApiRequestOption CariHesapEkstresiStokDetayliRaporuGet { get; private set; } = new("rapor/cari/hesapekstresi", "stokdetayli", RequestType.GET);
    /// <summary>
    /// The rapor/cari reports go one level deeper, as rapor/cari/hesapekstresi and
    /// rapor/cari/hesaptoplami, so their first argument holds three path segments.
    /// </summary>
    public static ApiRequestOption CariHesapEkstresiStokDetayliRaporuFiltersGet { get; private set; } = new("rapor/cari/hesapekstresi", "stokdetaylifilters", RequestType.GET);
    public static ApiRequestOption CariHesapToplamiTarihDevirliRaporuGet { get; private set; } = new("rapor/cari/hesaptoplami", "tarihdevirli", RequestType.GET);

    // Siparis
    public static ApiRequestOption MusteriBrutKarlilikRaporuGet { get; private set; } = new("rapor/siparis", "musteribrutkarlilik", RequestType.GET);

    // Kasa
    public static ApiRequestOption KasaEkstreRaporuGet { get; private set; } = new("rapor/kasa", "ekstre", RequestType.GET);
    /// <summary>
    /// The kasa reports share rapor/kasa. ekstre, ekstrerapor and ekstregunlukrapor are three
    /// separate second arguments despite their common prefix.
    /// </summary>
    public static ApiRequestOption KasaEkstreAnaRaporuGet { get; private set; } = new("rapor/kasa", "ekstrerapor", RequestType.GET);
    public static ApiRequestOption KasaEkstreGunlukRaporuGet { get; private set; } = new("rapor/kasa", "ekstregunlukrapor", RequestType.GET);
    public static ApiRequestOption KasaToplamlariRaporuGet { get; private set; } = new("rapor/kasa", "kasatoplamlarirapor", RequestType.GET);
    public static ApiRequestOption KasaGunlukDetayRaporuGet { get; private set; } = new("rapor/kasa", "gunlukkasadetayirapor", RequestType.GET);
    public static ApiRequestOption KasaRaporuGet { get; private set; } = new("rapor/kasa", "rapor", RequestType.GET);
    public static ApiRequestOption KasaMakbuzuGet { get; private set; } = new("rapor/kasa", "makbuz", RequestType.GET);

    /// <summary>
    /// MailOrderForm sits among the reports on rapor with mailorderform, with no area segment.
    /// </summary>
    public static ApiRequestOption MailOrderForm { get; private set; } = new("rapor", "mailorderform", RequestType.GET);
    #endregion

    #region MESLEK

    /// <summary>
    /// Meslek, Bolum and Gorev each tag only the bare get for select boxes, and their lists carry
    /// no SelectBoxEndPoint attribute.
    /// </summary>
    public static ApiRequestOption MeslekGetList { get; private set; } = new("meslek", "list", RequestType.GET);
    [SelectBoxSingleGet<MeslekModel>]
    public static ApiRequestOption MeslekGet { get; private set; } = new("meslek", RequestType.GET);
    public static ApiRequestOption MeslekInsert { get; private set; } = new("meslek", RequestType.POST);
    public static ApiRequestOption MeslekUpdate { get; private set; } = new("meslek", RequestType.PUT);
    public static ApiRequestOption MeslekDelete { get; private set; } = new("meslek", RequestType.DELETE);
    #endregion

    #region BOLUM

    public static ApiRequestOption BolumGetList { get; private set; } = new("bolum", "list", RequestType.GET);
    [SelectBoxSingleGet<BolumModel>]
    public static ApiRequestOption BolumGet { get; private set; } = new("bolum", RequestType.GET);
    public static ApiRequestOption BolumInsert { get; private set; } = new("bolum", RequestType.POST);
    public static ApiRequestOption BolumUpdate { get; private set; } = new("bolum", RequestType.PUT);
    public static ApiRequestOption BolumDelete { get; private set; } = new("bolum", RequestType.DELETE);
    #endregion

    #region GOREV

    public static ApiRequestOption GorevGetList { get; private set; } = new("gorev", "list", RequestType.GET);
    [SelectBoxSingleGet<GorevModel>]
    public static ApiRequestOption GorevGet { get; private set; } = new("gorev", RequestType.GET);
    public static ApiRequestOption GorevInsert { get; private set; } = new("gorev", RequestType.POST);
    public static ApiRequestOption GorevUpdate { get; private set; } = new("gorev", RequestType.PUT);
    public static ApiRequestOption GorevDelete { get; private set; } = new("gorev", RequestType.DELETE);
    #endregion
    #region MENUFAVORI

    /// <summary>
    /// MenuFavoriUpdate, a bare PUT on menufav, is the only entry in its group.
    /// </summary>
    public static ApiRequestOption MenuFavoriUpdate { get; private set; } = new("menufav", RequestType.PUT);

    #endregion
    #region UretimEmriStatu

    /// <summary>
    /// UretimStatuGet binds UretimEmriStatuModel. The list reads listfromtur rather than list and
    /// has no attribute.
    /// </summary>
    [SelectBoxSingleGet<UretimEmriStatuModel>]
    public static ApiRequestOption UretimStatuGet { get; private set; } = new("uretimstatu", RequestType.GET);
    public static ApiRequestOption UretimStatuGetList { get; private set; } = new("uretimstatu", "listfromtur", RequestType.GET);
    public static ApiRequestOption UretimEmriStatuInsert { get; private set; } = new("uretimstatu", RequestType.POST);
    public static ApiRequestOption UretimEmriStatuUpdate { get; private set; } = new("uretimstatu", RequestType.PUT);
    public static ApiRequestOption UretimEmriStatuDelete { get; private set; } = new("uretimstatu", RequestType.DELETE);


    #endregion

    #region UretimFormTanim

    /// <summary>
    /// The uretimformtanimlari, uretimcikisformtanimlari, uretimprosesformtanimlari and
    /// uretimprosesformtanimlarialan groups each follow the bare four-verb pattern plus list. Only
    /// the proses group tags its get, with ProsesFormTanimlariModel.
    /// </summary>
    public static ApiRequestOption UretimFormTanimlariGetList { get; private set; } = new("uretimformtanimlari", "list", RequestType.GET);
    public static ApiRequestOption UretimFormTanimlariGet { get; private set; } = new("uretimformtanimlari", RequestType.GET);
    public static ApiRequestOption UretimFormTanimlariDelete { get; private set; } = new("uretimformtanimlari", RequestType.DELETE);
    public static ApiRequestOption UretimFormTanimlariInsert { get; private set; } = new("uretimformtanimlari", RequestType.POST);
    public static ApiRequestOption UretimFormTanimlariUpdate { get; private set; } = new("uretimformtanimlari", RequestType.PUT);

    public static ApiRequestOption UretimCikisFormTanimlariGetList { get; private set; } = new("uretimcikisformtanimlari", "list", RequestType.GET);
    public static ApiRequestOption UretimCikisFormTanimlariGet { get; private set; } = new("uretimcikisformtanimlari", RequestType.GET);
    public static ApiRequestOption UretimCikisFormTanimlariDelete { get; private set; } = new("uretimcikisformtanimlari", RequestType.DELETE);
    public static ApiRequestOption UretimCikisFormTanimlariInsert { get; private set; } = new("uretimcikisformtanimlari", RequestType.POST);
    public static ApiRequestOption UretimCikisFormTanimlariUpdate { get; private set; } = new("uretimcikisformtanimlari", RequestType.PUT);

    public static ApiRequestOption UretimProsesFormTanimlariGetList { get; private set; } = new("uretimprosesformtanimlari", "list", RequestType.GET);
    [SelectBoxSingleGet<ProsesFormTanimlariModel>]
    public static ApiRequestOption UretimProsesFormTanimlariGet { get; private set; } = new("uretimprosesformtanimlari", RequestType.GET);
    public static ApiRequestOption UretimProsesFormTanimlariDelete { get; private set; } = new("uretimprosesformtanimlari", RequestType.DELETE);
    public static ApiRequestOption UretimProsesFormTanimlariInsert { get; private set; } = new("uretimprosesformtanimlari", RequestType.POST);
    public static ApiRequestOption UretimProsesFormTanimlariUpdate { get; private set; } = new("uretimprosesformtanimlari", RequestType.PUT);

    public static ApiRequestOption UretimProsesFormTanimlariAlanGetList { get; private set; } = new("uretimprosesformtanimlarialan", "list", RequestType.GET);
    public static ApiRequestOption UretimProsesFormTanimlariAlanGet { get; private set; } = new("uretimprosesformtanimlarialan", RequestType.GET);
    public static ApiRequestOption UretimProsesFormTanimlariAlanDelete { get; private set; } = new("uretimprosesformtanimlarialan", RequestType.DELETE);
    public static ApiRequestOption UretimProsesFormTanimlariAlanInsert { get; private set; } = new("uretimprosesformtanimlarialan", RequestType.POST);
    public static ApiRequestOption UretimProsesFormTanimlariAlanUpdate { get; private set; } = new("uretimprosesformtanimlarialan", RequestType.PUT);

    #endregion
    #region UretimForm

    /// <summary>
    /// The uretimprosesform and uretimcikisform groups repeat the same pattern without attributes.
    /// Their first arguments are the definition strings without the tanimlari suffix.
    /// </summary>
    public static ApiRequestOption UretimProsesFormGetList { get; private set; } = new("uretimprosesform", "list", RequestType.GET);
    public static ApiRequestOption UretimProsesFormGet { get; private set; } = new("uretimprosesform", RequestType.GET);
    public static ApiRequestOption UretimProsesFormDelete { get; private set; } = new("uretimprosesform", RequestType.DELETE);
    public static ApiRequestOption UretimProsesFormInsert { get; private set; } = new("uretimprosesform", RequestType.POST);
    public static ApiRequestOption UretimProsesFormUpdate { get; private set; } = new("uretimprosesform", RequestType.PUT);


    public static ApiRequestOption UretimCikisFormGetList { get; private set; } = new("uretimcikisform", "list", RequestType.GET);
    public static ApiRequestOption UretimCikisFormGet { get; private set; } = new("uretimcikisform", RequestType.GET);
    public static ApiRequestOption UretimCikisFormDelete { get; private set; } = new("uretimcikisform", RequestType.DELETE);
    public static ApiRequestOption UretimCikisFormInsert { get; private set; } = new("uretimcikisform", RequestType.POST);
    public static ApiRequestOption UretimCikisFormUpdate { get; private set; } = new("uretimcikisform", RequestType.PUT);

    #endregion

    #region UretimPaketlemeTanimlari
    /// <summary>
    /// The tanimlari entries use uretimpakettanimlari, which does not spell out paketleme, and bind
    /// UretimPaketlemeTanimlariModel on both attributes. The UretimPaketleme entries below use
    /// uretimpaketleme.
    /// </summary>
    [SelectBoxEndPoint<UretimPaketlemeTanimlariModel>]
    public static ApiRequestOption UretimPaketlemeTanimlariGetList { get; private set; } = new("uretimpakettanimlari", "list", RequestType.GET);
    [SelectBoxSingleGet<UretimPaketlemeTanimlariModel>]
    public static ApiRequestOption UretimPaketlemeTanimlariGet { get; private set; } = new("uretimpakettanimlari", RequestType.GET);
    public static ApiRequestOption UretimPaketlemeTanimlariDelete { get; private set; } = new("uretimpakettanimlari", RequestType.DELETE);
    public static ApiRequestOption UretimPaketlemeTanimlariInsert { get; private set; } = new("uretimpakettanimlari", RequestType.POST);
    public static ApiRequestOption UretimPaketlemeTanimlariUpdate { get; private set; } = new("uretimpakettanimlari", RequestType.PUT);
    #endregion

    #region UretimPaketleme
    public static ApiRequestOption UretimPaketlemeGet { get; private set; } = new("uretimpaketleme", RequestType.GET);
    /// <summary>
    /// UretimPaketlemeGetWithUretimID reads withuretimid, all lowercase, under uretimpaketleme.
    /// </summary>
    public static ApiRequestOption UretimPaketlemeGetWithUretimID { get; private set; } = new("uretimpaketleme", "withuretimid", RequestType.GET);
    public static ApiRequestOption UretimPaketlemeDelete { get; private set; } = new("uretimpaketleme", RequestType.DELETE);
    public static ApiRequestOption UretimPaketlemeInsert { get; private set; } = new("uretimpaketleme", RequestType.POST);
    public static ApiRequestOption UretimPaketlemeUpdate { get; private set; } = new("uretimpaketleme", RequestType.PUT);
    #endregion

    #region UretimEmriResim

    /// <summary>
    /// The resim entries share uretimemri and resim across all four verbs, so by value they belong
    /// with the UretimEmri entries.
    /// </summary>
    public static ApiRequestOption UretimEmriResimPost { get; private set; } = new("uretimemri", "resim", RequestType.POST);
    public static ApiRequestOption UretimEmriResimGet { get; private set; } = new("uretimemri", "resim", RequestType.GET);
    public static ApiRequestOption UretimEmriResimDelete { get; private set; } = new("uretimemri", "resim", RequestType.DELETE);
    public static ApiRequestOption UretimEmriResimUpdate { get; private set; } = new("uretimemri", "resim", RequestType.PUT);

    #endregion

    #region AraclarModel

    /// <summary>
    /// Araclar puts the single-get tag before the list tag, and both bind AraclarModel.
    /// </summary>
    [SelectBoxSingleGet<AraclarModel>]
    public static ApiRequestOption AraclarGet { get; private set; } = new("araclar", RequestType.GET);
    [SelectBoxEndPoint<AraclarModel>]
    public static ApiRequestOption AraclarListGet { get; private set; } = new("araclar", "list", RequestType.GET);
    public static ApiRequestOption AraclarPost { get; private set; } = new("araclar", RequestType.POST);
    public static ApiRequestOption AraclarDelete { get; private set; } = new("araclar", RequestType.DELETE);
    public static ApiRequestOption AraclarUpdate { get; private set; } = new("araclar", RequestType.PUT);

    #endregion

    #region Cari Hesap Turu

    /// <summary>
    /// CariHesapTuru and CariHesapGrubu nest under cari with a slash in the first argument. Each
    /// tags only its list and has a get, list, delete and insert.
    /// </summary>
    public static ApiRequestOption CariHesapTuruGet { get; private set; } = new("cari/hesapturu", RequestType.GET);

    [SelectBoxEndPoint<CariHesapTuruModel>]
    public static ApiRequestOption CariHesapTuruGetList { get; private set; } = new("cari/hesapturu", "list", RequestType.GET);
    public static ApiRequestOption CariHesapTuruDelete { get; private set; } = new("cari/hesapturu", RequestType.DELETE);
    public static ApiRequestOption CariHesapTuruInsert { get; private set; } = new("cari/hesapturu", RequestType.POST);

    #endregion
    #region Cari Hesap Grubu

    public static ApiRequestOption CariHesapGrubuGet { get; private set; } = new("cari/hesapgrubu", RequestType.GET);
    [SelectBoxEndPoint<CariHesapGrubuModel>]
    public static ApiRequestOption CariHesapGrubuGetList { get; private set; } = new("cari/hesapgrubu", "list", RequestType.GET);
    public static ApiRequestOption CariHesapGrubuDelete { get; private set; } = new("cari/hesapgrubu", RequestType.DELETE);
    public static ApiRequestOption CariHesapGrubuInsert { get; private set; } = new("cari/hesapgrubu", RequestType.POST);

    #endregion
    #region EvrakKopyala

    /// <summary>
    /// EvrakKopyala is a bare POST on kopyala with no second argument.
    /// </summary>
    public static ApiRequestOption EvrakKopyala { get; private set; } = new("kopyala", RequestType.POST);

    #endregion
    #region EBelgeKuyruk

    /// <summary>
    /// EBelgeKuyrukDeleteAll is the bare DELETE on ebelgekuyruk; unlike KilitDeleteAll, it has no
    /// second argument.
    /// </summary>
    public static ApiRequestOption EBelgeKuyrukGetList { get; private set; } = new("ebelgekuyruk", "list", RequestType.GET);
    public static ApiRequestOption EBelgeKuyrukInsert { get; private set; } = new("ebelgekuyruk", RequestType.POST);
    public static ApiRequestOption EBelgeKuyrukDeleteAll { get; private set; } = new("ebelgekuyruk", RequestType.DELETE);

    #endregion
    #region MizanRaporu

    /// <summary>
    /// MizanRaporuGet uses rapor with mizan and has no area folded into the first argument.
    /// </summary>
    public static ApiRequestOption MizanRaporuGet { get; private set; } = new("rapor", "mizan", RequestType.GET);

    #endregion

    #region YetkiGrup

    /// <summary>
    /// YetkiGrupGet and YetkiGrupGetList form the single-get and list pair on YetkiGrupModel.
    /// </summary>
    [SelectBoxSingleGet<YetkiGrupModel>]
    public static ApiRequestOption YetkiGrupGet { get; private set; } = new("yetkigrup", RequestType.GET);
    [SelectBoxEndPoint<YetkiGrupModel>]
    public static ApiRequestOption YetkiGrupGetList { get; private set; } = new("yetkigrup", "list", RequestType.GET);


    #endregion
    #region PROJE
    /// <summary>
    /// Proje has the single-get and list pair on ProjeModel. ProjeKartGetList reads kartlist next
    /// to the tagged list.
    /// </summary>
    [SelectBoxSingleGet<ProjeModel>]
    public static ApiRequestOption ProjeGet { get; private set; } = new("proje", RequestType.GET);
    public static ApiRequestOption ProjeDelete { get; private set; } = new("proje", RequestType.DELETE);
    public static ApiRequestOption ProjeUpdate { get; private set; } = new("proje", RequestType.PUT);
    public static ApiRequestOption ProjePost { get; private set; } = new("proje", RequestType.POST);

    [SelectBoxEndPoint<ProjeModel>]
    public static ApiRequestOption ProjeGetList { get; private set; } = new("proje", "list", RequestType.GET);
    public static ApiRequestOption ProjeKartGetList { get; private set; } = new("proje", "kartlist", RequestType.GET);

    #endregion
    #region STOKISLEM
    /// <summary>
    /// StokIslem uses the bare stokislem for get, insert and update, with fiyat and birlestir as
    /// extra actions. StokBirlestirme is a POST.
    /// </summary>
    public static ApiRequestOption StokIslemFiltreListesi { get; private set; } = new("stokislem", "filtrelistesi", RequestType.GET);
    public static ApiRequestOption GetStokIslem { get; private set; } = new("stokislem", RequestType.GET);
    public static ApiRequestOption InsertStokIslem { get; private set; } = new("stokislem", RequestType.POST);
    public static ApiRequestOption UpdateStokIslem { get; private set; } = new("stokislem", RequestType.PUT);
    public static ApiRequestOption GetStokIslemFiyat { get; private set; } = new("stokislem", "fiyat", RequestType.GET);
    public static ApiRequestOption StokBirlestirme { get; private set; } = new("stokislem", "birlestir", RequestType.POST);
    #endregion

    #region RAPOR
    /// <summary>
    /// These reports keep rapor as the first argument and put the area in the second, as in
    /// fatura/..., the reverse of the rapor/uretim style. The yazdir, siparis and proje entries
    /// below follow this second style.
    /// </summary>
    public static ApiRequestOption FaturaIrsailyeRaporu { get; private set; } = new("rapor", "fatura/faturairsaliyeraporu", RequestType.GET);
    public static ApiRequestOption GrafikliSatisRaporu { get; private set; } = new("rapor", "fatura/faturagrafiksatisraporu", RequestType.GET);
    #endregion

    #region YAZDIR
    public static ApiRequestOption FaturaYazdir { get; private set; } = new("rapor", "fatura/yazdir", RequestType.GET);
    #endregion

    #region YAZDIR

    public static ApiRequestOption SiparisYazdir { get; private set; } = new("rapor", "siparis/yazdir", RequestType.GET);
    public static ApiRequestOption TeklifYazdir { get; private set; } = new("rapor", "teklif/yazdir", RequestType.GET);
    #endregion

    #region SiparisListeleri

    public static ApiRequestOption SiparisListeleri { get; private set; } = new("rapor", "siparis/listeleri", RequestType.GET);
    public static ApiRequestOption SiparisKapananDetayliListeleri { get; private set; } = new("rapor", "siparis/kapanandetayliliste", RequestType.GET);
    #endregion

    #region ProjeHesapEkstresiRaporu

    public static ApiRequestOption ProjeHesapEkstresiRaporu { get; private set; } = new("rapor", "proje/hesapekstresiraporu", RequestType.GET);
    public static ApiRequestOption ProjeHesapEkstresiStokDetayliRaporu { get; private set; } = new("rapor", "proje/hesapekstresistokdetayliraporu", RequestType.GET);

    #endregion

    #region EDevletParametre

    /// <summary>
    /// The edevlet parametre entries list on parametre/list and update by POST on parametre.
    /// </summary>
    public static ApiRequestOption EDevletParametreList { get; private set; } = new("edevlet", "parametre/list", RequestType.GET);
    public static ApiRequestOption EDevletParametreUpdate { get; private set; } = new("edevlet", "parametre", RequestType.POST);


    #endregion

    #region TeklifDurum

    /// <summary>
    /// TeklifDurum tags only its bare get, with TeklifDurumModel, and adds the bare insert, update
    /// and delete.
    /// </summary>
    public static ApiRequestOption TeklifDurumGetList { get; private set; } = new("teklifdurum", "list", RequestType.GET);
    [SelectBoxSingleGet<TeklifDurumModel>]
    public static ApiRequestOption TeklifDurumGet { get; private set; } = new("teklifdurum", RequestType.GET);
    public static ApiRequestOption TeklifDurumInsert { get; private set; } = new("teklifdurum", RequestType.POST);
    public static ApiRequestOption TeklifDurumUpdate { get; private set; } = new("teklifdurum", RequestType.PUT);
    public static ApiRequestOption TeklifDurumDelete { get; private set; } = new("teklifdurum", RequestType.DELETE);

    #endregion
    #region EDevletErpAktar

    /// <summary>
    /// EDevletErpAktarGet and EDevletErpAktarPost share erpaktar and differ only by verb.
    /// </summary>
    public static ApiRequestOption EDevletErpAktarGet { get; private set; } = new("edevlet", "erpaktar", RequestType.GET);
    public static ApiRequestOption EDevletErpAktarPost { get; private set; } = new("edevlet", "erpaktar", RequestType.POST);

    #endregion
    #region SiparisTur

    /// <summary>
    /// siparis_tur keeps its underscore and is a different first argument from sipaltur.
    /// </summary>
    public static ApiRequestOption SiparisTurGetList { get; private set; } = new("siparis_tur", "list", RequestType.GET);
    #endregion

    #region Nots
    /// <summary>
    /// The nots entries split into a bare get, insert and delete and an ajanda second argument with
    /// get, insert and update.
    /// </summary>
    public static ApiRequestOption NotsGet { get; private set; } = new("nots", RequestType.GET);
    public static ApiRequestOption AjandaNotsGet { get; private set; } = new("nots", "ajanda", RequestType.GET);
    public static ApiRequestOption AjandaNotsUpdate { get; private set; } = new("nots", "ajanda", RequestType.PUT);
    public static ApiRequestOption AjandaNotsInsert { get; private set; } = new("nots", "ajanda", RequestType.POST);
    public static ApiRequestOption NotsInsert { get; private set; } = new("nots", RequestType.POST);
    public static ApiRequestOption NotsDelete { get; private set; } = new("nots", RequestType.DELETE);
    #endregion

    #region SIPARIS STOKYETERLILIK
    /// <summary>
    /// SiparisStokYeterlilik is a GET on siparis with stokyeterlilikdurumu.
    /// </summary>
    public static ApiRequestOption SiparisStokYeterlilik { get; private set; } = new("siparis", "stokyeterlilikdurumu", RequestType.GET);
    #endregion
    #region TEKLIF BAGLA
    /// <summary>
    /// TeklifBaglaList and TeklifBagla share teklifbagla and differ by verb. SiparisBaglaList and
    /// SiparisBagla, under irsaliye, use two strings, siparisbaglalist and siparisbagla, both with
    /// GET.
    /// </summary>
    public static ApiRequestOption TeklifBaglaList { get; private set; } = new("teklif", "teklifbagla", RequestType.GET);
    public static ApiRequestOption TeklifBagla { get; private set; } = new("teklif", "teklifbagla", RequestType.POST);
    #endregion
    #region SIPARIS BAGLA
    public static ApiRequestOption SiparisBaglaList { get; private set; } = new("irsaliye", "siparisbaglalist", RequestType.GET);
    public static ApiRequestOption SiparisBagla { get; private set; } = new("irsaliye", "siparisbagla", RequestType.GET);
    #endregion

    #region EDevletMukellef

    /// <summary>
    /// EDevletMukellefSorgula posts mukellefsorgula under edevlet, while GetMukellefSorgula reads
    /// it by GET under fatura.
    /// </summary>
    public static ApiRequestOption EDevletMukellefSorgula { get; private set; } = new("edevlet", "mukellefsorgula", RequestType.POST);

    #endregion

    #region KULLANICI KART

    /// <summary>
    /// The kullanici kart entries share kart for get, insert and update, and kart/pageinfo reads
    /// the page info, the same layout as the sube kart entries.
    /// </summary>
    public static ApiRequestOption KullaniciKartGet { get; private set; } = new("kullanici", "kart", RequestType.GET);
    public static ApiRequestOption KullaniciKartInsert { get; private set; } = new("kullanici", "kart", RequestType.POST);
    public static ApiRequestOption KullaniciKartUpdate { get; private set; } = new("kullanici", "kart", RequestType.PUT);
    public static ApiRequestOption KullaniciKartPageInfoGet { get; private set; } = new("kullanici", "kart/pageinfo", RequestType.GET);

    #endregion

    #region PERYOT

    /// <summary>
    /// Peryot follows the bare pattern for insert, update and delete, with list as its GET.
    /// </summary>
    public static ApiRequestOption PeryotGetList { get; private set; } = new("peryot", "list", RequestType.GET);
    public static ApiRequestOption PeryotInsert { get; private set; } = new("peryot", RequestType.POST);
    public static ApiRequestOption PeryotUpdate { get; private set; } = new("peryot", RequestType.PUT);
    public static ApiRequestOption PeryotDelete { get; private set; } = new("peryot", RequestType.DELETE);

    #endregion

    #region HESAP PLANI

    /// <summary>
    /// The HesapPlani entries post to firma with hesap_plani and hesap_plani_kopya, which keep
    /// underscores, unlike most second arguments.
    /// </summary>
    public static ApiRequestOption HesapPlaniOlustur { get; private set; } = new("firma", "hesap_plani", RequestType.POST);
    public static ApiRequestOption HesapPlaniKopyala { get; private set; } = new("firma", "hesap_plani_kopya", RequestType.POST);

    #endregion

    #region EvrakOnay

    /// <summary>
    /// EvrakKesinGetList and EvrakKesinUpdate use belgeonay under firma, with the list one segment
    /// deeper at belgeonay/list.
    /// </summary>
    public static ApiRequestOption EvrakKesinGetList { get; private set; } = new("firma", "belgeonay/list", RequestType.GET);
    public static ApiRequestOption EvrakKesinUpdate { get; private set; } = new("firma", "belgeonay", RequestType.PUT);

    #endregion

    #region CariIslemKontrol

    /// <summary>
    /// cariislemkontrol under firma lists at cariislemkontrol/list and uses the plain string for
    /// GET, PUT and DELETE.
    /// </summary>
    public static ApiRequestOption CariIslemKontrolList { get; private set; } = new("firma", "cariislemkontrol/list", RequestType.GET);
    public static ApiRequestOption GetCariIslemKontrol { get; private set; } = new("firma", "cariislemkontrol", RequestType.GET);
    public static ApiRequestOption UpdateCariIslemKontrol { get; private set; } = new("firma", "cariislemkontrol", RequestType.PUT);
    public static ApiRequestOption DeleteCariIslemKontrol { get; private set; } = new("firma", "cariislemkontrol", RequestType.DELETE);

    #endregion

    #region StokTest

    /// <summary>
    /// StokTestRaporu and GetFrxReport both read under stok, with testraporu and raporget.
    /// </summary>
    public static ApiRequestOption StokTestRaporu { get; private set; } = new("stok", "testraporu", RequestType.GET);

    #endregion
    #region StokTest

    public static ApiRequestOption GetFrxReport { get; private set; } = new("stok", "raporget", RequestType.GET);

    #endregion

    #region TestControls

    /// <summary>
    /// GetKayitSayisi and GetToplamTutar use the bymgenel and dashboard first arguments from
    /// earlier groups, so by value they belong with those groups.
    /// </summary>
    public static ApiRequestOption GetKayitSayisi { get; private set; } = new("bymgenel", "KayitSayisi", RequestType.GET);
    public static ApiRequestOption GetToplamTutar { get; private set; } = new("dashboard", "toplamtut", RequestType.GET);
    public static ApiRequestOption Test { get; private set; } = new("tes123t", "testt", RequestType.GET);

    #endregion

    #region VARDIYA

    /// <summary>
    /// Vardiya follows the bare four-verb pattern plus list under vardiya.
    /// </summary>
    public static ApiRequestOption VardiyaGetList { get; private set; } = new("vardiya", "list", RequestType.GET);
    public static ApiRequestOption VardiyaGet { get; private set; } = new("vardiya", RequestType.GET);
    public static ApiRequestOption VardiyaInsert { get; private set; } = new("vardiya", RequestType.POST);
    public static ApiRequestOption VardiyaUpdate { get; private set; } = new("vardiya", RequestType.PUT);
    public static ApiRequestOption VardiyaDelete { get; private set; } = new("vardiya", RequestType.DELETE);

    #endregion

    #region ZorunluAlanlar
    /// <summary>
    /// ZorunluAlanlar has a GET on list and a bare PUT for the update.
    /// </summary>
    public static ApiRequestOption ZorunluAlanlarGetList { get; private set; } = new("zorunlualanlar", "list", RequestType.GET);
    public static ApiRequestOption ZorunluAlanlarUpdate { get; private set; } = new("zorunlualanlar", RequestType.PUT);
    #endregion

    #region Yedekleme

    /// <summary>
    /// The yedekleme entries are all POSTs, with the area as the second argument. The cariislem and
    /// carivirman backups in the CARI HESAP and CARI VIRMAN regions share this first argument.
    /// </summary>
    public static ApiRequestOption CariYedekle { get; private set; } = new("yedekleme", "cari", RequestType.POST);
    public static ApiRequestOption StokYedekle { get; private set; } = new("yedekleme", "stok", RequestType.POST);
    public static ApiRequestOption AlisFaturasiYedekle { get; private set; } = new("yedekleme", "alisfaturasi", RequestType.POST);
    public static ApiRequestOption SatisFaturasiYedekle { get; private set; } = new("yedekleme", "satisfaturasi", RequestType.POST);
    public static ApiRequestOption KasaYedekle { get; private set; } = new("yedekleme", "kasa", RequestType.POST);
    public static ApiRequestOption KasaIslemYedekle { get; private set; } = new("yedekleme", "kasaislem", RequestType.POST);

    #endregion


    #region eBanka

    /// <summary>
    /// The ebanka entries keep the action in the second argument. data serves GET and POST, while
    /// EBankaDeleteData posts to deletedata rather than using DELETE. kural carries GET, POST, PUT
    /// and DELETE on one string, and entegrasyon carries GET and POST.
    /// </summary>
    public static ApiRequestOption EBankaBankaList { get; private set; } = new("ebanka", "bankalist", RequestType.GET);
    public static ApiRequestOption EBankaGetData { get; private set; } = new("ebanka", "data", RequestType.GET);
    public static ApiRequestOption EBankaPostData { get; private set; } = new("ebanka", "data", RequestType.POST);
    public static ApiRequestOption EBankaDeleteData { get; private set; } = new("ebanka", "deletedata", RequestType.POST);
    public static ApiRequestOption EBankaKuralList { get; private set; } = new("ebanka", "kurallist", RequestType.GET);
    public static ApiRequestOption EBankaGetKural { get; private set; } = new("ebanka", "kural", RequestType.GET);
    public static ApiRequestOption EBankaInsertKural { get; private set; } = new("ebanka", "kural", RequestType.POST);
    public static ApiRequestOption EBankaUpdateKural { get; private set; } = new("ebanka", "kural", RequestType.PUT);
    public static ApiRequestOption EBankaDeleteKural { get; private set; } = new("ebanka", "kural", RequestType.DELETE);
    public static ApiRequestOption EBankaGetEntegrasyon { get; private set; } = new("ebanka", "entegrasyon", RequestType.GET);
    public static ApiRequestOption EBankaUpdateEntegrasyon { get; private set; } = new("ebanka", "entegrasyon", RequestType.POST);
    public static ApiRequestOption EBankaZiraatOauth2 { get; private set; } = new("ebanka", "ziraatoauth2callback", RequestType.POST);
    public static ApiRequestOption EBankaSira { get; private set; } = new("ebanka", "bankakartsira", RequestType.POST);

    #endregion

    #region StokLot

    /// <summary>
    /// StokLotGet reads lot under stok, apart from the stoklot entries earlier.
    /// </summary>
    public static ApiRequestOption StokLotGet { get; private set; } = new("stok", "lot", RequestType.GET);

    #endregion StokLot

    #region ToplamlariHesapla
    /// <summary>
    /// ToplamlariHesapla uses the same mixed-case string for both arguments. The status GET and
    /// DeleteStatus share that first argument, and DeleteStatus uses POST, not DELETE.
    /// </summary>
    public static ApiRequestOption ToplamlariHesapla { get; private set; } = new("ToplamlariHesapla", "ToplamlariHesapla", RequestType.POST);
    public static ApiRequestOption ToplamlariHesaplaStatus { get; private set; } = new("ToplamlariHesapla", "GetStatus", RequestType.GET);
    public static ApiRequestOption ToplamlariHesaplaDeleteStatus { get; private set; } = new("ToplamlariHesapla", "DeleteStatus", RequestType.POST);
    #endregion

    #region IDEASOFT SIPARIS AKTAR

    /// <summary>
    /// IdeasoftSiparisAktar is a single POST on aktar.
    /// </summary>
    public static ApiRequestOption IdeasoftSiparisAktar { get; private set; } = new("ideasoft", "aktar", RequestType.POST);

    #endregion

    #region Excel Import

    /// <summary>
    /// ExcelUpload and ExcelSablonInsert are built from the same values, the bare excelimport and
    /// POST, so they cannot be told apart by value. ExcelSablonGet is the bare GET, and ExcelStatus
    /// reads status.
    /// </summary>
    public static ApiRequestOption ExcelUpload { get; private set; } = new("excelimport", RequestType.POST);
    public static ApiRequestOption ExcelStatus { get; private set; } = new("excelimport", "status", RequestType.GET);

    public static ApiRequestOption ExcelSablonGet { get; private set; } = new("excelimport", RequestType.GET);
    public static ApiRequestOption ExcelSablonList { get; private set; } = new("excelimport", "list", RequestType.GET);
    public static ApiRequestOption ExcelSablonInsert { get; private set; } = new("excelimport", RequestType.POST);
    public static ApiRequestOption ExcelSablonUpdate { get; private set; } = new("excelimport", RequestType.PUT);

    #endregion

    #region YENILIKLER

    /// <summary>
    /// FirmaYenilikleriGuncelle posts to firma with yenilikleriguncelle.
    /// </summary>
    public static ApiRequestOption FirmaYenilikleriGuncelle { get; private set; } = new("firma", "yenilikleriguncelle", RequestType.POST);

    #endregion

    #region Rol

    /// <summary>
    /// Rol has the list and single-get pair on RolListModel plus the bare update, insert and
    /// delete.
    /// </summary>
    [SelectBoxEndPoint<RolListModel>]
    public static ApiRequestOption RolGetList { get; private set; } = new("rol", "list", RequestType.GET);
    [SelectBoxSingleGet<RolListModel>]
    public static ApiRequestOption RolGet { get; private set; } = new("rol", RequestType.GET);
    public static ApiRequestOption RolUpdate { get; private set; } = new("rol", RequestType.PUT);
    public static ApiRequestOption RolInsert { get; private set; } = new("rol", RequestType.POST);
    public static ApiRequestOption RolDelete { get; private set; } = new("rol", RequestType.DELETE);

    #endregion

    #region Log

    /// <summary>
    /// LogGetList is a GET on log with list.
    /// </summary>
    public static ApiRequestOption LogGetList { get; private set; } = new("log", "list", RequestType.GET);

    #endregion

    #region CRM - Aktivite

    /// <summary>
    /// Most CRM groups list on pagerlist rather than list. CrmMuhatapGetList and
    /// CrmFirsatAsamasiGetList use list instead, and only the muhatap list carries a select-box
    /// tag.
    /// </summary>
    public static ApiRequestOption CrmAktiviteGetList { get; private set; } = new("crm/aktivite", "pagerlist", RequestType.GET);
    public static ApiRequestOption CrmAktiviteGet { get; private set; } = new("crm/aktivite", RequestType.GET);
    public static ApiRequestOption CrmAktiviteInsert { get; private set; } = new("crm/aktivite", RequestType.POST);
    public static ApiRequestOption CrmAktiviteUpdate { get; private set; } = new("crm/aktivite", RequestType.PUT);
    public static ApiRequestOption CrmAktiviteDelete { get; private set; } = new("crm/aktivite", RequestType.DELETE);
    /// <summary>
    /// The CRM filter entries use filtrelist, while the other groups use filtrelistesi, so each
    /// string must match its own group.
    /// </summary>
    public static ApiRequestOption CrmAktiviteFiltreListesi { get; private set; } = new("crm/aktivite", "filtrelist", RequestType.GET);

    /// <summary>
    /// CrmAktiviteByCari and CrmAktiviteByFirsat read bycari and byfirsat, and CrmFirsatByCari
    /// reads bycari under crm/firsat.
    /// </summary>
    public static ApiRequestOption CrmAktiviteByCari { get; private set; } = new("crm/aktivite", "bycari", RequestType.GET);
    public static ApiRequestOption CrmAktiviteByFirsat { get; private set; } = new("crm/aktivite", "byfirsat", RequestType.GET);

    #endregion

    #region CRM - AktiviteTur
    public static ApiRequestOption CrmAktiviteTurGetList { get; private set; } = new("crm/aktivitetur", "pagerlist", RequestType.GET);
    public static ApiRequestOption CrmAktiviteTurGet { get; private set; } = new("crm/aktivitetur", RequestType.GET);
    public static ApiRequestOption CrmAktiviteTurInsert { get; private set; } = new("crm/aktivitetur", RequestType.POST);
    public static ApiRequestOption CrmAktiviteTurUpdate { get; private set; } = new("crm/aktivitetur", RequestType.PUT);
    public static ApiRequestOption CrmAktiviteTurDelete { get; private set; } = new("crm/aktivitetur", RequestType.DELETE);

    #endregion
    #region CRM - AktiviteDurum
    public static ApiRequestOption CrmAktiviteDurumGetList { get; private set; } = new("crm/aktivitedurum", "pagerlist", RequestType.GET);
    public static ApiRequestOption CrmAktiviteDurumGet { get; private set; } = new("crm/aktivitedurum", RequestType.GET);
    public static ApiRequestOption CrmAktiviteDurumInsert { get; private set; } = new("crm/aktivitedurum", RequestType.POST);
    public static ApiRequestOption CrmAktiviteDurumUpdate { get; private set; } = new("crm/aktivitedurum", RequestType.PUT);
    public static ApiRequestOption CrmAktiviteDurumDelete { get; private set; } = new("crm/aktivitedurum", RequestType.DELETE);

    #endregion
    #region CRM - AktiviteKayit
    /// <summary>
    /// The aktivitekay first argument is kept as written, and its entries follow the same pagerlist
    /// and four-verb layout as the other aktivite groups.
    /// </summary>
    public static ApiRequestOption CrmAktiviteKayGetList { get; private set; } = new("crm/aktivitekay", "pagerlist", RequestType.GET);
    public static ApiRequestOption CrmAktiviteKayGet { get; private set; } = new("crm/aktivitekay", RequestType.GET);
    public static ApiRequestOption CrmAktiviteKayInsert { get; private set; } = new("crm/aktivitekay", RequestType.POST);
    public static ApiRequestOption CrmAktiviteKayUpdate { get; private set; } = new("crm/aktivitekay", RequestType.PUT);
    public static ApiRequestOption CrmAktiviteKayDelete { get; private set; } = new("crm/aktivitekay", RequestType.DELETE);

    #endregion

    #region CRM - Muhatap

    /// <summary>
    /// CrmMuhatap has the list and single-get pair on CrmMuhatapModel plus the bare insert, update
    /// and delete.
    /// </summary>
    [SelectBoxEndPoint<CrmMuhatapModel>]
    public static ApiRequestOption CrmMuhatapGetList { get; private set; } = new("crm/muhatap", "list", RequestType.GET);
    [SelectBoxSingleGet<CrmMuhatapModel>]
    public static ApiRequestOption CrmMuhatapGet { get; private set; } = new("crm/muhatap", RequestType.GET);
    public static ApiRequestOption CrmMuhatapInsert { get; private set; } = new("crm/muhatap", RequestType.POST);
    public static ApiRequestOption CrmMuhatapUpdate { get; private set; } = new("crm/muhatap", RequestType.PUT);
    public static ApiRequestOption CrmMuhatapDelete { get; private set; } = new("crm/muhatap", RequestType.DELETE);

    #endregion

    #region CRM - FirsatAsama

    /// <summary>
    /// CrmFirsatAsama lists on pagerlist and has the bare four-verb set on crm/firsatasama.
    /// </summary>
    public static ApiRequestOption CrmFirsatAsamaGetList { get; private set; } = new("crm/firsatasama", "pagerlist", RequestType.GET);
    public static ApiRequestOption CrmFirsatAsamaGet { get; private set; } = new("crm/firsatasama", RequestType.GET);
    public static ApiRequestOption CrmFirsatAsamaInsert { get; private set; } = new("crm/firsatasama", RequestType.POST);
    public static ApiRequestOption CrmFirsatAsamaUpdate { get; private set; } = new("crm/firsatasama", RequestType.PUT);
    public static ApiRequestOption CrmFirsatAsamaDelete { get; private set; } = new("crm/firsatasama", RequestType.DELETE);

    #endregion

    #region CRM - Firsat

    public static ApiRequestOption CrmFirsatGetList { get; private set; } = new("crm/firsat", "pagerlist", RequestType.GET);
    public static ApiRequestOption CrmFirsatGet { get; private set; } = new("crm/firsat", RequestType.GET);
    public static ApiRequestOption CrmFirsatInsert { get; private set; } = new("crm/firsat", RequestType.POST);
    public static ApiRequestOption CrmFirsatUpdate { get; private set; } = new("crm/firsat", RequestType.PUT);
    public static ApiRequestOption CrmFirsatDelete { get; private set; } = new("crm/firsat", RequestType.DELETE);
    public static ApiRequestOption CrmFirsatFiltreListesi { get; private set; } = new("crm/firsat", "filtrelist", RequestType.GET);

    public static ApiRequestOption CrmFirsatByCari { get; private set; } = new("crm/firsat", "bycari", RequestType.GET);

    /// <summary>
    /// CrmFirsatAsamasiGetList reads crm/firsatasama with list, while CrmFirsatAsamaGetList uses
    /// pagerlist on the same first argument. They are two different list values.
    /// </summary>
    public static ApiRequestOption CrmFirsatAsamasiGetList { get; private set; } = new("crm/firsatasama", "list", RequestType.GET);

    #endregion

    #region CRM - Müşteri

    /// <summary>
    /// The crm/musteri entries use not for both a GET and the POST upsert, and kpi is a separate
    /// GET.
    /// </summary>
    public static ApiRequestOption CrmMusteriKpi { get; private set; } = new("crm/musteri", "kpi", RequestType.GET);
    public static ApiRequestOption CrmMusteriNotGet { get; private set; } = new("crm/musteri", "not", RequestType.GET);
    public static ApiRequestOption CrmMusteriNotUpsert { get; private set; } = new("crm/musteri", "not", RequestType.POST);

    #endregion

}
