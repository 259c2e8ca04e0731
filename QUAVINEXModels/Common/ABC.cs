namespace QUAVINEXModels.Common;

/// <summary>
/// Three values sent together as one request body (e.g. a document's id, its type and the line
/// numbers to delete).
/// </summary>
public class ABC<T1, T2, T3>
{
    public T1 Item1 { get; set; }
    public T2 Item2 { get; set; }
    public T3 Item3 { get; set; }

    public ABC()
    {
    }

    public ABC(T1 item1, T2 item2, T3 item3)
    {
        Item1 = item1;
        Item2 = item2;
        Item3 = item3;
    }
}
