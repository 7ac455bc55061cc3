namespace EconomicWPF.Layout
{
    /// <summary>
    /// Row state of a grid row; the lists here are read-only, so freshly loaded rows are only ever
    /// marked Unchanged.
    /// </summary>
    public enum ObjectState
    {
        Unchanged = 0
    }
}
