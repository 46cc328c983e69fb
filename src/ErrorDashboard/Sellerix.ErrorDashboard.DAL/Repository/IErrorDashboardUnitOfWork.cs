/*
 * Lets callers commit pending changes; NpgsqlEFContext fulfils it with DbContext's own
 * SaveChangesAsync.
 */
namespace Sellerix.ErrorDashboard.DAL.Repository;

public interface IErrorDashboardUnitOfWork
{
    Task<int> SaveChangesAsync(CancellationToken cancellationToken);
}
