using System;
using QUAVINEXModels.CommonFormModels;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Common;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Pages.FinansYonetimi.Cari;
using Client.Pages.FinansYonetimi.Personel;
using Client.Pages.SatinAlma.Teklifler;
using Client.Pages.SistemAraclari;
using Client.Pages.Stok.Depo;
using Client.Pages.SatisDagitim.Components;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.RichEdit;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net.Http.Json;
using Client.Pages.SatisDagitim.Teklifler;
using Microsoft.AspNetCore.DataProtection.KeyManagement;
using Client.Pages.Stok.StokKart;
using Client.Pages.ProjeYonetimi;

namespace Client.Pages.SatisDagitim.Teklifler;

public partial class VerilenTeklifYeni : ComponentBase, ITabLayoutPage, IDisposable
{
}
