// Stand-in for Sellerix.JqGrid.
namespace Sellerix.JqGrid;

[AttributeUsage(AttributeTargets.Property)]
public class GridDataAttribute : Attribute
{
    public bool Key { get; set; }
    public bool CanSearch { get; set; }
    public bool CanSort { get; set; }
}
