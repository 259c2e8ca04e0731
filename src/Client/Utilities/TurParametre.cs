namespace Client.Utilities;

/// <summary>
/// A single value sent as a request's parameter, e.g. Api.Send(EndPoints.GetMaxIdListByTur, new turParametre&lt;string&gt;("KHFIS")).
/// </summary>
public class turParametre<T>
{
    public turParametre(T tur) => this.tur = tur;

    public T tur { get; set; }
}
