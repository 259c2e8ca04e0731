using QUAVINEXModels.Enums;
using QUAVINEXModels.Enums.IrsaliyeFatura;
using QUAVINEXModels.Enums.IrsaliyeFatura.FaturaSablonu;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Request;
using QUAVINEXModels.Utilities;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System.Runtime.CompilerServices;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Models;
using Client.Services;
using Client.Utilities;

namespace Client.Pages.SatisDagitim.Fatura;

public partial class SatisFaturasiYeni
{
}
