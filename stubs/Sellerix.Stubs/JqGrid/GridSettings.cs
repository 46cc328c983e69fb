// Stand-in for Sellerix.JqGrid.
using Microsoft.AspNetCore.Mvc;

namespace Sellerix.JqGrid.Models.Grid;

public class GridSettings
{
    public int Page { get; set; } = 1;
    [FromQuery(Name = "rows")]
    public int RowsPerPage { get; set; } = 20;
    [FromQuery(Name = "sidx")]
    public string? SortColumn { get; set; }
    [FromQuery(Name = "sord")]
    public string? SortOrder { get; set; }
    [FromQuery(Name = "_search")]
    public bool IsSearch { get; set; }
    public string? SearchField { get; set; }
    public string? SearchString { get; set; }
}
