namespace Client
{
    // Sayfalar hem DevExpress.Blazor hem Y_Grid'i içeri alır; niteliksiz GridColumnSortOrder buraya çözülür.
    public enum GridColumnSortOrder
    {
        Ascending,
        Descending,
        Asc,
        DESC
    }
}
