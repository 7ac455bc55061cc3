namespace RoleSystem.ViewModels
{
    /// <summary>
    /// Marks the role system's main screens.
    /// </summary>
    public interface IBaseViewModel
    {
    }
}
