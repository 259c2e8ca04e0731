/*
 * Generic wrapper whose result property holds a response payload of type T.
 */
namespace BYMModels.Models.Api;

public class JetStokBaseResponseModel<T>
{
    public T result { get; set; }
}
