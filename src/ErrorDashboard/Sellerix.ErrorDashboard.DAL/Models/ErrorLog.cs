/*
 * Maps one ErrorLogs row. The setters are private, so outside this class only Update, which
 * changes Status alone, can alter a loaded log, and the change reaches the database only if the
 * context tracks that entity.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Sellerix.ErrorDashboard.DAL.Models;

public class ErrorLog
{
    public Guid Id { get; private set; }
    public byte OperationCode { get; private set; }
    public short ErrorCode { get; private set; }
    public string? Message { get; private set; }
    [Column(TypeName = "timestamp without time zone")]
    public DateTime Time { get; private set; }
    public byte Status { get; private set; }
    public string? AppName { get; private set; }
    public string? InstanceId { get; private set; }

    public void Update(byte status)
    {
        Status = status;
    }
}
