using Caliburn.Micro;
using IdentityService.DTO;
using WPFDialogs.DialogResults;

namespace PersonalAccessTokens.ViewModels.Dialogs
{
    /// <summary>
    /// Asks for the number of days the regenerated token stays valid.
    /// </summary>
    public class RegenerateTokenDialogViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        private DialogResult<int> result;
        private PersonalAccessTokenDTO token;
        private int expirationDays = 1;

        public RegenerateTokenDialogViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }

        /// <summary>
        /// The token being regenerated, when the caller gives one.
        /// </summary>
        public PersonalAccessTokenDTO Token
        {
            get => token;
            set { token = value; NotifyOfPropertyChange(() => Token); }
        }

        /// <summary>
        /// The new lifetime in days; like a new token, it starts at one day.
        /// </summary>
        public int ExpirationDays
        {
            get => expirationDays;
            set { expirationDays = value; NotifyOfPropertyChange(() => ExpirationDays); }
        }

        public void Ok()
        {
            result = new DialogResult<int>(System.Windows.Forms.DialogResult.OK, ExpirationDays);
            this.TryClose(true);
        }

        public void Cancel()
        {
            this.TryClose(false);
        }

        public DialogResult<int> Show(PersonalAccessTokenDTO tokenDTO)
        {
            Token = tokenDTO;

            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.Title = "Regenerate token";

            // ShowDialog blocks until the window closes; only Ok sets the result.
            windowManager.ShowDialog(this, null, settings);
            return result;
        }
    }
}
