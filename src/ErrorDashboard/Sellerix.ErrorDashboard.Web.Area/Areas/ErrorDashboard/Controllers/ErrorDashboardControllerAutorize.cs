/*
 * Supplies the role names that a custom authorization attribute, tagged with the ErrorDashboard
 * area, works with.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Sellerix.BaseCommon.Web.Area.Areas.BaseCommon;


namespace Sellerix.ErrorDashboard.Web.Area.Areas.ErrorDashboard.Controllers
{

    [Area("ErrorDashboard")]
    public class ErrorDashboardControllerAutorize : CustomAuthorizeAttribute
    {
        /// <summary>
        /// Each read builds a new list holding the view role.
        /// </summary>
        protected override IEnumerable<string> DefaultRoles => new List<string>
        {
            "ErrorDashboardView"

        };

        /// <summary>
        /// Kept separate from the default roles and holds the edit role.
        /// </summary>
        protected override IEnumerable<string> CustomRoles => new List<string>
        {
            "ErrorDashboardEdit"
        };
    }
}
