// Namespaces the screens import (with "using") that hold no type of the library. An empty
// namespace does not exist for the compiler, so each gets an internal marker type.

namespace Client.Components.Action_Menu
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.ApplyFilter
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.AskiTablo
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Assets.Utils
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Auth
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Authentication
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Base
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Bilesenler
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Buttons
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Cards
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Cari_Secim
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.CellEditTemplates
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Comboboxs
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.CompModels
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Component.HubMessageBox
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Component.MessageBox
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.ComponentModel
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.ComponentSetting
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Components
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Components.CariSecimiComponents
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.ComponentsType
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Comps
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Confirm
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Confirms
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Constant_Components
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Constants
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Contexts
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.ControlModel
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Controls
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Couchbase
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Couchbase.Models
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Custom
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Datalabel
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Decorator.Class
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Deneme
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Dialog
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Dialogs
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Dialogs.Abstract
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.DovizKurComponents
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Drawer
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Dropdowns
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Dx
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Dx.QuavinexGrids
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.DynoForms
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.EFaturaComponents
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.EMailComponents
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Editor
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Editor.Enums
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Editor.Utilities
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Editors
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Elements
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.EmailForm
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.EmailForm.Models
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Enums
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Exceptions
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.ExportOptionsPanel.Options
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.ExportToExcel
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Extensions
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.ExtraIcons
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.FilterComponent.Models
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Form
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Form_Approval
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Formbuilder.Yetki
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Forms.ServisIslemleri
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Forms.ServisYonetimi
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Forms.Standard
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Functions
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.General.Buttons
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.General.Components
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.General.Confirm
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.General.DataMover
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.General.DevExGridDown
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.General.DevExGridDown.Models
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.General.Modal
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.General.Modal.MessageBox.models
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.General.Models
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.General.Pages
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.General.Sablon
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.General.SelectBoxLibrary
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.General.Tab
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.General.Table
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.General.Y_Popup
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.GenericGrid
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Grid.QUAVINEXGridRowContextMenu
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.GridBuilder
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.GridComponent
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.GridSettings
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Helper
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.HelperComponents
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Helpers
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Input.CheckBox
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.InputGroups.BaseClasses
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.InputGroups.InputSelectBoxes.ModernSelectBox
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.InputGroups.MiniControls
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Inputs
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Interface.Excel
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Interfaces
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.JSInterop
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Keyboard
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.KtTableGroup
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Layout
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Layout.Grids.Default
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Layout.TabPage
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Layouts
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Library
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Listboxes
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Localization
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Madde_Listesi_Secim
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.MainLayout
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Menu
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.MessageBox
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Metin
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Misc
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Mobile
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Modal
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Modals
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Modals.Custom
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Modals.MessageBox
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Models.Configs
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Models.Dictionary
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Models.GridDataSources
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Models.TabPageItem
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.ModernSelectBox
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.ModernSelectBox.Tablo
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Modules
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.MsgBox
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.OperationBox
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.OutsideDockPanel
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Pages.Base
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Pages.Config
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Pages.Stok
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Pages.Stok.Reports
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Pages.Uretim
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Popup
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Popups
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Printing.Designer
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Printing.Editors
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Public
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Read
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Report
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.ReportDesignerDialog
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Resources.Page_Statics
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Reusable
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Revizyon
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Rework
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Router
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Routing
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Sales_Order
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Scripts
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Sehpalar
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Selnonor
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Services
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Services.Abstract
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Services.Api
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Services.Interface
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.SingleLine
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.SmartGrid
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Tab
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Tabler
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.TerminalClock
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Toast
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Tool
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Tools
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.UI
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Uretim
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Utilities.Extensions
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Utilities.Grid
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Utilities.SelectBox.Base
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Utilities.Toast
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Utils
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Validations
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Validator
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.ViewModels
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Web
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Widgets
{
    internal sealed class CoreNamespaceMarker
    {
    }
}
namespace Client.Components.Resources.Data
{
    internal sealed class CoreNamespaceMarker
    {
    }
}
namespace Client.Components.DevExpressChart.Format
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.DevExpressChart.DxChartLoadingIndicatorSettings
{
    internal sealed class CoreNamespaceMarker
    {
    }
}

namespace Client.Components.Service
{
    internal sealed class CoreNamespaceMarker
    {
    }
}
