/*
 * Replaces the button captions of Telerik message boxes while an instance is alive. The
 * constructor installs the instance as the global RadMessageLocalizationProvider and remembers the
 * previous provider, and Dispose puts that provider back. A using block around RadMessageBox calls
 * therefore limits the custom captions to those calls. Nested instances must be disposed in
 * reverse order, or an outer Dispose would restore the wrong provider.
 */
using System;
using Telerik.WinControls;
using Telerik.WinControls.Localization;

namespace jalvoTra.Classes
{
    public class CustomRadMessageLocalizationProvider : ErpRadMessageLocalizationProvider, IDisposable
    {
        /// <summary>
        /// Each caption property is optional; a null or whitespace value falls back to the base
        /// translation for that button.
        /// </summary>
        public string OkButtonText { get; set; }

        public string CancelButtonText { get; set; }

        public string AbortButtonText { get; set; }

        public string IgnoreButtonText { get; set; }

        public string YesButtonText { get; set; }

        public string NoButtonText { get; set; }

        public string RetryButtonText { get; set; }

        /// <summary>
        /// The provider that was current at construction; Dispose restores it globally.
        /// </summary>
        private RadMessageLocalizationProvider _currentProvider;

        public CustomRadMessageLocalizationProvider()
        {
            _currentProvider = LocalizationProvider<RadMessageLocalizationProvider>.CurrentProvider;
            // This takes effect for every message box shown anywhere until Dispose runs.
            LocalizationProvider<RadMessageLocalizationProvider>.CurrentProvider = this;
        }

        /// <summary>
        /// Ids are matched exactly and are case-sensitive; any id other than the seven button names
        /// goes to the base provider unchanged.
        /// </summary>
        public override string GetLocalizedString(string id)
        {
            switch (id)
            {
                case "OK":
                    return string.IsNullOrWhiteSpace(OkButtonText) ? base.GetLocalizedString(id) : OkButtonText;
                case "Cancel":
                    return string.IsNullOrWhiteSpace(CancelButtonText) ? base.GetLocalizedString(id) : CancelButtonText;
                case "Abort":
                    return string.IsNullOrWhiteSpace(AbortButtonText) ? base.GetLocalizedString(id) : AbortButtonText;
                case "Ignore":
                    return string.IsNullOrWhiteSpace(IgnoreButtonText) ? base.GetLocalizedString(id) : IgnoreButtonText;
                case "Yes":
                    return string.IsNullOrWhiteSpace(YesButtonText) ? base.GetLocalizedString(id) : YesButtonText;
                case "No":
                    return string.IsNullOrWhiteSpace(NoButtonText) ? base.GetLocalizedString(id) : NoButtonText;
                case "Retry":
                    return string.IsNullOrWhiteSpace(RetryButtonText) ? base.GetLocalizedString(id) : RetryButtonText;
                default:
                    return base.GetLocalizedString(id);
            }
        }

        public void Dispose()
        {
            LocalizationProvider<RadMessageLocalizationProvider>.CurrentProvider = _currentProvider;
        }
    }
}
