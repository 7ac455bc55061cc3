namespace WpfControls.Layout
{
    /// <summary>
    /// Interface for views that support translation/localization.
    /// </summary>
    public interface ITranslateView
    {
        /// <summary>
        /// Re-applies translated texts to the view on demand.
        /// </summary>
        void TranslateNow();
    }
}
