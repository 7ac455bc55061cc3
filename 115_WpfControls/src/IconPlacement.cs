/// <summary>
/// Selects whether an icon goes left or right; the default value 0 is Left.
/// </summary>
public enum IconPlacement
{
    Left = 0,
    Right = 1,
}
