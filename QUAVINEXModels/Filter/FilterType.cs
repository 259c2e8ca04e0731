namespace QUAVINEXModels.Filter;

/// <summary>
/// How a list filter (Filtre.FilterType) compares: a range between FilterValue1 and FilterValue2,
/// or a field equal to FilterValue1.
/// </summary>
public enum FilterType
{
    Aralik = 0,
    Alan = 1,
}
