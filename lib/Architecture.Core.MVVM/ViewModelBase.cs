using System;
using Architecture.Contracts;
using Architecture.Plugins.Contracts;
using Translation.Services.Client;

namespace Architecture.Core.MVVM
{
    /// <summary>
    /// Base of the OCH view models: MvvmLight's property notification, the program's common info,
    /// and the IViewModel side its hosting view talks to.
    /// </summary>
    public abstract class ViewModelBase : GalaSoft.MvvmLight.ViewModelBase, IViewModel
    {
        /// <summary>
        /// Design-time construction: no common info.
        /// </summary>
        protected ViewModelBase()
        {
        }

        /// <summary>
        /// The translator is taken with the other services; no view model translates through it.
        /// </summary>
        protected ViewModelBase(ICommonInfo commonInfo, ITranslationClient translator)
        {
            CommonInfo = commonInfo;
        }

        protected ICommonInfo CommonInfo { get; }

        public event Action<string> UserNotificationHandler;

        public Action onClose { get; set; }

        /// <summary>
        /// A view model without a search ignores the term.
        /// </summary>
        public virtual void SetSearch(string searchTerm)
        {
        }

        /// <summary>
        /// Hands the text to whoever shows it to the user; with no one listening it is dropped.
        /// </summary>
        protected void SendNotification(string text)
        {
            UserNotificationHandler?.Invoke(text);
        }
    }
}
