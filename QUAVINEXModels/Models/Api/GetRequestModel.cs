/*
 * Generic wrapper around a single id of type T; the empty constructor leaves it at default(T).
 */
namespace QUAVINEXModels.Models.Api;

public class GetRequestModel<T>
{
    public GetRequestModel()
    {
    }

    public GetRequestModel(T id)
    {
        this.id = id;
    }

    public T id { get; set; }
}
