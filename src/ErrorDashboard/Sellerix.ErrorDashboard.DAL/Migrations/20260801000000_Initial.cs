/*
 * Creates the ErrorLogs table behind NpgsqlEFContext, and the attributes below tie this migration
 * to that context and give it its id. Only the string columns allow null; the value-type columns
 * are NOT NULL because nullable defaults to false. The column order given here becomes the table's
 * column order, which positional SQL inserts rely on.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sellerix.ErrorDashboard.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.ErrorDashboard.DAL.Migrations;

[DbContext(typeof(NpgsqlEFContext))]
[Migration("20260801000000_Initial")]
public class Initial : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Time must keep the same "timestamp without time zone" type as the Column attribute on
        // ErrorLog.Time, so that the model and the table agree.
        migrationBuilder.CreateTable(
            "ErrorLogs",
            table => new
            {
                Id = table.Column<Guid>(),
                OperationCode = table.Column<byte>(),
                ErrorCode = table.Column<short>(),
                Message = table.Column<string>(nullable: true),
                Time = table.Column<DateTime>(type: "timestamp without time zone"),
                Status = table.Column<byte>(),
                AppName = table.Column<string>(nullable: true),
                InstanceId = table.Column<string>(nullable: true)
            },
            constraints: table => table.PrimaryKey("PK_ErrorLogs", x => x.Id));
    }
}
