/*
 * EF Core context over ErrorLogs that is also the unit of work, so saving runs on the same
 * instance that tracks the repository's changes.
 */
using Microsoft.EntityFrameworkCore;
using Sellerix.ErrorDashboard.DAL.Models;

namespace Sellerix.ErrorDashboard.DAL.Repository.NpgsqlEF.DBHelpers;

public class NpgsqlEFContext : DbContext, IErrorDashboardUnitOfWork
{
    public NpgsqlEFContext(DbContextOptions<NpgsqlEFContext> options) : base(options) { }

    public DbSet<ErrorLog> ErrorLogs => Set<ErrorLog>();
}
