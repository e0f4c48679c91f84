/*
 * Reads a request cookie by name and gives an empty string when the cookie is absent, so callers
 * need no null check.
 */
using System.Web;

namespace LibHelper
{
    public class CookiesHelper
    {
        /// <summary>
        /// 读取Cookie值，没有时为空字符串
        /// </summary>
        public static string GetCookiesValue(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            return cookie == null ? "" : cookie.Value;
        }
    }
}
