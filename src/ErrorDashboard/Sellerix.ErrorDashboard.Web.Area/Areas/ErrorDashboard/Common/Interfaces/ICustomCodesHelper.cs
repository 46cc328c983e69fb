/*
 * Declares how numeric error and operation codes are turned into display strings.
 */
namespace Sellerix.ErrorDashboard.Web.Area.Areas.ErrorDashboard.Common.Interfaces;

public interface ICustomCodesHelper
{
    string ConvertToCustomErorrCode(short customErorrCode);
    string ConvertToCustomOperationCode(byte customOperationCode);
}
