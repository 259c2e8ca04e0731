namespace BYMModels.Models.BaseBussinesModels.ResultModels;

public class DashboardResultModel
{
    public short? superuser { get; set; }
}
