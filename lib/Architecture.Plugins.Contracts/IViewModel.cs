using System;

namespace Architecture.Plugins.Contracts
{
    /// <summary>
    /// A view model as its hosting view or form sees it: messages for the user come out through
    /// UserNotificationHandler, a search term goes in through SetSearch.
    /// </summary>
    public interface IViewModel
    {
        /// <summary>
        /// Raised with a text to show the user, for example in a message box.
        /// </summary>
        event Action<string> UserNotificationHandler;

        /// <summary>
        /// What closes the hosting window.
        /// </summary>
        Action onClose { set; }

        void SetSearch(string searchTerm);
    }
}
