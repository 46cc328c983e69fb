/*
 * Runs the ErrorLog lookups as tracked queries through Query(), so their results can be edited or
 * removed and then saved by the same context.
 */
using Microsoft.EntityFrameworkCore;
using Sellerix.ErrorDashboard.DAL.Models;
using Sellerix.ErrorDashboard.DAL.Repository.Base;
using Sellerix.ErrorDashboard.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.ErrorDashboard.DAL.Repository.NpgsqlEF;

public class ErrorLogRepository : Repository<ErrorLog>, IErrorLogRepository
{
    public ErrorLogRepository(NpgsqlEFContext context) : base(context) { }

    /// <summary>
    /// PostgreSQL's substring returns whatever is there when it runs past the end. A message
    /// shorter than 50 characters therefore matches only an argument equal to the whole message,
    /// and a null message never matches.
    /// </summary>
    public Task<List<ErrorLog>> GetByMessageAsync(string message, CancellationToken cancellationToken) =>
        Query().Where(x => x.Message!.Substring(0, 50) == message).ToListAsync(cancellationToken);

    public Task<List<ErrorLog>> GetByErrorCodeAsync(short errorCode, CancellationToken cancellationToken) =>
        Query().Where(x => x.ErrorCode == errorCode).ToListAsync(cancellationToken);

    public Task<List<ErrorLog>> GetByOperationCodeAsync(byte operationCode, CancellationToken cancellationToken) =>
        Query().Where(x => x.OperationCode == operationCode).ToListAsync(cancellationToken);
}
