namespace CompanyLocationNumber.Enums;

/// <summary>
/// Kind of a pending edit of a location's numbers, held until the view model saves it.
/// </summary>
public enum State
{
    Added,
    Removed
}
