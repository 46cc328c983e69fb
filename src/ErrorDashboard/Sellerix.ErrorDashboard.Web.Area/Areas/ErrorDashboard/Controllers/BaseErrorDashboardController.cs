/*
 * Gives the area's controllers a shared base that puts them in the ErrorDashboard area and passes
 * the injected user manager on to BaseController.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Sellerix.Authorization.Web.DAL.Models.Core;
using Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Controllers;

namespace Sellerix.ErrorDashboard.Web.Area.Areas.ErrorDashboard.Controllers;

[Area("ErrorDashboard")]
public class BaseErrorDashboardController : BaseController
{
    public BaseErrorDashboardController(UserManager<ApplicationUser> userManager) 
        : base(userManager) { }
}
