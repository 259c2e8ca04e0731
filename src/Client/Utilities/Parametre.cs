namespace Client.Utilities
{
    /// <summary>
    /// A request's key sent as the query value "id" (a record looked up by its id).
    /// </summary>
    public class parametre<T>
    {
        public parametre(T id)
        {
            this.id = id;
        }

        public T id { get; set; }
    }

    /// <summary>
    /// A document's key sent as the query values "id" and "tur" (its id and its type).
    /// </summary>
    public class parametre<T1, T2>
    {
        public parametre(T1 id, T2 tur)
        {
            this.id = id;
            this.tur = tur;
        }

        public T1 id { get; set; }
        public T2 tur { get; set; }
    }
}
