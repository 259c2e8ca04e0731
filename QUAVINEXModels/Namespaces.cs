// Namespaces the program imports that hold no type of their own yet.

namespace QUAVINEXModels.AdminPanel
{
    /// <summary>
    /// An empty internal sealed class gives the namespace at least one type, which lets a using
    /// directive that names it compile; without any type in it, that directive fails with a
    /// namespace-not-found error.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Api
{
    /// <summary>
    /// The same simple name repeats in every block, which is legal because each fully qualified
    /// name differs, e.g. QUAVINEXModels.Api.NamespacePlaceholder.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.ApiControllerModels
{
    /// <summary>
    /// Internal access hides each placeholder outside this assembly by default, so these types add
    /// nothing to its public surface.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.ApiResponse
{
    /// <summary>
    /// sealed blocks derivation from a placeholder; its only effect is that the namespace exists,
    /// since it has no members beyond the compiler's parameterless constructor.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Attributes.Notifications
{
    /// <summary>
    /// A nested namespace such as Attributes.Notifications gets its own placeholder, declared with
    /// the full dotted name in one block.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.CRM
{
    /// <summary>
    /// A source file that imports two of these namespaces and writes NamespacePlaceholder
    /// unqualified gets an ambiguous-reference error, so the name is best left unused in code.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Class.Api
{
    /// <summary>
    /// Class.Api and Classes are unrelated namespaces, so a type added to one is not reachable
    /// through a using of the other.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Classes
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Classes.EntityClasses
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Client
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Common
{
    /// <summary>
    /// Common, Commons, Models.Common and Common.Results are four separate namespaces; names match
    /// exactly, so each needs its own placeholder until it holds a real type.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Common.Results
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.CommonFormModels
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Commons
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.ComplexModel
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Components.Api
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Constant
{
    /// <summary>
    /// Constant and Constants differ by one letter yet are distinct, so a using for one does not
    /// bring in types from the other.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Constants
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Converters
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Custom
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Database
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.DbModels.Muhasebe.Cari
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.DbModels.Muhasebe.Stok
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Enum
{
    /// <summary>
    /// Enum is allowed as a namespace segment because identifiers are case-sensitive and the enum
    /// keyword is lowercase.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Enums.IrsaliyeFatura
{
    /// <summary>
    /// A using of Enums.IrsaliyeFatura imports only types placed directly in it, not those in its
    /// child FaturaSablonu, so each level keeps its own placeholder.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Enums.IrsaliyeFatura.FaturaSablonu
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Enums.Kodlar
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Enums.ReportViewer
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Enums.Tables
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Enums.Uretim.Rota
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Extension
{
    /// <summary>
    /// Extension and Extensions are separate namespaces, and each is kept resolvable by its own
    /// placeholder.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Extensions
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Fasoncu
{
    /// <summary>
    /// The top-level Fasoncu namespace is unrelated to RequestModels.Fasoncu further down, although
    /// both end in the same segment.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Fatura
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Filter.FilterTables
{
    /// <summary>
    /// The Filter.FilterTables and Filter.SubFilters branches both end in FinansYonetimiFilter, but
    /// each full name is distinct, so each gets a placeholder.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Filter.FilterTables.FinansYonetimiFilter
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Filter.FilterTables.SatinAlmaFilter
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Filter.FilterTables.SatisDagitimFilter
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Filter.SubFilters.FinansYonetimiFilter
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Filter.SubFilters.FinansYonetimiSubFilter
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.FilterParams
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Filters
{
    /// <summary>
    /// FilterParams, Filters and Models.Filter are three separate namespaces despite the shared
    /// stem.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.FormModels.ProductCard
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Genel
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Genel.Izin
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.GenelModeller
{
    /// <summary>
    /// Genel, GenelModeller and General sit side by side, and none of them imports the types of
    /// another.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.General
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.General.ReferenceTable
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.General.Siparis
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Helpers
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Input
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.InsanKaynaklari
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Interface
{
    /// <summary>
    /// Interface is separate from Interfaces.Api, and the QUAVINEXModels.Interfaces namespace
    /// imported by the report models above has no placeholder in this file.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Interfaces.Api
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.IrsaliyeBelgeleri.Fatura
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.JSModel
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Model
{
    /// <summary>
    /// Model and the Models branch differ by one letter, and this placeholder keeps the singular
    /// namespace resolvable on its own.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.API
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.API.Parametreler
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Admin
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Admin.AdminPage
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.ApiModel
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.ApiModel.Sube
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Api_
{
    /// <summary>
    /// Models.Api_ and Models.API are different namespaces, because the trailing underscore is part
    /// of the identifier and names match case-sensitively.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Api_.ApiBoluBakiye
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Args
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Authentication
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Backend.Common.SistemAyarlari
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Backend.Finans
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.BackendMessageBox
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Base
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.BaseBussinesModels.BaseModels
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.BaseBussinesModels.Reporting
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.BaseBussinesModels.ViewModels
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.BaseModels
{
    /// <summary>
    /// Models.Base, Models.BaseModels and BaseBussinesModels.BaseModels are three distinct
    /// namespaces even where the last segment repeats.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.BolutakipRapor
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.CRM.Stok
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Cari
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Classes
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Columns
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Common
{
    /// <summary>
    /// Models.Common is a child of Models, not of the top-level Common, so the two share no types.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Components
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Crud
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.DTO.FinansModel
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.DTO.UrunModel
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Database
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Db
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Diger
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.DteModels
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Dto
{
    /// <summary>
    /// Models.Dto and the Models.DTO branch differ only in letter case, so they are two namespaces.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Dynamic.General
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.ERP.ModernSelectBoxes
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Entegrator
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Entities
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Enums
{
    /// <summary>
    /// Models.Enums is separate from both the top-level Enum namespace and the Enums branch.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Erp
{
    /// <summary>
    /// Models.Erp and Models.ERP.ModernSelectBoxes differ by case and resolve as separate
    /// namespaces.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.External
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Fatura
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Fatura.Tanimlamalar
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.FaturaModels
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Filter
{
    /// <summary>
    /// Models.Filter parallels the top-level Filter branch but shares no types with it.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Finans
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.FinansYonetimi
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Fis
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.FiyatTeklifleri
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Forms
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Frame
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Genel
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.General
{
    /// <summary>
    /// Models.Genel and Models.General are siblings under Models and are distinct from the
    /// top-level Genel and General.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Generic
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.GirisCikis
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.GoogleSheets
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Grid
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Integration
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Interfaces
{
    /// <summary>
    /// Models.Interfaces is unrelated to QUAVINEXModels.Interfaces, so a using of one resolves
    /// nothing in the other.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.KalBolRapor
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Kasa
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.LinqEntityModels
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Localization
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Lokal
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.MasterModel
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Membership
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.MicroGrids
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Migration
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Muhasebe
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Page
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Pages.Uretim.IsEmri
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Parametreler
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Printer
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Prints
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Queries
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Reports
{
    /// <summary>
    /// Models.Reports is not Models.Rapor; Models.Rapor holds the report types above and so needs
    /// no placeholder.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Request
{
    /// <summary>
    /// Models.Request and Models.Requests here, and the top-level Request and Requests further
    /// down, are four distinct namespaces.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Requests
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.SatisDagitim
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Scs
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Signalr
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Siparis
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Sistem.Rapor
{
    /// <summary>
    /// Models.Sistem.Rapor sits under Sistem, apart from Models.Rapor, so it still needs its own
    /// placeholder.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Spa
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Stok
{
    /// <summary>
    /// Models.Stok differs from the top-level Stok and from Models.Rapor.Stok.StokModel, which
    /// already holds TedarikciBazliAliimRaporuModel.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.StokKart
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Stored_Procedures
{
    /// <summary>
    /// Underscores are valid in identifiers, so Stored_Procedures and Y_Grid further down are
    /// ordinary namespace names.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.SubModels.FinansYonetimiModels
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Tables
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Tanimlamalar
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Tanimlar
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Teams
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Universal
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Uretim.Recete
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.User
{
    /// <summary>
    /// Models.User, Models.UserInfo and Models.Users are separate, and all three differ from the
    /// top-level User namespace.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.UserInfo
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Users
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.V2.Genel
{
    /// <summary>
    /// V2.Genel nests a second Genel under Models, unrelated to QUAVINEXModels.Genel.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.View
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.View.BaseView
{
    /// <summary>
    /// View.BaseView needs its own placeholder even though View has one, because a using of View
    /// does not import types from BaseView.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Web
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Models.Y_Grid
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Nesneler
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Produce
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.QueryOrders.JoinOrders
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.QueryOrders.SubqueryOrderModel
{
    /// <summary>
    /// QueryOrders.SubqueryOrderModel and QueryOrders.JoinOrders are siblings; neither sees the
    /// other's types without its own using.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Request
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.RequestModels.Fasoncu
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Requests
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.ResourceStrings
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Response
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Response.SatisDagitim.Siparis
{
    /// <summary>
    /// Response.SatisDagitim.Siparis is distinct from Models.SatisDagitim, Models.Siparis and
    /// General.Siparis, though all share segments.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Responses.External
{
    /// <summary>
    /// Response and Responses.External differ by one letter at the top level, and both stay
    /// resolvable through their placeholders.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Results
{
    /// <summary>
    /// Results and Common.Results are unrelated, so a type in one is not visible through a using of
    /// the other.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Rules
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.SSM
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Servis
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Shared
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Shared.Helper
{
    /// <summary>
    /// Shared.Helper is separate from the top-level Helpers namespace.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Stok
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Tools
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.UIModels
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.User
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Utilities.Extensions
{
    /// <summary>
    /// Utilities.Extensions is a third namespace beside Extension and Extensions and is matched on
    /// its own.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Utilities.Providers
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Utilities.String
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Utils
{
    /// <summary>
    /// Utils and the Utilities branch are separate namespaces.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.Validators
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.ViewModels
{
    internal sealed class NamespacePlaceholder
    {
    }
}

namespace QUAVINEXModels.XtraReport
{
    /// <summary>
    /// Once a real type is added to any of these namespaces, that namespace's placeholder can be
    /// deleted without breaking the using directives that name it; deleting it earlier breaks them.
    /// </summary>
    internal sealed class NamespacePlaceholder
    {
    }
}
