/*
 * Serves the login form and checks posted credentials with FormsAuthentication.Authenticate, which
 * compares them with the credentials in the site's forms configuration. On failure it shows the
 * form again with an error. On success it sets a session-only auth cookie and redirects to the
 * admin index.
 */
using System.Web.Mvc;
using System.Web.Security;

namespace CALMEMEX.Controllers
{
    public class AccountController : Controller
    {
        public ActionResult Login()
        {
            return View();
        }
        [HttpPost]
        public ActionResult Login(string name, string password)
        {
            if (!FormsAuthentication.Authenticate(name, password))
            {
                ViewBag.Error = "Sai tên đăng nhập hoặc mật khẩu";
                return View();
            }
            FormsAuthentication.SetAuthCookie(name, false);
            return RedirectToAction("Index", "Admin");
        }
    }
}
