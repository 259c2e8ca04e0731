// Stand-in for DevExpress, written from the callers: designer settings that a plain designer has nothing to do with.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor.Reporting
{
    public class DxReportDesignerWizardSettings : DxComponentBase
    {
        [Parameter] public bool UseFullscreenWizard { get; set; }
    }

    public class DxReportDesignerCallbacks : DxComponentBase
    {
        [Parameter] public string CustomizeLocalization { get; set; }
        [Parameter] public string CustomizeElements { get; set; }
        [Parameter] public string CustomizeMenuActions { get; set; }
        [Parameter] public string CustomizeSaveAsDialog { get; set; }
    }
}
