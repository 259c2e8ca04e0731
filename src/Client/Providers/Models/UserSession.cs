/*
 * Session data serialized as JSON into browser storage, holding the token, the user id and names,
 * and the user model.
 */
using BYMModels.Models.BaseBussinesModels;

namespace Client.Providers.Models
{
    public class UserSession
    {
        public string? token { get; set; }
        public int? userId { get; set; }
        public string? userName { get; set; }
        public string? firmaName { get; set; }
        public UserFrmModel userFrmModel { get; set; } = new UserFrmModel();
    }
}
