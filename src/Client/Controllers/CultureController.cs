/*
 * Stores the chosen culture in a year-long "lang" cookie formatted by the ASP.NET Core culture
 * cookie helper, then sends the browser back to the given local address.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Localization;
using Microsoft.AspNetCore.Mvc;
using System;

namespace Client.Controllers
{
    [Route("[controller]/[action]")]
    public class CultureController : Controller
    {
        public IActionResult Set(string culture, string redirectUri)
        {
            // A null culture leaves any existing cookie as it is and only redirects.
            if (culture is not null)
            {
                HttpContext.Response.Cookies.Append(
                    "lang",
                    CookieRequestCultureProvider.MakeCookieValue(new RequestCulture(culture, culture)),
                    new CookieOptions { Expires = DateTime.Now.AddYears(1) }
                );
            }

            return LocalRedirect(redirectUri);
        }
    }
}
