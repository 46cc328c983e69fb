// Stand-in for Sellerix.BaseCommon.Web.Area.
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Sellerix.Authorization.Web.DAL.Models.Core;

namespace Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Controllers;

public abstract class BaseController : Controller
{
    protected readonly UserManager<ApplicationUser> _userManager;

    protected BaseController(UserManager<ApplicationUser> userManager)
    {
        _userManager = userManager;
    }
}
