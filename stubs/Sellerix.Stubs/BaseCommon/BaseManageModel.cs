// Stand-in for Sellerix.BaseCommon.Web.Area.
using System.ComponentModel.DataAnnotations;
using Sellerix.JqGrid;

namespace Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Models;

public abstract class BaseManageModel
{
    protected abstract string? EditHref { get; }
    protected abstract string? DetailsHref { get; }
    protected abstract string? DeleteHref { get; }
    protected abstract string? DeleteConfirmHref { get; }
    protected abstract string? DeleteMessage { get; }
    protected abstract string? DuplicateHref { get; }

    [Display(Name = "Actions"), GridData]
    public string? Links => string.Join(" ", new[]
        {
            (EditHref, "Edit"), (DetailsHref, "Details"), (DuplicateHref, "Duplicate"), (DeleteConfirmHref, "Delete"),
            (DeleteHref, "Delete")
        }
        .Where(link => link.Item1 != null)
        .Select(link => $"<a href=\"{link.Item1}\">{link.Item2}</a>"));
}
