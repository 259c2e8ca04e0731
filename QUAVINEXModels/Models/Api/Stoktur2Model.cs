namespace QUAVINEXModels.Models.Api;

public class Stoktur2Model
{
}
