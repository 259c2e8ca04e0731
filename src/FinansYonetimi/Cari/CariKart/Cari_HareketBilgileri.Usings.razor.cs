  using QUAVINEXModels.Models;
  using Microsoft.AspNetCore.Components;
  using QUAVINEXModels.Models.Api;
  using Microsoft.Extensions.Localization;
  using Client.Services;
  using Client.Components.Resources;
  using Client.Components.Models;
  using DevExpress.Blazor;
  using DevExpress.XtraReports.UI;
  using DevExpress.Blazor.Reporting;
  using Client.Pages.FinansYonetimi.Cari.CariKart;
  using QUAVINEXModels;

  namespace Client.Pages.FinansYonetimi.Cari.CariKart
  {
  	public partial class Cari_HareketBilgileri : ComponentBase
  	{
  	}
  }
