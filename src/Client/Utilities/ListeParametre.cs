namespace Client.Utilities;

/// <summary>
/// A document's id and type with a third value sent as one request, e.g. the line numbers to delete:
/// Api.Send(EndPoints.DeleteSiparisSatirlari, new listeParametre&lt;int, int, List&lt;int&gt;&gt;(id, tur, siralar)).
/// </summary>
public class listeParametre<T1, T2, T3>
{
    public listeParametre(T1 id, T2 tur, T3 liste)
    {
        this.id = id;
        this.tur = tur;
        this.liste = liste;
    }

    public T1 id { get; set; }
    public T2 tur { get; set; }
    public T3 liste { get; set; }
}
