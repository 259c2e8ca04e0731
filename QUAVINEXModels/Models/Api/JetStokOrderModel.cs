namespace QUAVINEXModels.Models.Api;

public class JetStokOrderModel
{
    public string cargo_tracking_link { get; set; }
    public string customer_email { get; set; }
    public string customer_first_name { get; set; }
    public string customer_last_name { get; set; }
    public string invoice { get; set; }
    public string lines { get; set; }
    public string market_place { get; set; }
    public string order_date { get; set; }
    public string order_number { get; set; }
    public string status { get; set; }
}
