namespace jalvoTra
{
    /// <summary>
    /// Deletes the item chosen in a load dialog (a DataRowView of its list); true when it was
    /// deleted, so the dialog drops it from the list.
    /// </summary>
    public delegate bool ItemDeleteAction(object selectedItem);
}
