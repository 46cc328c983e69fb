// Stand-in for Sellerix.BaseCommon.Web.Area.
using Microsoft.AspNetCore.Authorization;

namespace Sellerix.BaseCommon.Web.Area.Areas.BaseCommon;

public abstract class CustomAuthorizeAttribute : AuthorizeAttribute
{
    protected CustomAuthorizeAttribute()
    {
        Roles = string.Join(",", DefaultRoles.Concat(CustomRoles));
    }

    protected abstract IEnumerable<string> DefaultRoles { get; }

    protected abstract IEnumerable<string> CustomRoles { get; }
}
