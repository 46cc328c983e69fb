// Stand-in for Sellerix.Paginator.
namespace Sellerix.Paginator;

public record PaginatedResult<T>(IReadOnlyList<T> Rows, int Page, int PageCount, int RecordsCount);

public static class PaginatorExtensions
{
    public static PaginatedResult<TResult> Paginate<T, TResult>(this IQueryable<T> query, int rowsPerPage, int page,
        Func<T, TResult> selector)
    {
        var recordsCount = query.Count();
        var rows = query.Skip((page - 1) * rowsPerPage).Take(rowsPerPage).AsEnumerable().Select(selector).ToList();
        return new PaginatedResult<TResult>(rows, page, (recordsCount + rowsPerPage - 1) / rowsPerPage, recordsCount);
    }
}
