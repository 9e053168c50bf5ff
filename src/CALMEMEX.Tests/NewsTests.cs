/*
 * Tests the public news list, news detail and information pages on a fresh database. It also tests
 * PagingHelpers.PageLinksCompact by reducing its HTML to plain link text. For example, a selected
 * page 2 among pages 1 and 3 reads as "Trước 1 [2] 3 Tiếp".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Mvc;
using CALMEMEX.Controllers;
using CALMEMEX.Models;
using CALMEMEX.Repository;
using Xunit;

namespace CALMEMEX.Tests
{
    public class NewsTests
    {
        public NewsTests()
        {
            TestDatabase.Fresh();
        }

        [Fact]
        public void NewsListShowsTheTenNewestAPage()
        {
            using (NewRepository rep = new NewRepository())
            {
                // Twelve items dated the 1st to the 12th of January, so a later number means a
                // newer item.
                for (int i = 1; i <= 12; i++)
                {
                    rep.InsertOrUpdate(new NewModel { Title = "Tin " + i, DateCreate = new DateTime(2026, 1, i) });
                }
                rep.Save();
            }
            var first = (ViewResult)new TinTucController().Index(1);
            // Range(3, 10) gives 3 to 12, reversed to 12 down to 3: page 1 holds the ten newest,
            // newest first.
            Assert.Equal(Enumerable.Range(3, 10).Reverse().Select(i => "Tin " + i), ((List<NewModel>)first.Model).Select(n => n.Title));
            // TotalRow counts every item, not just the ten on this page.
            Assert.Equal(12, ((PagingInfo)first.ViewBag.PagingInfo).TotalRow);
            var second = (ViewResult)new TinTucController().Index(2);
            // Page 2 holds the two items left over, still newest first.
            Assert.Equal(new[] { "Tin 2", "Tin 1" }, ((List<NewModel>)second.Model).Select(n => n.Title));
        }

        [Fact]
        public void NewsItemAndInformationPageAreShown()
        {
            NewModel item = new NewModel { Title = "Tin", Content = "<b>Nội dung</b>", DateCreate = DateTime.Today };
            using (NewRepository rep = new NewRepository())
            {
                // The item's Id is read after Save, so the test relies on saving to fill it in.
                rep.InsertOrUpdate(item);
                rep.Save();
            }
            Assert.Equal("<b>Nội dung</b>", ((NewModel)((ViewResult)new TinTucController().ChiTiet(item.Id)).Model).Content);
            // The information page numbered 2 must carry this name from the shipped schema.
            Assert.Equal("Bảng giá dịch vụ", ((PageModel)((ViewResult)new ThongTinController().Index(2)).Model).TypeName);
        }
    }

    /// <summary>
    /// Pages hold ten rows each, as the counts below show: 20 rows make 2 pages, 21 make 3, and 200
    /// make 20.
    /// </summary>
    public class PagingHelpersTests
    {
        // The links as their text, the selected page in brackets.
        static string Links(int currentPage, int totalRow)
        {
            string html = PagingHelpers.PageLinksCompact("Index", "TinTuc", new PagingInfo { CurrentPage = currentPage, TotalRow = totalRow }).ToString();
            // The selected page's anchor becomes its number in brackets before the general
            // replacement can strip it.
            html = Regex.Replace(html, "<a class='page_selected'[^>]*>(\\d+)</a>", "[$1]");
            // Every other anchor becomes its text, and runs of whitespace collapse to single
            // spaces.
            return Regex.Replace(Regex.Replace(html, "<a[^>]*>([^<]*)</a>", "$1"), "\\s+", " ").Trim();
        }

        [Fact]
        public void TenPagesOrFewerAreAllLinked()
        {
            // There is no Trước link on the first page and no Tiếp link on the last.
            Assert.Equal("[1] 2 Tiếp", Links(1, 20));
            Assert.Equal("Trước 1 [2] 3 Tiếp", Links(2, 21));
            Assert.Equal("Trước 1 2 [3]", Links(3, 21));
        }

        [Fact]
        public void ManyPagesShowTheLastTenTheFirstThreeOrTheMiddle()
        {
            // Page 15 of 20 shows pages 10 to 20 with no gap.
            Assert.Equal("Trước 10 11 12 13 14 [15] 16 17 18 19 20 Tiếp", Links(15, 200));
            // Near the start, the leading pages are followed by "..." and the last four pages.
            Assert.Equal("Trước 1 [2] 3 4 5 6 ... 17 18 19 20 Tiếp", Links(2, 200));
            // Page 6 shows three pages on each side, then "..." and pages 17 to 20.
            Assert.Equal("Trước 3 4 5 [6] 7 8 ... 17 18 19 20 Tiếp", Links(6, 200));
        }

        [Fact]
        public void PreviousAndNextLinkTheNeighbourPages()
        {
            string html = PagingHelpers.PageLinksCompact("News", "Admin", new PagingInfo { CurrentPage = 6, TotalRow = 200 }).ToString();
            // The neighbour links are built from the controller, the action and the page number.
            Assert.Contains("href='/Admin/News/5'>Trước", html);
            Assert.Contains("href='/Admin/News/7'>Tiếp", html);
        }
    }
}
