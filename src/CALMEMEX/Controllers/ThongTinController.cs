/*
 * Public read-only view of a static page. The id in the URL is matched against the page's Type
 * value, and the action returns 404 when no page has that Type. It matches AdminController.Page
 * but needs no sign-in.
 */
using CALMEMEX.Models;
using CALMEMEX.Repository;
using System.Linq;
using System.Web.Mvc;

namespace CALMEMEX.Controllers
{
    public class ThongTinController : Controller
    {
        public ActionResult Index(int id)
        {
            PageModel model = new PageModel();
            using (PageRepository rep = new PageRepository())
            {
                model = rep.All.FirstOrDefault(c => c.Type == id);
            }
            if (model == null)
            {
                return HttpNotFound();
            }
            return View(model);
        }
    }
}
