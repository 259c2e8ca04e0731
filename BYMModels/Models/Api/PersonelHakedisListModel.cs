namespace BYMModels.Models.Api;

public class PersonelHakedisListModel
{
    public double hakedisler { get; set; }
    public double kesintiler { get; set; }
    public double odemeler { get; set; }
}
