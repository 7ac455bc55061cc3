namespace BulkMailing.ViewModels
{
    /// <summary>
    /// Marks the screens that the bulk mailing root view model can show as its active view.
    /// </summary>
    public interface IBaseViewModel
    {
    }
}
