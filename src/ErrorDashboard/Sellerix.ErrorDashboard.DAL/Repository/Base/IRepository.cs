/*
 * Generic read, count, lookup by Guid id and bulk removal over one entity type; nothing here
 * saves, which is left to IErrorDashboardUnitOfWork.
 */
namespace Sellerix.ErrorDashboard.DAL.Repository.Base;

public interface IRepository<T> where T : class
{
    IQueryable<T> Query();
    IQueryable<T> GetAsNoTracking();
    Task<int> CountAsync(CancellationToken cancellationToken);
    Task<T?> FindAsync(Guid id, bool asNoTracking, CancellationToken cancellationToken);
    void Remove(IEnumerable<T> entities);
}
