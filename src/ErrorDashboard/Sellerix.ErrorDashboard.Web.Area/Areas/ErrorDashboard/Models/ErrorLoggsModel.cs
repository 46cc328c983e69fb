/*
 * Holds one error log entry for a grid-based dashboard table, with attributes marking which
 * columns can be searched and sorted, and Time as the grid key. The numeric operation and error
 * codes are turned into readable names on every read through the injected codes helper, which
 * gives an empty string when the helper returns null. The full constructor fills each field from
 * raw values, casting the status byte to ErrorStatus and shortening long messages on request. The
 * link overrides point edit and details at the entry's Id and return null for delete,
 * delete-confirm, delete-message and duplicate.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Sellerix.ErrorDashboard.Base.Enums;
using Sellerix.ErrorDashboard.Web.Area.Areas.ErrorDashboard.Common.Interfaces;
using Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Models;
using Sellerix.JqGrid;

namespace Sellerix.ErrorDashboard.Web.Area.Areas.ErrorDashboard.Models;

public class ErrorLoggsModel:BaseManageModel
{
    /// <summary>
    /// Both constructors set this helper and nothing replaces it, so the two name properties can
    /// call it on every read.
    /// </summary>
    private readonly ICustomCodesHelper _customCodesHelper;

    public Guid Id { get; set; }
    
    [GridData(Key = true, CanSearch = true, CanSort = true)]
    public DateTime Time { get; set; }
    
    [Display(Name = "Operation Code"), 
     GridData(CanSearch = true, CanSort = true)]
    public byte OperationCode { get; set; }

    [Display(Name = "Operation Name"), 
     GridData(CanSearch = true, CanSort = true)]
    public string? OperationCodeStr => _customCodesHelper.ConvertToCustomOperationCode(OperationCode)??"";
    
    [Display(Name = "Error Code"), 
     GridData(CanSearch = true, CanSort = true)]
    public short ErrorCode { get; set; }
    
    [Display(Name = "Error Name"), 
     GridData(CanSearch = true, CanSort = true)]
    public string? ErrorCodeStr => _customCodesHelper.ConvertToCustomErorrCode(ErrorCode)??"";
    
    [GridData(CanSearch = true, CanSort = true)]
    public string? Message { get; set; }
    
    [GridData(CanSearch = true, CanSort = true)]
    public ErrorStatus Status { get; set; }
    
    public string? AppName { get; set; }
    
    public string? InstanceId {get; set; }
    
    /// <summary>
    /// Id goes in the last path segment, which fills the optional id of the area route.
    /// </summary>
    protected override string? EditHref => $"/ErrorDashboard/ErrorDashboard/Edit/{this.Id}";
    protected override string? DetailsHref => $"/ErrorDashboard/ErrorDashboard/Details/{this.Id}";
    protected override string? DeleteHref => null;
    protected override string? DeleteConfirmHref => null;
    protected override string? DeleteMessage => null;
    protected override string? DuplicateHref => null;

    public ErrorLoggsModel(ICustomCodesHelper customCodesHelper)
    {
        this._customCodesHelper = customCodesHelper;
    }
    
    public ErrorLoggsModel(ICustomCodesHelper customCodesHelper,
                           Guid id,
                           byte operationCode,
                           short errorCode,
                           string? message,
                           DateTime time,
                           byte status,
                           string? appName,
                           bool truncateMessage,
                           string? instanceId)
    :this(customCodesHelper)
    {
        this.Id = id;
        this.OperationCode = operationCode;
        this.ErrorCode = errorCode;
        // Long messages are cut only when truncateMessage is set; 257 or more characters become the first
        // 256 plus "...", so 300 become 259. A null message stays null.
        this.Message = (truncateMessage && message?.Length >= 257)?String.Concat(message[..256], "..."):message;
        this.Time = time;
        // Any byte is cast as is, so a value with no named ErrorStatus member is kept as its bare
        // number.
        this.Status = (ErrorStatus)status;
        this.AppName = appName;
        this.InstanceId = instanceId;
    }
}
