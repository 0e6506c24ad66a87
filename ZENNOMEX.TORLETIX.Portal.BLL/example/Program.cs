/*
 * Runs the sign-on flow end to end as a console program against SSOAutheticationBLL: a wrong
 * password, a right one that yields a ticket, the ticket written as the SSO cookie, then read back
 * from a fresh request, checked by heartbeat, signed off and checked again, and finally a request
 * with an empty cookie. Each step that reads HttpContext.Current needs Request called first,
 * because every call replaces the whole context with a new request and response.
 */
using System;
using System.IO;
using System.Web;
using ZENNOMEX.TORLETIX.Portal.BLL.Common;
using ZENNOMEX.TORLETIX.Platform.BLL.Common.SSO;

namespace SsoExample
{
    // Plays the web host's part: each request is an HttpContext carrying the browser's cookie.
    class Program
    {
        static void Request(string cookie)
        {
            HttpRequest request = new HttpRequest("", "http://127.0.0.1/", "");
            if (cookie != null) request.Cookies.Add(new HttpCookie("SSO", cookie));
            HttpContext.Current = new HttpContext(request, new HttpResponse(new StringWriter()));
        }

        static void Main()
        {
            // The application's virtual path, which an ASP.NET host sets (Mono's HttpCookie reads config by it).
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            SSOAutheticationBLL sso = new SSOAutheticationBLL();
            Request(null);
            Console.WriteLine("Sign in demo/wrong: " + (sso.Autheticate("demo", "", "wrong", "pos", "1", "127.0.0.1") == null ? "refused" : "signed in"));
            AutheticationInfo info = sso.Autheticate("demo", "", "demo123", "pos", "1", "127.0.0.1");
            Console.WriteLine("Sign in demo/demo123: ticket " + info.Cookie);
            sso.SetCookie(info, "SSO", "127.0.0.1");
            // The cookie is read from the response of the context made by Request(null), so this
            // must happen before Request(info.Cookie) replaces that context.
            HttpCookie set = HttpContext.Current.Response.Cookies["SSO"];
            Console.WriteLine("SetCookie: " + set.Name + "=" + set.Value + "; domain=" + set.Domain);

            // The new request carries the ticket as the SSO cookie, the way a browser would send
            // it back.
            Request(info.Cookie);
            Console.WriteLine("IsCookieExist (present): " + sso.IsCookieExist("SSO"));
            AutheticationInfo byCookie = sso.AutheticateCookie(HttpContext.Current.Request.Cookies["SSO"].Value, "127.0.0.1");
            Console.WriteLine("AutheticateCookie: " + (byCookie == null ? "none" : byCookie.User.UserName + " #" + byCookie.User.UserId));
            Console.WriteLine("SSOHeartBeat: " + sso.SSOHeartBeat(info.User.UserId, info.Cookie));
            sso.LogOff(info.Cookie);
            Console.WriteLine("LogOff; AutheticateCookie: " + (sso.AutheticateCookie(info.Cookie, "127.0.0.1") == null ? "none" : "still signed in"));
            // Same ticket and user as the heartbeat before LogOff, so the two lines show whether
            // signing off ended the ticket.
            Console.WriteLine("SSOHeartBeat: " + sso.SSOHeartBeat(info.User.UserId, info.Cookie));

            Request("");
            Console.WriteLine("IsCookieExist (empty): " + sso.IsCookieExist("SSO"));
        }
    }
}
