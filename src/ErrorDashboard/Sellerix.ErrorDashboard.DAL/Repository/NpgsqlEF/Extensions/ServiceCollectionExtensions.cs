/*
 * Registers the data layer as scoped services: the Npgsql context on the "ErrorDashboard"
 * connection string, the ErrorLog repository and the unit of work.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.ErrorDashboard.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.ErrorDashboard.DAL.Repository.NpgsqlEF.Extensions;

public static class ServiceCollectionExtensions
{
    public static void AddErrorDashboardDal(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddDbContext<NpgsqlEFContext>(options =>
            options.UseNpgsql(configuration.GetConnectionString("ErrorDashboard")));
        services.AddScoped<IErrorLogRepository, ErrorLogRepository>();
        // Maps the interface to the scoped context itself, so within one scope the repository and
        // SaveChangesAsync share one instance.
        services.AddScoped<IErrorDashboardUnitOfWork>(provider => provider.GetRequiredService<NpgsqlEFContext>());
    }
}
