/*
 * Builds HTML pagination links for ten-row pages as a string of anchors shaped
 * /controller/action/n. It first sets pagingInfo.TotalPages from TotalRow by rounding up, then
 * chooses one of three windows. With ten pages or fewer it lists them all; near the end it lists
 * the last eleven. Otherwise it shows a short run of pages, an ellipsis, and the last four pages.
 * Previous and next links appear only when a page exists in that direction.
 */
using System.Text;
using System.Web.Mvc;

public static class PagingHelpers
{
    public static MvcHtmlString PageLinksCompact(string actionName, string controler, PagingInfo pagingInfo)
    {
        // The links are absolute paths built by hand and do not go through the route table.
        actionName = "/" + controler + "/" + actionName;
        // Rounding up: 25 rows give 3 pages and 30 give 3. 0 rows give 0 pages, and then no links
        // at all are written.
        if (pagingInfo.TotalRow % 10 == 0)
            pagingInfo.TotalPages = pagingInfo.TotalRow / 10;
        else
            pagingInfo.TotalPages = (pagingInfo.TotalRow / 10) + 1;
        StringBuilder result = new StringBuilder();

        if (pagingInfo.CurrentPage > 1)
        {
            result.AppendLine("<a href='" + actionName + "/" + (pagingInfo.CurrentPage - 1) + "'>Trước</a>");
        }

        // trang 1 - 10
        if (pagingInfo.TotalPages <= 10)
        {
            for (int i = 1; i <= pagingInfo.TotalPages; i++)
            {
                if (i == pagingInfo.CurrentPage)
                {
                    result.AppendLine("<a class='page_selected' href='" + actionName + "/" + i + "'>" + i + "</a>");
                }
                else
                {
                    result.AppendLine("<a class='page_num' href='" + actionName + "/" + i + "'>" + i + "</a>");
                }
            }
        }
        // 10 trang cuoi
        else if (pagingInfo.TotalPages - pagingInfo.CurrentPage <= 10)
        {
            // With 30 pages and current page 22, 30 − 22 = 8 ≤ 10, so pages 20 through 30 are
            // listed.
            for (int i = pagingInfo.TotalPages - 10; i <= pagingInfo.TotalPages; i++)
            {
                if (i == pagingInfo.CurrentPage)
                {
                    result.AppendLine("<a class='page_selected' href='" + actionName + "/" + i + "'>" + i + "</a>");
                }
                else
                {
                    result.AppendLine("<a class='page_num' href='" + actionName + "/" + i + "'>" + i + "</a>");
                }
            }
        }
        // các trang còn lại
        else
        {
            // 3 trang đầu
            if (pagingInfo.CurrentPage <= 3)
            {
                // Current pages 1 to 3 show pages 1 to 6.
                for (int i = 1; i <= 6; i++)
                {
                    if (i == pagingInfo.CurrentPage)
                    {
                        result.AppendLine("<a class='page_selected' href='" + actionName + "/" + i + "'>" + i + "</a>");
                    }
                    else
                    {
                        result.AppendLine("<a class='page_num' href='" + actionName + "/" + i + "'>" + i + "</a>");
                    }
                }
            }
            //3 trang giữa
            else
            {
                // Six pages run from three before the current page to two after it, so current
                // page 10 shows pages 7 through 12.
                for (int i = pagingInfo.CurrentPage - 3; i < pagingInfo.CurrentPage + 3; i++)
                {
                    if (i == pagingInfo.CurrentPage)
                    {
                        result.AppendLine("<a class='page_selected' href='" + actionName + "/" + i + "'>" + i + "</a>");
                    }
                    else
                    {
                        result.AppendLine("<a class='page_num' href='" + actionName + "/" + i + "'>" + i + "</a>");
                    }
                }
            }
            // The tail always lists the last four pages, for example 27 to 30 of 30. In this
            // branch the current page is more than ten from the end, so it is never among them.
            result.AppendLine("...");
            // 3 trang cuối
            for (int i = pagingInfo.TotalPages - 3; i <= pagingInfo.TotalPages; i++)
            {
                result.AppendLine("<a class='page_num' href='" + actionName + "/" + i + "'>" + i + "</a>");
            }
        }
        // With zero pages, CurrentPage 1 is not below 0, so no next link is added.
        if (pagingInfo.CurrentPage < pagingInfo.TotalPages)
        {
            result.AppendLine("<a class='page_num' href='" + actionName + "/" + (pagingInfo.CurrentPage + 1) + "'>Tiếp</a>");
        }

        return MvcHtmlString.Create(result.ToString());
    }
}
