/*
 * Names the two status values a log can carry as bytes; zero names neither of them.
 */
namespace Sellerix.ErrorDashboard.Base.Enums;

public enum ErrorStatus : byte
{
    Unresolved = 1,
    Resolved = 2
}
