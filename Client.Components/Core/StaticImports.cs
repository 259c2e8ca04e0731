// Types that screens import with "using static" and take no member from. They stand so the
// import compiles; give one a member when a screen starts to use it.

namespace Client.Components
{
    public static class sayfa_temasi
    {
    }
}

namespace Client.Components.AgGridRenderer
{
    public static class AgGridCustomRenderer
    {
    }

    public static class AgGridFilterListRenderer
    {
    }

    public static class AgGridListSampleRenderer
    {
    }

    public static class AgGridTotalRenderer
    {
    }
}

namespace Client.Components.HelperClass
{
    public static class HelperClass
    {
    }
}

namespace Client.Components.Reporting.ReportViewerModels
{
    public static class QUAVINEXReportViewerVM
    {
    }
}
