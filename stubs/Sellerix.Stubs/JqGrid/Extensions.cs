// Stand-in for Sellerix.JqGrid.
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using Sellerix.JqGrid.Models.Grid;
using Sellerix.Paginator;

namespace Sellerix.JqGrid.Extensions;

public static class Extensions
{
    public static IQueryable<T> GridQuery<T>(this IQueryable<T> query, GridSettings grid, string defaultSortColumn,
        ListSortDirection defaultSortDirection)
    {
        var row = Expression.Parameter(typeof(T));
        if (grid.IsSearch && grid.SearchString != null && Column(row, grid.SearchField) is { } searched)
        {
            Expression condition = searched.Type == typeof(string)
                ? Expression.Call(searched, nameof(string.Contains), null, Expression.Constant(grid.SearchString))
                : Expression.Equal(searched, Expression.Constant(
                    Convert.ChangeType(grid.SearchString, searched.Type, CultureInfo.InvariantCulture), searched.Type));
            query = query.Where(Expression.Lambda<Func<T, bool>>(condition, row));
        }

        var sorted = Column(row, grid.SortColumn);
        var descending = sorted == null
            ? defaultSortDirection == ListSortDirection.Descending
            : grid.SortOrder == "desc";
        sorted ??= Column(row, defaultSortColumn)!;
        return query.Provider.CreateQuery<T>(Expression.Call(typeof(Queryable),
            descending ? nameof(Queryable.OrderByDescending) : nameof(Queryable.OrderBy), [typeof(T), sorted.Type],
            query.Expression, Expression.Quote(Expression.Lambda(sorted, row))));
    }

    public static JsonResult JqGridJsonResult<T>(this Controller controller, PaginatedResult<T> result) =>
        controller.Json(new { total = result.PageCount, page = result.Page, records = result.RecordsCount, rows = result.Rows });

    private static MemberExpression? Column(ParameterExpression row, string? name) =>
        row.Type.GetProperty(name ?? "") is { } property
            ? Expression.Property(row, property)
            : null;
}
