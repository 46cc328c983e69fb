/*
 * Holds the two role names that separate viewing the error dashboard from editing it.
 */
namespace Sellerix.ErrorDashboard.Web.Area.Areas.ErrorDashboard.Common
{
    public static class Constants
    {
        public const string ViewRole = "ErrorDashboardView";
        public const string EditRole = "ErrorDashboardEdit";
    }
}
