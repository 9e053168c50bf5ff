/*
 * Admin screens for editing static pages and managing news items; the [Authorize] attribute means
 * only signed-in users reach them. Each action opens its own repository in a using block, so every
 * call works on a new data context that is disposed before the view renders. Queries are run
 * inside the block, with ToList or FirstOrDefault, for that reason. Pages are looked up by their
 * Type value rather than their Id, while news items are edited and deleted by Id and then redirect
 * to the first page of the News list.
 */
using CALMEMEX.Models;
using CALMEMEX.Repository;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace CALMEMEX.Controllers
{
    [Authorize]
    public class AdminController : Controller
    {
        public ActionResult Page(int id)
        {
            PageModel model = new PageModel();
            using (PageRepository rep = new PageRepository())
            {
                // Type, not the primary key, selects the page. If several rows share a Type, the
                // first row the query returns is used. If none match, the result is null and the
                // action returns 404 below.
                model = rep.All.FirstOrDefault(c=>c.Type==id);
            }
            if (model == null)
            {
                return HttpNotFound();
            }
            return View(model);
        }
        [HttpPost]
        [ValidateInput(enableValidation: false)]
        public ActionResult Save(PageModel model)
        {
            using (PageRepository rep = new PageRepository())
            {
                rep.InsertOrUpdate(model);
                rep.Save();
            }
            return RedirectToAction("Index");
        }
        public ActionResult Index()
        {
            List<PageModel> lst = new List<PageModel>();
            using (PageRepository rep = new PageRepository())
            {
                lst = rep.All.ToList();
            }
            return View(lst);
        }
        public ActionResult News(int id = 1)
        {
            List<NewModel> lst = new List<NewModel>();
            int totalrow = 0;
            using (NewRepository rep = new NewRepository())
            {
                totalrow = rep.All.Count();
                // The list shows ten items per page, newest first. For example, id 3 skips 20 rows
                // and takes rows 21–30. The count and the page are two separate queries on the
                // same context.
                lst = rep.All.OrderByDescending(c => c.DateCreate).Skip((id - 1) * 10).Take(10).ToList();
            }
            PagingInfo pagingInfo = new PagingInfo();
            pagingInfo.CurrentPage = id;
            pagingInfo.TotalRow = totalrow;
            ViewBag.PagingInfo = pagingInfo;
            return View(lst);
        }
        public ActionResult AddNew(int? id)
        {
            NewModel model = new NewModel();
            if (id.HasValue)
            {
                using (NewRepository rep = new NewRepository())
                {
                    model = rep.Find(id.Value);
                }
            }    

            return View(model);
        }
        [HttpPost]
        [ValidateInput(enableValidation: false)]
        public ActionResult AddNew(NewModel model)
        {
            using (NewRepository rep = new NewRepository())
            {
                // Only a new item (Id 0) is stamped with today's date at midnight. An edit keeps
                // whatever DateCreate came back with the form.
                if (model.Id == 0)
                    model.DateCreate = System.DateTime.Today;
                rep.InsertOrUpdate(model);
                rep.Save();
            }
            return RedirectToAction("News", new { id = 1 });
        }
        public ActionResult DeleteNew(int id)
        {
            using (NewRepository rep = new NewRepository())
            {
                // Delete does nothing for an id with no row, so the redirect happens either way.
                rep.Delete(id);
                rep.Save();
            }
            return RedirectToAction("News", new { id = 1 });
        }
    }
}
