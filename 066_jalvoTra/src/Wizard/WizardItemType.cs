namespace jalvoTra.Wizard
{
    /// <summary>
    /// The kind of a wizard item (how the item is shown), as stored with the wizard's definition.
    /// No code of the program names a kind yet; the stored numbers pass through as they are.
    /// </summary>
    public enum WizardItemType
    {
    }
}
