namespace BYMModels.Models.Api;

public class PersonelHakedisListModel
{
    public long? hakedisler { get; set; }
    public long? kesintiler { get; set; }
    public long? odemeler { get; set; }
}
