namespace Client.Components.Interface
{
    /// <summary>
    /// Browser storage the tab layout keeps its open pages in (implemented by the program).
    /// </summary>
    public interface ITabLayoutSessionManager
    {
        string UserToken { get; }
        Task DeleteAsync(string key);
        Task<TValue> GetAsync<TValue>(string key);
        Task SetAsync(string key, object value);
    }
}
