/*
 * Generic wrapper holding one value in data, which the constructor sets.
 */
namespace QUAVINEXModels.Models.Api;

public class ApiResultModel<T>
{
    public ApiResultModel(T data)
    {
        this.data = data;
    }

    public T data { get; set; }
}
