/*
 * Adds lookups that each return every ErrorLog matching one value: the first 50 message
 * characters, the error code or the operation code.
 */
using Sellerix.ErrorDashboard.DAL.Models;
using Sellerix.ErrorDashboard.DAL.Repository.Base;

namespace Sellerix.ErrorDashboard.DAL.Repository;

public interface IErrorLogRepository : IRepository<ErrorLog>
{
    Task<List<ErrorLog>> GetByMessageAsync(string message, CancellationToken cancellationToken);
    Task<List<ErrorLog>> GetByErrorCodeAsync(short errorCode, CancellationToken cancellationToken);
    Task<List<ErrorLog>> GetByOperationCodeAsync(byte operationCode, CancellationToken cancellationToken);
}
