// Stand-in for Sellerix.Authorization.Web.DAL.
using Microsoft.AspNetCore.Identity;

namespace Sellerix.Authorization.Web.DAL.Models.Core;

public class ApplicationUser : IdentityUser
{
}
