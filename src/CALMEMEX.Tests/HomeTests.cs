/*
 * Checks that every GET action on HomeController has a Razor view under Views/Home. It also checks
 * that the contact form produces a mail, which the test finds in a maildir under the repository's
 * run folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using CALMEMEX.Controllers;
using CALMEMEX.Models;
using Xunit;

namespace CALMEMEX.Tests
{
    public class HomeTests
    {
        [Fact]
        public void EveryHomePageHasItsView()
        {
            // GetMethods returns only public methods; filtering on DeclaringType drops those
            // inherited from Controller, and POST handlers are dropped because they render no view
            // of their own.
            var pages = typeof(HomeController).GetMethods().Where(m => m.DeclaringType == typeof(HomeController) && !m.IsDefined(typeof(HttpPostAttribute), false)).ToList();
            // Pins the count, so a new GET action makes this test fail until the expected count is
            // raised.
            Assert.Equal(20, pages.Count);
            foreach (var page in pages)
            {
                Assert.True(File.Exists(Path.Combine(TestDatabase.Root(), "src", "CALMEMEX", "Views", "Home", page.Name + ".cshtml")), page.Name);
            }
        }

        [Fact]
        public void ContactFormIsMailedToTheClinic()
        {
            // A unique sender lets Single pick this run's mail out of the messages left by earlier
            // runs.
            string address = "khach" + Guid.NewGuid().ToString("N") + "@example.com";
            var result = (RedirectToRouteResult)new HomeController().SendMail(new SendMailModel { HoTen = "Nguyễn Văn A", Email = address, NoiDung = "<p>Đặt lịch khám</p>" });
            Assert.Equal("ContactUs", result.RouteValues["action"]);
            string mail = Directory.GetFiles(Path.Combine(TestDatabase.Root(), "run", "maildir", "new")).Select(File.ReadAllText).Single(m => m.Contains("From: " + address));
            Assert.Contains("To: phongkham@localhost", mail);
            Assert.Contains("Subject: Email tu " + address, mail);
            Assert.Contains("Content-Type: text/plain", mail);
            // The body starts after the first blank line and must be base64 of the UTF-8 text,
            // with the HTML passed through as plain text.
            Assert.Equal("<p>Đặt lịch khám</p>", Encoding.UTF8.GetString(Convert.FromBase64String(mail.Substring(mail.IndexOf("\n\n") + 2))));
        }
    }
}
