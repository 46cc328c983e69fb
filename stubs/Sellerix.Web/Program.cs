// Stand-in for the host web application that loads the ErrorDashboard area: it does the host's part and no more.
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Sellerix.Authorization.Web.DAL.Models.Core;
using Sellerix.ErrorDashboard.Web.Area.Areas.ErrorDashboard.Common.Interfaces;
using Sellerix.ErrorDashboard.Web.Area.Areas.ErrorDashboard.Startup;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllersWithViews();
builder.Services.AddAuthentication("Cookies").AddCookie(options =>
{
    options.LoginPath = "/login";
    options.Events.OnRedirectToAccessDenied = context =>
    {
        context.Response.StatusCode = StatusCodes.Status403Forbidden;
        return Task.CompletedTask;
    };
});
builder.Services.AddDbContext<HostDbContext>(options =>
    options.UseNpgsql(builder.Configuration.GetConnectionString("ErrorDashboard")));
builder.Services.AddIdentityCore<ApplicationUser>().AddEntityFrameworkStores<HostDbContext>();
builder.Services.AddSingleton<ICustomCodesHelper, HostCodesHelper>();
new ErrorDashboardAreaConfigureServices().ConfigureServices(builder.Services, builder.Configuration,
    builder.Environment.EnvironmentName);

var app = builder.Build();
var area = new ErrorDashboardAreaConfigure();
area.Execute(app);
area.UseStaticFiles(app);
app.UseRouting();
app.UseAuthentication();
app.UseAuthorization();
app.MapGet("/login", async (HttpContext context, string name, string? roles, string? returnUrl) =>
{
    var claims = (roles ?? "").Split(',').Select(role => new Claim(ClaimTypes.Role, role))
        .Append(new Claim(ClaimTypes.Name, name));
    await context.SignInAsync(new ClaimsPrincipal(new ClaimsIdentity(claims, "Cookies")));
    return Results.LocalRedirect(returnUrl ?? "/ErrorDashboard/ErrorDashboard");
});
area.UseEndpoints(app);
app.MapDefaultControllerRoute();
app.Run();

public class HostDbContext : IdentityDbContext<ApplicationUser>
{
    public HostDbContext(DbContextOptions<HostDbContext> options) : base(options) { }
}

public enum HostOperationCode : byte { Import = 1, Export = 2, Sync = 3 }

public enum HostErrorCode : short { Timeout = 1, NotFound = 2, Invalid = 3 }

public class HostCodesHelper : ICustomCodesHelper
{
    public string ConvertToCustomErorrCode(short customErorrCode) => ((HostErrorCode)customErorrCode).ToString();

    public string ConvertToCustomOperationCode(byte customOperationCode) => ((HostOperationCode)customOperationCode).ToString();
}

public class HomeController : Controller
{
    public IActionResult Index() => Content("<a href=\"/ErrorDashboard/ErrorDashboard\">Error Logs</a>", "text/html");
}
