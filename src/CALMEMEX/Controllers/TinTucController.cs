/*
 * Public news listing and detail pages. Index shows ten items per page, newest first, and puts the
 * row count and current page in ViewBag.PagingInfo, which PagingHelpers uses to build the page
 * links. ChiTiet shows one item by its Id, or returns 404 when Find gives null.
 */
using CALMEMEX.Models;
using CALMEMEX.Repository;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace CALMEMEX.Controllers
{
    public class TinTucController : Controller
    {
        public ActionResult Index(int id = 1)
        {
            List<NewModel> lst = new List<NewModel>();
            int totalrow = 0;
            using (NewRepository rep = new NewRepository())
            {
                totalrow = rep.All.Count();
                // For example, id 2 skips 10 rows and takes items 11–20.
                lst = rep.All.OrderByDescending(c => c.DateCreate).Skip((id - 1) * 10).Take(10).ToList();
            }
            PagingInfo pagingInfo = new PagingInfo();
            pagingInfo.CurrentPage = id;
            pagingInfo.TotalRow = totalrow;
            ViewBag.PagingInfo = pagingInfo;
            return View(lst);
        }
        public ActionResult ChiTiet(int id)
        {
            NewModel model = new NewModel();
            using (NewRepository rep = new NewRepository())
            {
                model = rep.Find(id);
            }
            if (model == null)
            {
                return HttpNotFound();
            }
            return View(model);
        }
    }
}
