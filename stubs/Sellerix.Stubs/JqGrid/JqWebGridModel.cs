// Stand-in for Sellerix.JqGrid.
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Sellerix.JqGrid.Models;

public record JqWebGridColumn(string Name, string Title, GridDataAttribute Data);

public class JqWebGridModel(Type rowType, string gridId, string url, int? page, int recordsCount)
{
    public string GridId => gridId;
    public string Url => url;
    public int Page => page ?? 1;
    public int RecordsCount => recordsCount;

    public IReadOnlyList<JqWebGridColumn> Columns { get; } = rowType.GetProperties()
        .Where(property => property.IsDefined(typeof(GridDataAttribute)))
        .Select(property => new JqWebGridColumn(property.Name,
            property.GetCustomAttribute<DisplayAttribute>()?.Name ?? property.Name,
            property.GetCustomAttribute<GridDataAttribute>()!))
        .ToList();
}

public class JqWebGridModel<T>(string gridId, string url, int? page, int recordsCount)
    : JqWebGridModel(typeof(T), gridId, url, page, recordsCount);
