/*
 * Integration tests that start the whole host in process against a local PostgreSQL database, sign
 * in through the host's /login endpoint and drive the ErrorDashboard area over HTTP. Start sets
 * the connection string and drops the database before the shared factory is built. Seed clears the
 * table and writes rows with raw SQL, and the tests then check HTML pages, the JSON list or the
 * table itself through Query. All tests share one host and one table, and they rely on xUnit
 * running the tests of one class one at a time.
 */
using System.Net;
using System.Text.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.ErrorDashboard.DAL.Repository.NpgsqlEF.DBHelpers;
using Xunit;

namespace Sellerix.ErrorDashboard.Tests;

public class ErrorDashboardTests
{
    private const string Url = "/ErrorDashboard/ErrorDashboard";
    /// <summary>
    /// This field is static, so one host and one database serve every test in the class; it is
    /// built when the class is first used.
    /// </summary>
    private static readonly WebApplicationFactory<Program> Host = Start();

    private static WebApplicationFactory<Program> Start()
    {
        const string connectionString = "Host=localhost;Database=errordashboard_tests;Username=postgres;Password=postgres";
        // This must be set before the factory builds the host, which reads
        // ConnectionStrings:ErrorDashboard; in environment variables the double underscore stands
        // for the colon.
        Environment.SetEnvironmentVariable("ConnectionStrings__ErrorDashboard", connectionString);
        // Dropping the database gives each run a fresh start. The factory builds the host only
        // later, when CreateClient or Services is first used.
        new NpgsqlEFContext(new DbContextOptionsBuilder<NpgsqlEFContext>().UseNpgsql(connectionString).Options)
            .Database.EnsureDeleted();
        return new WebApplicationFactory<Program>();
    }

    /// <summary>
    /// Each call makes a new client whose cookies keep the sign-in from /login, so the request runs
    /// as admin with the given comma-separated roles. Redirects are off, so a test can read the
    /// Location header.
    /// </summary>
    private async Task<HttpResponseMessage> Send(string path, string roles = "ErrorDashboardView",
        Dictionary<string, string>? form = null)
    {
        var client = Host.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        await client.GetAsync($"/login?name=admin&roles={roles}");
        if (form == null)
        {
            return await client.GetAsync(Url + path);
        }
        // The antiforgery token is cut from the hidden input on the index page: it is the text
        // after the first Token" type="hidden" value=" up to the next quote. Loading that page
        // with the same client also sets the cookie that the token pairs with. The caller's
        // dictionary gains this field.
        form["__RequestVerificationToken"] = (await client.GetStringAsync(Url))
            .Split("Token\" type=\"hidden\" value=\"")[1].Split('"')[0];
        return await client.PostAsync(Url + path, new FormUrlEncodedContent(form));
    }

    private async Task<string> Page(string path) => await (await Send(path)).Content.ReadAsStringAsync();

    /// <summary>
    /// Passes only when the response redirects to exactly the index URL; a response that is not a
    /// redirect has no Location header and fails.
    /// </summary>
    private async Task AssertRedirectsToIndex(string path, Dictionary<string, string>? form = null) =>
        Assert.Equal(Url, (await Send(path, form: form)).Headers.Location?.OriginalString);

    /// <summary>
    /// Each call takes a fresh scope and so a fresh context, so it reads what the requests
    /// committed rather than copies tracked earlier.
    /// </summary>
    private async Task<T> Query<T>(Func<NpgsqlEFContext, Task<T>> query)
    {
        using var scope = Host.Services.CreateScope();
        return await query(scope.ServiceProvider.GetRequiredService<NpgsqlEFContext>());
    }

    /// <summary>Empties the table, then stores the logs, each an hour older than the one before.</summary>
    private Task<Guid[]> Seed(params (byte OperationCode, short ErrorCode, string Message, byte Status)[] logs) =>
        Query(async context =>
        {
            // Runs DELETE at once, without loading or tracking any rows.
            await context.ErrorLogs.ExecuteDeleteAsync();
            var ids = logs.Select(_ => Guid.NewGuid()).ToArray();
            foreach (var (log, i) in logs.Select((log, i) => (log, i)))
            {
                // The positional INSERT fills the first six columns in migration order and leaves
                // AppName and InstanceId null; the interpolated values are sent as SQL parameters.
                // Row i is i hours older than row 0, so three logs get times T, T-1h and T-2h, and
                // the first log is the newest.
                await context.Database.ExecuteSqlAsync($"""
                    INSERT INTO "ErrorLogs" VALUES ({ids[i]}, {log.OperationCode}, {log.ErrorCode}, {log.Message},
                        TIMESTAMP '2026-12-01' - make_interval(hours => {i}), {log.Status})
                    """);
            }
            return ids;
        });

    /// <summary>
    /// Returns "total page records" first, then the named camelCase column of each row in order.
    /// For example, 3 records at 2 rows per page give "2 1 3".
    /// </summary>
    private async Task<string[]> List(string query, string column)
    {
        var list = JsonDocument.Parse(await Page($"/List?{query}")).RootElement;
        return list.GetProperty("rows").EnumerateArray().Select(row => row.GetProperty(column).ToString())
            .Prepend($"{list.GetProperty("total")} {list.GetProperty("page")} {list.GetProperty("records")}").ToArray();
    }

    [Fact]
    public async Task Start_AppliesTheMigrations()
    {
        // Reading Host.Services starts the host. The test passes only if, by then, every migration
        // in the assembly is recorded in the database's migration history.
        Assert.Empty(await Query(context => context.Database.GetPendingMigrationsAsync()));
    }

    [Fact]
    public async Task Access_ChallengesStrangersAndForbidsOtherRoles()
    {
        // A client without a cookie is sent to /login. A signed-in user without a dashboard role
        // gets 403, because the host turns the access-denied redirect into that status.
        // ErrorDashboardEdit on its own is let in.
        var stranger = Host.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        Assert.Equal("/login", (await stranger.GetAsync(Url)).Headers.Location?.AbsolutePath);
        Assert.Equal(HttpStatusCode.Forbidden, (await Send("", "Other")).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await Send("", "ErrorDashboardEdit")).StatusCode);
    }

    [Fact]
    public async Task Index_ShowsTheGrid()
    {
        await Seed((1, 1, "a", 1), (1, 1, "b", 1));
        var page = await Page("");
        Assert.Contains("<title>Error Logs</title>", page);
        Assert.Contains("Records: 2", page);
        Assert.Contains($"'{Url}/List?'", page);
    }

    [Fact]
    public async Task List_GivesOnePageNewestFirstWithNamesAndLinks()
    {
        // Seed order makes "new" the newest log, so the default sort lists it first. Error code 99
        // has no name in the host's enum, so enum ToString gives "99". Index 2 of links is the
        // second row after the header, the "old" log, hence ids[1].
        var ids = await Seed((1, 2, "new", 1), (2, 99, "old", 1), (3, 1, "oldest", 1));
        Assert.Equal(["2 1 3", "new", "old"], await List("page=1&rows=2", "message"));
        Assert.Equal(["1 1 3", "Import", "Export", "Sync"], await List("", "operationCodeStr"));
        Assert.Equal(["1 1 3", "NotFound", "99", "Timeout"], await List("", "errorCodeStr"));
        Assert.Contains($"{Url}/Details/{ids[1]}\">Details</a>", (await List("", "links"))[2]);
    }

    [Fact]
    public async Task List_SortsSearchesAndCutsLongMessages()
    {
        await Seed((1, 3, new string('x', 257), 1), (1, 1, new string('y', 256), 2), (1, 2, "find me", 1));
        // Without sord the sort is ascending, so error codes 1, 2, 3 give the y, "find me" and x
        // messages. A message search matches on containment, a Status search on equality with "2".
        // Messages longer than 256 characters are cut to 256 plus "...", and one of exactly 256
        // stays whole.
        Assert.Equal(["1 1 3", "1", "2", "3"], await List("sidx=ErrorCode&sord=asc", "errorCode"));
        Assert.Equal(["1 1 1", "find me"], await List("_search=true&searchField=Message&searchString=find", "message"));
        Assert.Equal(["1 1 1", "2"], await List("_search=true&searchField=Status&searchString=2", "status"));
        Assert.Equal(["1 1 3", new string('y', 256), "find me", new string('x', 256) + "..."],
            await List("sidx=ErrorCode", "message"));
    }

    [Fact]
    public async Task Details_ShowsTheWholeLogWithItsLinksOrRedirects()
    {
        // The list cuts this 300-character message, but Details must show all of it. The quote
        // after 50 m's checks that the delete link carries exactly the 50 characters
        // GetByMessageAsync compares.
        var ids = await Seed((2, 3, new string('m', 300), 1));
        var page = await Page($"/Details/{ids[0]}");
        Assert.Contains(new string('m', 300), page);
        Assert.Contains($"/Edit/{ids[0]}", page);
        Assert.Contains($"/DeleteByMessage?message={new string('m', 50)}\"", page);
        await AssertRedirectsToIndex($"/Details/{Guid.NewGuid()}");
    }

    [Fact]
    public async Task Edit_StoresTheNewStatusOrRedirects()
    {
        var ids = await Seed((1, 1, "a", 1));
        // The form preselects the stored status 1 under its enum name; posting Status 2 must
        // redirect and store 2, and an unknown id redirects.
        Assert.Contains("selected=\"selected\" value=\"1\">Unresolved", await Page($"/Edit/{ids[0]}"));
        await AssertRedirectsToIndex("/Edit", new() { ["Id"] = $"{ids[0]}", ["Status"] = "2" });
        Assert.Equal(2, await Query(context => context.ErrorLogs.Select(x => x.Status).SingleAsync()));
        await AssertRedirectsToIndex($"/Edit/{Guid.NewGuid()}");
    }

    /// <summary>"a tail" and "a" share the first 50 characters, "b tail" does not.</summary>
    [Theory]
    [InlineData("/DeleteByMessage?message={start}a-other", "b tail")]
    [InlineData("/DeleteByErrorCode?errorCode=7", "a")]
    [InlineData("/DeleteByOperationCode?operationCode=4", "a,b tail")]
    [InlineData("/ClearAll", "")]
    public async Task Delete_RemovesTheLogsItNames(string path, string kept)
    {
        // The 49-character prefix puts the 50th character at "a", "a" and "b". "{start}a-other"
        // cut to 50 therefore matches the first two logs; error code 7 hits logs 1 and 3, and
        // operation code 4 hits log 1.
        var start = new string('s', 49);
        var url = path.Replace("{start}", start);
        await Seed((4, 7, start + "a tail", 1), (5, 8, start + "a", 1), (5, 7, start + "b tail", 1));
        // A GET to any delete route must answer 405.
        Assert.Equal(HttpStatusCode.MethodNotAllowed, (await Send(url)).StatusCode);
        await AssertRedirectsToIndex(url, new());
        // Removes the prefix from each message left and joins them sorted, such as "a,b tail"; an
        // empty table joins to "".
        Assert.Equal(kept, string.Join(",", await Query(context =>
            context.ErrorLogs.OrderBy(x => x.Message).Select(x => x.Message!.Substring(49)).ToListAsync())));
    }

    [Fact]
    public async Task GetUnresolvedErrors_CountsStatus1Only()
    {
        // Two of the three rows have status 1, and the endpoint's body is the bare count.
        await Seed((1, 1, "a", 1), (1, 1, "b", 2), (1, 1, "c", 1));
        Assert.Equal("2", await Page("/GetUnresolvedErrors"));
    }
}
