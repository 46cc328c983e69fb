/*
 * Serves the error log dashboard pages. Index renders a grid shell with the total row count and
 * points it at List, which returns pages of log rows as jqGrid JSON. Details and the GET Edit load
 * one log by id and go back to Index when it is missing, while the POST Edit writes back only the
 * status. The delete actions load matching rows through the repository, remove them and save
 * through the unit of work, but ClearAll deletes directly through the EF context.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Sellerix.Authorization.Web.DAL.Models.Core;
using Sellerix.ErrorDashboard.Base.Enums;
using Sellerix.ErrorDashboard.DAL.Models;
using Sellerix.ErrorDashboard.DAL.Repository;
using Sellerix.ErrorDashboard.DAL.Repository.Base;
using Sellerix.ErrorDashboard.DAL.Repository.NpgsqlEF.DBHelpers;
using Sellerix.ErrorDashboard.Web.Area.Areas.ErrorDashboard.Common.Interfaces;
using Sellerix.ErrorDashboard.Web.Area.Areas.ErrorDashboard.Models;
using Sellerix.JqGrid.Extensions;
using Sellerix.JqGrid.Models;
using Sellerix.JqGrid.Models.Grid;
using Sellerix.Paginator;

namespace Sellerix.ErrorDashboard.Web.Area.Areas.ErrorDashboard.Controllers;

[ErrorDashboardControllerAuthorize]
public class ErrorDashboardController : BaseErrorDashboardController
{
    private readonly IErrorLogRepository _errorLogRepository;
    private readonly IErrorDashboardUnitOfWork _errorDashboardUnitOfWork;
    private readonly ICustomCodesHelper _customCodesHelper;
    /// <summary>
    /// Used only by ClearAll, for a set-based delete that goes around the repository and unit of
    /// work.
    /// </summary>
    private readonly NpgsqlEFContext _npgsqlEFContext;

    public ErrorDashboardController(UserManager<ApplicationUser> userManager,
        IErrorLogRepository errorLogRepository,
        IErrorDashboardUnitOfWork errorDashboardUnitOfWork,
        ICustomCodesHelper customCodesHelper,
        NpgsqlEFContext npgsqlEFContext)
        : base(userManager)
    {
        _errorLogRepository = errorLogRepository;
        _errorDashboardUnitOfWork = errorDashboardUnitOfWork;
        _customCodesHelper = customCodesHelper;
        _npgsqlEFContext = npgsqlEFContext;
    }

    [HttpGet]
    public async Task<IActionResult> Index(int? page, CancellationToken cancellationToken)
    {
        // The count of all logs lets the grid size its pager before List is called for the rows
        // themselves.
        var errorLoggsCount = await _errorLogRepository.CountAsync(cancellationToken);
        var model = new JqWebGridModel<ErrorLoggsModel>("jqGridErrors", Url.Action(nameof(List))!, page,
            errorLoggsCount);

        return View(model);
    }
    
    [HttpGet]
    public JsonResult List(GridSettings grid)
    {
        // Rows are read without tracking because they are only mapped to view models. Time,
        // descending, is passed to GridQuery with the grid settings as the sort. Paginate then
        // maps only the requested page of RowsPerPage rows.
        var result = _errorLogRepository.Query().AsNoTracking().GridQuery(grid, "Time", ListSortDirection.Descending)
            .Paginate(grid.RowsPerPage, grid.Page, x =>
            {
                // List rows pass true for the flag that Details and Edit pass as false.
                return new ErrorLoggsModel(_customCodesHelper, x.Id, x.OperationCode, x.ErrorCode, x.Message, x.Time,
                    x.Status, x.AppName, true, x.InstanceId);
            });

        return this.JqGridJsonResult(result);
    }

    public async Task<ActionResult> Details(Guid id, CancellationToken cancellationToken)
    {
        var errorLog = await _errorLogRepository.FindAsync(id, false, cancellationToken);
        // A missing id sends the user back to the list instead of returning a not-found result.
        if (errorLog == null)
        {
            return RedirectToAction(nameof(Index));
        }

        var errorLoggsModel = new ErrorLoggsModel(_customCodesHelper, errorLog.Id, errorLog.OperationCode,
            errorLog.ErrorCode, errorLog.Message, errorLog.Time,
            errorLog.Status, errorLog.AppName, false, errorLog.InstanceId);

        return View(errorLoggsModel);
    }

    //
    // GET: /Edit/5

    [HttpGet]
    public async Task<ActionResult> Edit(
        [Bind(Prefix = "id")] Guid id, CancellationToken cancellationToken)
    {
        var errorLog = await _errorLogRepository.FindAsync(id, false, cancellationToken);
        if (errorLog == null)
        {
            return RedirectToAction(nameof(Index));
        }

        // Builds the same model as Details, so the edit view starts from the stored values.
        var errorLoggsModel = new ErrorLoggsModel(_customCodesHelper, errorLog.Id, errorLog.OperationCode,
            errorLog.ErrorCode, errorLog.Message, errorLog.Time,
            errorLog.Status, errorLog.AppName, false, errorLog.InstanceId);

        return View(errorLoggsModel);
    }

    //
    // POST: /Edit/5
    [HttpPost]
    public async Task<ActionResult> Edit(IFormCollection collection, CancellationToken cancellationToken)
    {
        try
        {
            // The helper is passed in so the bound model can format codes. TryUpdateModelAsync
            // then fills the model from the posted form, including the Id and Status read below.
            var errorLoggsModel = new ErrorLoggsModel(_customCodesHelper);

            if (await TryUpdateModelAsync(errorLoggsModel))
            {
                var errorLog = await _errorLogRepository.FindAsync(errorLoggsModel.Id, false, cancellationToken);

                if (errorLog != null)
                {
                    // Only Status is copied onto the stored entity, and other posted fields are
                    // ignored. An unknown Id saves nothing but still redirects to Index.
                    errorLog.Update(status: (byte)errorLoggsModel.Status);

                    await _errorDashboardUnitOfWork.SaveChangesAsync(cancellationToken);
                }
            }

            return RedirectToAction(nameof(Index));
        }
        catch
        {
            // Any exception during binding, lookup or save becomes a problem-details response
            // instead of the redirect.
            return Problem();
        }
    }

    [HttpPost, ValidateAntiForgeryToken]
    public async Task<ActionResult> DeleteByMessage(string message, CancellationToken cancellationToken)
    {
        //Предварительно необходимо провести сокращение длины [Message] типа nvarchar(MAX) возможна конвертация в [Message] типа nvarchar(50)
        var message50 = message.Length > 50 ? message.Substring(0, 50) : message;
        // Example: a 120-character message is searched by its first 50 characters, and a message
        // of 50 characters or fewer is used as is.
        var list = await _errorLogRepository.GetByMessageAsync(message50, cancellationToken);

        _errorLogRepository.Remove(list);
        await _errorDashboardUnitOfWork.SaveChangesAsync(cancellationToken);

        return RedirectToAction(nameof(Index));
    }

    [HttpPost, ValidateAntiForgeryToken]
    public async Task<ActionResult> DeleteByErrorCode(short errorCode, CancellationToken cancellationToken)
    {
        // Uses the same load, remove and save order as DeleteByMessage, keyed on the error code.
        var list = await _errorLogRepository.GetByErrorCodeAsync(errorCode, cancellationToken);
        _errorLogRepository.Remove(list);
        await _errorDashboardUnitOfWork.SaveChangesAsync(cancellationToken);
        return RedirectToAction(nameof(Index));
    }

    [HttpPost, ValidateAntiForgeryToken]
    public async Task<ActionResult> DeleteByOperationCode(byte operationCode, CancellationToken cancellationToken)
    {
        // Keyed on the operation code byte instead.
        var list = await _errorLogRepository.GetByOperationCodeAsync(operationCode, cancellationToken);
        _errorLogRepository.Remove(list);
        await _errorDashboardUnitOfWork.SaveChangesAsync(cancellationToken);
        return RedirectToAction(nameof(Index));
    }

    [HttpPost, ValidateAntiForgeryToken]
    public ActionResult ClearAll()
    {
        // ExecuteDelete sends one DELETE for every row at once, without loading rows or waiting
        // for SaveChanges, so it runs apart from any pending unit-of-work changes.
        _npgsqlEFContext.ErrorLogs.ExecuteDelete();
        return RedirectToAction(nameof(Index));
    }

    public async Task<int> GetUnresolvedErrors(CancellationToken cancellationToken)
    {
        // Counts logs whose stored status byte equals Unresolved on an untracked query, and
        // returns the bare number instead of a view.
        return await _errorLogRepository.GetAsNoTracking().Where(x => x.Status == (byte)ErrorStatus.Unresolved)
            .CountAsync(cancellationToken);
    }
}
