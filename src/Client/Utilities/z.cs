namespace Client.Utilities;

/// <summary>
/// A single value sent as a request's parameter, e.g. Api.Send(EndPoints.GetMaxIdListByTur, new z&lt;string&gt;("KHFIS")).
/// </summary>
public class z<T>
{
    public z(T tur) => this.tur = tur;

    public T tur { get; set; }
}
