/*
 * Registers the ErrorDashboard area's services by passing the service collection and configuration
 * to the data-access extension; the environment name goes unused.
 */
using Sellerix.AreasConfiguration.Web.Startup;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.ErrorDashboard.DAL.Repository.NpgsqlEF.Extensions;

namespace Sellerix.ErrorDashboard.Web.Area.Areas.ErrorDashboard.Startup
{
    public class ErrorDashboardAreaConfigureServices : IAreaConfigureServices
    {
        public void ConfigureServices(IServiceCollection services,
                                      IConfiguration configuration,
                                      string environmentName)
        {
            services.AddErrorDashboardDal(configuration);
        }
    }
}
