/*
 * Tests the admin controller against a freshly rebuilt database. An anonymous request sent through
 * the MVC action invoker must end in a 401. A page saved by the admin must be what the public
 * information page then shows. A news item must go through add, edit and delete, and deleting a
 * missing item must change nothing. Visitor and Answer supply just enough of a hosted request for
 * the invoker to run. The assertions rely on the shipped schema holding three pages and no news.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using CALMEMEX.Controllers;
using CALMEMEX.Models;
using Xunit;

namespace CALMEMEX.Tests
{
    public class AdminTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own controller.
        /// </summary>
        AdminController admin = new AdminController();

        public AdminTests()
        {
            // Runs before every test, so items added by one test never reach another.
            TestDatabase.Fresh();
        }

        /// <summary>
        /// Reads only page 1 of the admin listing, which is enough while a test holds at most one
        /// item.
        /// </summary>
        List<NewModel> News()
        {
            return (List<NewModel>)((ViewResult)admin.News(1)).Model;
        }

        [Fact]
        public void AnonymousVisitorIsNotLetIntoTheAdminArea()
        {
            Visitor visitor = new Visitor();
            // The invoker runs the controller's filters as well as the action, which a direct call
            // to DeleteNew would skip.
            admin.ControllerContext = new ControllerContext(visitor, new RouteData(), admin);
            new ControllerActionInvoker().InvokeAction(admin.ControllerContext, "DeleteNew");
            // The filters must have set 401 on the response for an identity with no name.
            Assert.Equal(401, visitor.Response.StatusCode);
        }

        [Fact]
        public void SavedPageIsWhatTheInformationPageShows()
        {
            var page = (PageModel)((ViewResult)admin.Page(1)).Model;
            // Keeps the loaded page's Id, Type and TypeName and changes only Content; the save
            // must redirect to Index.
            Assert.Equal("Index", ((RedirectToRouteResult)admin.Save(new PageModel { Id = page.Id, Type = page.Type, TypeName = page.TypeName, Content = "<p>Mới</p>" })).RouteValues["action"]);
            // The public controller reads the same page, so the content must have reached the
            // database.
            var shown = (PageModel)((ViewResult)new ThongTinController().Index(1)).Model;
            Assert.Equal("<p>Mới</p>", shown.Content);
            Assert.Equal(page.TypeName, shown.TypeName);
            // Saving an existing page must not add a row: the listing still holds three.
            Assert.Equal(3, ((List<PageModel>)((ViewResult)admin.Index()).Model).Count);
        }

        [Fact]
        public void NewsItemIsAddedEditedAndDeleted()
        {
            admin.AddNew(new NewModel { Title = "Tin", SortContent = "Tóm tắt", Content = "<b>Nội dung</b>" });
            NewModel item = News().Single();
            // No date was given, so AddNew must stamp today's date.
            Assert.Equal(DateTime.Today, item.DateCreate);
            // Passing the existing Id must edit the item rather than add one, as the Single check
            // below confirms.
            admin.AddNew(new NewModel { Id = item.Id, Title = "Tin đã sửa", Content = item.Content });
            // The GET form for that Id must load the edited title.
            Assert.Equal("Tin đã sửa", ((NewModel)((ViewResult)admin.AddNew(item.Id)).Model).Title);
            Assert.Single(News());
            admin.DeleteNew(item.Id);
            Assert.Empty(News());
        }

        [Fact]
        public void DeletingAMissingNewsItemChangesNothing()
        {
            admin.AddNew(new NewModel { Title = "Tin" });
            // An unknown id must still redirect to the News listing, and the one real item must
            // remain.
            Assert.Equal("News", ((RedirectToRouteResult)admin.DeleteNew(99999)).RouteValues["action"]);
            Assert.Single(News());
        }
    }

    // A request with no login, as the host hands it to the controller.
    class Visitor : HttpContextBase
    {
        /// <summary>
        /// HttpContextBase throws NotImplementedException from members that are not overridden, so
        /// each member the invoker reads is overridden here.
        /// </summary>
        HttpResponseBase response = new Answer();
        System.Collections.IDictionary items = new System.Collections.Hashtable();
        /// <summary>
        /// A GenericIdentity with an empty name reports IsAuthenticated as false.
        /// </summary>
        public override IPrincipal User { get { return new GenericPrincipal(new GenericIdentity(""), null); } }
        public override HttpResponseBase Response { get { return response; } }
        public override System.Collections.IDictionary Items { get { return items; } }
    }

    /// <summary>
    /// A settable StatusCode lets the test read back whatever status the filters set.
    /// </summary>
    class Answer : HttpResponseBase
    {
        public override int StatusCode { get; set; }
    }
}
