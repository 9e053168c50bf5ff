/// <summary>
/// Paging state passed through ViewBag. Controllers set CurrentPage and TotalRow, and
/// PageLinksCompact fills in TotalPages.
/// </summary>
public class PagingInfo
{
    public int TotalPages { get; set; }
    public int CurrentPage { get; set; }
    public int TotalRow { get; set; }
}
