namespace CustomerContracts.Layout
{
    /// <summary>
    /// An entry of the column chooser list; the list is sorted by its Header.
    /// </summary>
    public class RadGridViewColumnModel
    {
        public object Header { get; set; }
    }
}
