using QUAVINEXModels.Enums;
using QUAVINEXModels.Enums.IrsaliyeFatura;
using QUAVINEXModels.Enums.IrsaliyeFatura.FaturaSablonu;
using QUAVINEXModels.Enums.ReportViewer;
using QUAVINEXModels.General;
using QUAVINEXModels.General.Siparis;
using QUAVINEXModels.Helpers;
using QUAVINEXModels.IrsaliyeBelgeleri.Fatura;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Request;
using QUAVINEXModels.Rules;
using QUAVINEXModels.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System.Runtime.CompilerServices;
using System.Transactions;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.SatisDagitim.Fatura;

public partial class SatisFaturasiYeni
{
}
