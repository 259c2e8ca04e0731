namespace QUAVINEXModels.Models.Rapor.Bi.BiRequest;

public enum DateSelectionFilterEnum
{
    Today = 1,
    ThisWeek = 2,
    ThisMonth = 3,
    ThisYear = 4,
}
