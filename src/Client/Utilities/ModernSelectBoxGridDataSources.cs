/*
 * Builds grid data sources for select boxes, each paging one server "pagerlist" endpoint under
 * ApiHelper.BaseAddress. Every factory gives the data source a URL and a request lambda that the
 * data source runs for each load. The lambda reads the current search text from the attached
 * select box and turns it into a "search_text" filter plus any filters for that endpoint. It then
 * requests the page with an HttpClient built from the signed-in user's token and returns the
 * response stream. Around the request it sets gridLoading and refreshes the box so the box can
 * show its loading state; errors go to GridHelper.GridException through the ExceptionHandler set
 * after construction.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Pages.CRM.Muhatap;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Pages.FinansYonetimi.Personel;
using Client.Pages.Stok;
using Client.Pages.Stok.Depo;
using Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.Text.Json;

namespace Client.Utilities
{
    /// <summary>
    /// Holds only the three injected services shared by all factories; each factory call builds a
    /// new data source, so two select boxes never share a lambda or its captured filter arguments.
    /// </summary>
    public class ModernSelectBoxGridDataSources
    {
        private readonly NavigationManager _navigation;
        private readonly AuthenticationStateProvider _authProvider;
        /// <summary>
        /// Used only to get an HttpClient, which is requested anew on each load with the token
        /// current at that moment.
        /// </summary>
        private readonly ApiService _api;

        public ModernSelectBoxGridDataSources(
            NavigationManager navigation,
            AuthenticationStateProvider authProvider,
            ApiService api)
        {
            _navigation = navigation;
            _authProvider = authProvider;
            _api = api;
        }

        /// <summary>
        /// Stock lookup with search text only; unlike the other factories it reads the text from
        /// textBox.Text instead of DisplayText.
        /// </summary>
        public QuavinexSelectBoxGridDataSource<StokModel, StokAra> Stok()
        {
            Uri apiUrl = _navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/stok/pagerlist");

            // The variable is declared as null first so the lambda can capture it and read
            // SelectBox later; reading a local variable inside its own initializer would not
            // compile.
            QuavinexSelectBoxGridDataSource<StokModel, StokAra> dataSource = null;
            dataSource = new QuavinexSelectBoxGridDataSource<StokModel, StokAra>(
                async (url, cancellationToken) =>
                {
                    // SelectBox is read when a load runs, not when the factory runs, so a box
                    // attached after construction is still seen; it may be null, and every later
                    // use checks for that.
                    var selectBox = dataSource.SelectBox;
                    // Null when there is no box or text box, and then sent as a null filter value
                    // rather than being skipped.
                    string searchText = selectBox?.textBox?.Text;

                    if (selectBox is not null)
                    {
                        // Both steps happen before the awaited request, so the box can render its
                        // loading state while the request is pending.
                        selectBox.gridLoading = true;
                        selectBox.RefreshState();
                    }

                    var filters = new List<Filtre>
                    {
                        new Filtre
                        {
                            FilterName = "search_text",
                            FilterValue1 = searchText
                        }
                    };

                    // The cast requires the registered AuthenticationStateProvider to be
                    // CustomAuthStateProvider; any other provider type throws InvalidCastException
                    // here, before the request is sent.
                    string userToken = ((Providers.CustomAuthStateProvider)_authProvider).UserToken;
                    var httpClient = _api.GetHttpClient(userToken);

                    // The second item of the returned tuple is discarded; only the stream is
                    // handed back to the data source.
                    var (stream, _) = await GridHelper.ExecuteDataSourceHttpRequest(
                        url,
                        cancellationToken,
                        httpClient,
                        filters);

                    // The flag is cleared only when GridHelper.CheckRequestLoadingState accepts
                    // this url; otherwise it stays set, although the refresh below runs in both
                    // cases.
                    if (selectBox is not null && GridHelper.CheckRequestLoadingState(url))
                    {
                        selectBox.gridLoading = false;
                    }

                    selectBox?.RefreshState();
                    return stream;
                },
                apiUrl);

            // Assigned after construction, so exceptions are passed with the navigation manager to
            // GridHelper.GridException.
            dataSource.ExceptionHandler = e => GridHelper.GridException(_navigation, e);
            return dataSource;
        }

        /// <summary>
        /// Same request as Stok() plus a "hizmet_filtresi" filter that carries turFiltresi
        /// unchanged, including null or empty values.
        /// </summary>
        public QuavinexSelectBoxGridDataSource<StokModel, StokAra> Stok(string turFiltresi)
        {
            Uri apiUrl = _navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/stok/pagerlist");

            QuavinexSelectBoxGridDataSource<StokModel, StokAra> dataSource = null;
            dataSource = new QuavinexSelectBoxGridDataSource<StokModel, StokAra>(
                async (url, cancellationToken) =>
                {
                    var selectBox = dataSource.SelectBox;
                    string searchText = selectBox?.textBox?.Text;

                    if (selectBox is not null)
                    {
                        selectBox.gridLoading = true;
                        selectBox.RefreshState();
                    }

                    var filters = new List<Filtre>
                    {
                        new Filtre
                        {
                            FilterName = "search_text",
                            FilterValue1 = searchText
                        },
                        new Filtre
                        {
                            FilterName = "hizmet_filtresi",
                            FilterValue1 = turFiltresi
                        }
                    };

                    string userToken = ((Providers.CustomAuthStateProvider)_authProvider).UserToken;
                    var httpClient = _api.GetHttpClient(userToken);

                    var (stream, _) = await GridHelper.ExecuteDataSourceHttpRequest(
                        url,
                        cancellationToken,
                        httpClient,
                        filters);

                    if (selectBox is not null && GridHelper.CheckRequestLoadingState(url))
                    {
                        selectBox.gridLoading = false;
                    }

                    selectBox?.RefreshState();
                    return stream;
                },
                apiUrl);

            dataSource.ExceptionHandler = e => GridHelper.GridException(_navigation, e);
            return dataSource;
        }

        /// <summary>
        /// Adds no "a_caritur" filter, because neither branch in BuildCariDataSource fires for a
        /// null type with the flag off.
        /// </summary>
        public QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Cari> Cari()
        {
            return BuildCariDataSource(includeAllCariTypes: false, forcedCariTuru: null);
        }

        /// <summary>
        /// Only 0, 1 or 2 become an "a_caritur" filter; for example, Cari(5) matches no pattern and
        /// behaves exactly like Cari().
        /// </summary>
        public QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Cari> Cari(int cariTuru)
        {
            return BuildCariDataSource(includeAllCariTypes: false, forcedCariTuru: cariTuru);
        }

        /// <summary>
        /// Always sends "a_caritur" with the value "0".
        /// </summary>
        public QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Cari> CariTumTipler()
        {
            return BuildCariDataSource(includeAllCariTypes: true, forcedCariTuru: null);
        }

        /// <summary>
        /// Shared builder for the three Cari factories; it reads the search text from DisplayText
        /// and adds at most one "a_caritur" filter.
        /// </summary>
        private QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Cari> BuildCariDataSource(
            bool includeAllCariTypes,
            int? forcedCariTuru)
        {
            Uri apiUrl = _navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/cari/pagerlist");

            QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Cari> dataSource = null;
            dataSource = new QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Cari>(
                async (url, cancellationToken) =>
                {
                    var selectBox = dataSource.SelectBox;
                    string searchText = selectBox?.DisplayText;

                    if (selectBox is not null)
                    {
                        selectBox.gridLoading = true;
                        selectBox.RefreshState();
                    }

                    var filters = new List<Filtre>
                    {
                        new Filtre
                        {
                            FilterName = "search_text",
                            FilterValue1 = searchText
                        }
                    };

                    // The pattern fails for null, and an explicit type takes precedence over the
                    // flag. With forcedCariTuru 2 and includeAllCariTypes true, "2" is sent; with
                    // null and true, "0" is sent; with null and false, nothing is added.
                    if (forcedCariTuru is 1 or 2 or 0)
                    {
                        filters.Add(new Filtre
                        {
                            FilterName = "a_caritur",
                            FilterValue1 = forcedCariTuru.Value.ToString()
                        });
                    }
                    else if (includeAllCariTypes)
                    {
                        filters.Add(new Filtre
                        {
                            FilterName = "a_caritur",
                            FilterValue1 = "0"
                        });
                    }

                    string userToken = ((Providers.CustomAuthStateProvider)_authProvider).UserToken;
                    var httpClient = _api.GetHttpClient(userToken);

                    var (stream, _) = await GridHelper.ExecuteDataSourceHttpRequest(
                        url,
                        cancellationToken,
                        httpClient,
                        filters);

                    if (selectBox is not null && GridHelper.CheckRequestLoadingState(url))
                    {
                        selectBox.gridLoading = false;
                    }

                    selectBox?.RefreshState();
                    return stream;
                },
                apiUrl);

            dataSource.ExceptionHandler = e => GridHelper.GridException(_navigation, e);
            return dataSource;
        }

        /// <summary>
        /// Ambar select box, filtered with akpas=1.
        /// </summary>
        public QuavinexSelectBoxGridDataSource<AmbarModel, Depo> Ambar()
        {
            Uri apiUrl = _navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/ambar/pagerlist");

            QuavinexSelectBoxGridDataSource<AmbarModel, Depo> dataSource = null;
            dataSource = new QuavinexSelectBoxGridDataSource<AmbarModel, Depo>(
                async (url, cancellationToken) =>
                {
                    var selectBox = dataSource.SelectBox;
                    string searchText = selectBox?.DisplayText;

                    if (selectBox is not null)
                    {
                        selectBox.gridLoading = true;
                        selectBox.RefreshState();
                    }

                    var filters = new List<Filtre>
                    {
                        new Filtre
                        {
                            // Sent as the constant "1" on every load, before the search filter.
                            FilterName = "akpas",
                            FilterValue1 = "1"
                        },
                        new Filtre
                        {
                            FilterName = "search_text",
                            FilterValue1 = searchText
                        }
                    };

                    string userToken = ((Providers.CustomAuthStateProvider)_authProvider).UserToken;
                    var httpClient = _api.GetHttpClient(userToken);

                    var (stream, _) = await GridHelper.ExecuteDataSourceHttpRequest(
                        url,
                        cancellationToken,
                        httpClient,
                        filters);

                    if (selectBox is not null && GridHelper.CheckRequestLoadingState(url))
                    {
                        selectBox.gridLoading = false;
                    }

                    selectBox?.RefreshState();
                    return stream;
                },
                apiUrl);

            dataSource.ExceptionHandler = e => GridHelper.GridException(_navigation, e);
            return dataSource;
        }

        public QuavinexSelectBoxGridDataSource<PersonelModel, PersonelAra> Personel()
        {
            // No date filter, so the result is not restricted by "aktif_tarih".
            return BuildPersonelDataSource(onlyActive: false);
        }

        /// <summary>
        /// A null referenceDate is not fixed here; it is resolved to the current day each time a
        /// load runs.
        /// </summary>
        public QuavinexSelectBoxGridDataSource<PersonelModel, PersonelAra> PersonelAktif(DateTime? referenceDate = null)
        {
            return BuildPersonelDataSource(onlyActive: true, referenceDate: referenceDate);
        }

        private QuavinexSelectBoxGridDataSource<PersonelModel, PersonelAra> BuildPersonelDataSource(
            bool onlyActive,
            DateTime? referenceDate = null)
        {
            Uri apiUrl = _navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/personel/pagerlist");

            QuavinexSelectBoxGridDataSource<PersonelModel, PersonelAra> dataSource = null;
            dataSource = new QuavinexSelectBoxGridDataSource<PersonelModel, PersonelAra>(
                async (url, cancellationToken) =>
                {
                    var selectBox = dataSource.SelectBox;
                    string searchText = selectBox?.DisplayText;

                    if (selectBox is not null)
                    {
                        selectBox.gridLoading = true;
                        selectBox.RefreshState();
                    }

                    var filters = new List<Filtre>
                    {
                        new Filtre
                        {
                            FilterName = "search_text",
                            FilterValue1 = searchText
                        }
                    };

                    if (onlyActive)
                    {
                        // DateTime.Today is evaluated inside the lambda, so a box that stays open
                        // past midnight sends the new day on its next load. The value is formatted
                        // as four-digit year, month and day separated by hyphens.
                        filters.Add(new Filtre
                        {
                            FilterName = "aktif_tarih",
                            FilterValue1 = (referenceDate ?? DateTime.Today).ToString("yyyy-MM-dd")
                        });
                    }

                    string userToken = ((Providers.CustomAuthStateProvider)_authProvider).UserToken;
                    var httpClient = _api.GetHttpClient(userToken);

                    var (stream, _) = await GridHelper.ExecuteDataSourceHttpRequest(
                        url,
                        cancellationToken,
                        httpClient,
                        filters);

                    if (selectBox is not null && GridHelper.CheckRequestLoadingState(url))
                    {
                        selectBox.gridLoading = false;
                    }

                    selectBox?.RefreshState();
                    return stream;
                },
                apiUrl);

            dataSource.ExceptionHandler = e => GridHelper.GridException(_navigation, e);
            return dataSource;
        }

        /// <summary>
        /// Muhatap popup data source.
        /// Optional cariId filters contacts by company.
        /// </summary>
        public QuavinexSelectBoxGridDataSource<CrmMuhatapModel, MuhatapAra> Muhatap(int? cariId = null)
        {
            Uri apiUrl = _navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/crm/muhatap/pagerlist");

            QuavinexSelectBoxGridDataSource<CrmMuhatapModel, MuhatapAra> dataSource = null;
            dataSource = new QuavinexSelectBoxGridDataSource<CrmMuhatapModel, MuhatapAra>(
                async (url, cancellationToken) =>
                {
                    var selectBox = dataSource.SelectBox;
                    string searchText = selectBox?.DisplayText;

                    if (selectBox is not null)
                    {
                        selectBox.gridLoading = true;
                        selectBox.RefreshState();
                    }

                    var filters = new List<Filtre>
                    {
                        new Filtre
                        {
                            FilterName = "search_text",
                            FilterValue1 = searchText
                        }
                    };

                    // Null, zero or negative ids add no filter; for example, Muhatap(0) loads
                    // contacts without "a_cari_id", the same as Muhatap().
                    if (cariId.HasValue && cariId.Value > 0)
                    {
                        filters.Add(new Filtre
                        {
                            FilterName = "a_cari_id",
                            FilterValue1 = cariId.Value.ToString()
                        });
                    }

                    string userToken = ((Providers.CustomAuthStateProvider)_authProvider).UserToken;
                    var httpClient = _api.GetHttpClient(userToken);

                    var (stream, _) = await GridHelper.ExecuteDataSourceHttpRequest(
                        url,
                        cancellationToken,
                        httpClient,
                        filters);

                    if (selectBox is not null && GridHelper.CheckRequestLoadingState(url))
                    {
                        selectBox.gridLoading = false;
                    }

                    selectBox?.RefreshState();
                    return stream;
                },
                apiUrl);

            dataSource.ExceptionHandler = e => GridHelper.GridException(_navigation, e);
            return dataSource;
        }
    }
}
