namespace BYMModels.Models.Api;

public class PersonelModel
{
    public int a_id { get; set; }
}
