// Stand-in for DevExpress, written from the callers: types the code names only as `using static` targets.
namespace DevExpress.Xpo.DB { public static class DataStoreLongrunnersWatch { } }
namespace DevExpress.Data.Filtering { public abstract class CriteriaOperator { } }
namespace DevExpress.Data.Helpers { public static class ExpressiveSortInfo { } }
namespace DevExpress.XtraPrinting.Native { public static class BrickExporter { } }
namespace DevExpress.XtraPrinting.BarCode { public static class DataMatrixSymbolAttributes { } }
