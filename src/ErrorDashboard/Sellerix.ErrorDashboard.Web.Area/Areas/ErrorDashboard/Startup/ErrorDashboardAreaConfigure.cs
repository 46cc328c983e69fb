/*
 * Sets up the ErrorDashboard area at startup: it adds no static files, maps one conventional area
 * route, and applies database migrations for the area's data context.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore;
using System;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.AreasConfiguration.Web.Startup;
using Sellerix.ErrorDashboard.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.ErrorDashboard.Web.Area.Areas.ErrorDashboard.Startup
{
    public class ErrorDashboardAreaConfigure: IAreaConfigure
    {
        public void UseStaticFiles(IApplicationBuilder app) { }

        public void UseEndpoints(IApplicationBuilder app)
        {
            app.UseEndpoints(endpointRouteBuilder =>
                {
                    // Action defaults to Index and id is optional, so
                    // /ErrorDashboard/ErrorDashboard reaches that controller's Index.
                    endpointRouteBuilder.MapAreaControllerRoute("ErrorDashboard_default", "ErrorDashboard", "ErrorDashboard/{controller}/{action=Index}/{id?}");
                });
        }

        public void Execute(IApplicationBuilder app)
        {
            // The context is resolved inside its own scope, which is disposed when Execute
            // returns.
            using var serviceScope = app.ApplicationServices.CreateScope();

            var context = serviceScope.ServiceProvider.GetRequiredService<NpgsqlEFContext>();
            // Migrate blocks until pending migrations are applied.
            context.Database.Migrate();
        }
    }
}
