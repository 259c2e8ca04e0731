namespace BYMModels.Models.Api;

public class PersonelHakedisListModel
{
    public string hakedisler { get; set; }
    public string kesintiler { get; set; }
    public string odemeler { get; set; }
}
