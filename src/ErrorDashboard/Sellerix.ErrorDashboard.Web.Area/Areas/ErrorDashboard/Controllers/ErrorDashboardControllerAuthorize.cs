/*
 * Supplies role names for an authorization attribute tied to the ErrorDashboard area: a view role
 * as the default set and an edit role as the custom set.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Sellerix.Authorization.Web.DAL.Models.Core;
using Sellerix.BaseCommon.Web.Area.Areas.BaseCommon;

namespace Sellerix.ErrorDashboard.Web.Area.Areas.ErrorDashboard.Controllers;

[Area("ErrorDashboard")]
public class ErrorDashboardControllerAuthorize : CustomAuthorizeAttribute
{
    protected override IEnumerable<string> DefaultRoles
    {
        get
        {
            // A new list is built on each read, so no caller shares it with another.
            return new List<string> { "ErrorDashboardView" };
        }
    }
    
    protected override IEnumerable<string> CustomRoles
    {
        get
        {
            return new List<string> { "ErrorDashboardEdit" };
        }
    }
}
