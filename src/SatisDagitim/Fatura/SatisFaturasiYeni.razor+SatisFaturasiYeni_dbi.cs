using QUAVINEXModels.Enums.ReportViewer;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Request;
using QUAVINEXModels.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting;
using DevExpress.Xpo;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Models;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.SatisDagitim.Fatura;

public partial class SatisFaturasiYeni
{
}
