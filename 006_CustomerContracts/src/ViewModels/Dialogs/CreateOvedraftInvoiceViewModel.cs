/*
 * Caliburn.Micro dialog screen that lets the user edit the heading, two body texts and error email
 * for an overdraft invoice. Show fills those fields from an invoice-setting DTO, with date
 * placeholders replaced using the given period. It then opens a modal window through the window
 * manager and blocks until it closes. Ok or Cancel store the outcome in the response field, which
 * Show returns.
 */
using Caliburn.Micro;
using CustomerContracts.Model;
using System;
using WhitelabelService.Contracts.DTOs;
using WPFDialogs.DialogResults;
using Screen = Caliburn.Micro.Screen;


namespace CustomerContracts.ViewModels.Dialogs
{
    public class CreateOvedraftInvoiceViewModel : Screen
    {
        private readonly IWindowManager windowManager;

        /// <summary>
        /// Written only by Ok or Cancel. If the window closes any other way, Show returns whatever
        /// this held before: null on first use.
        /// </summary>
        private DialogResult<CreateInvoiceResult> response;

        private string invoiceHeading;
        private string invoiceTextOne;
        private string invoiceTextTwo;
        private string errorEmail;
        private DateTime period;

        public CreateOvedraftInvoiceViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }

        public string InvoiceHeading
        {
            get
            {
                return invoiceHeading;
            }
            set
            {
                // Change notification is raised only when the value really differs, so bound views
                // refresh only on real edits. The other setters follow the same pattern.
                if (invoiceHeading != value)
                {
                    invoiceHeading = value;
                    NotifyOfPropertyChange(() => InvoiceHeading);
                }
            }
        }

        public string InvoiceTextOne
        {
            get
            {
                return invoiceTextOne;
            }
            set
            {
                if (invoiceTextOne != value)
                {
                    invoiceTextOne = value;
                    NotifyOfPropertyChange(() => InvoiceTextOne);
                }
            }
        }

        public string InvoiceTextTwo
        {
            get
            {
                return invoiceTextTwo;
            }
            set
            {
                if (invoiceTextTwo != value)
                {
                    invoiceTextTwo = value;
                    NotifyOfPropertyChange(() => InvoiceTextTwo);
                }
            }
        }

        public string ErrorEmail
        {
            get
            {
                return errorEmail;
            }
            set
            {
                if (errorEmail != value)
                {
                    errorEmail = value;
                    NotifyOfPropertyChange(() => ErrorEmail);
                }
            }
        }

        public DateTime Period
        {
            get
            {
                return period;
            }
            set
            {
                if (period != value)
                {
                    period = value;
                    NotifyOfPropertyChange(() => Period);
                }
            }
        }

        /// <summary>
        /// Packs the edited texts into the result. TryClose ends the blocking ShowDialog call in
        /// Show, which then returns this response.
        /// </summary>
        public void Ok()
        {
            CreateInvoiceResult createInvoiceResult = new CreateInvoiceResult
            {
                InvoiceHeading = InvoiceHeading,
                InvoiceTextOne = InvoiceTextOne,
                InvoiceTextTwo = InvoiceTextTwo,
                ErrorEmail = ErrorEmail
            };

            this.response = new DialogResult<CreateInvoiceResult>(System.Windows.Forms.DialogResult.OK, createInvoiceResult);
            this.TryClose(true);
        }

        public void Cancel()
        {
            // The payload is null, so callers must check the result code before reading the value.
            this.response = new DialogResult<CreateInvoiceResult>(System.Windows.Forms.DialogResult.Cancel, null);
            this.TryClose(false);
        }

        public DialogResult<CreateInvoiceResult> Show(WLInvoiceSettingDTO invoiceSetting, DateTime period, string title, string userEmail)
        {
            // Period is assigned first because SetPlaceholders reads it for every substitution.
            Period = period;
            // All three setting strings must be non-null, since SetPlaceholders calls Replace on
            // them directly.
            InvoiceHeading = SetPlaceholders(invoiceSetting.MonthlyInvoiceSubject);
            InvoiceTextOne = SetPlaceholders(invoiceSetting.MonthlyInvoiceTextOne);
            InvoiceTextTwo = SetPlaceholders(invoiceSetting.MonthlyInvoiceTextTwo);
            ErrorEmail = userEmail;

            // ShowDialog applies each property of this dynamic object to the window. The dialog is
            // fixed-size with a minimum of 300 by 600.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MinHeight = 600;
            this.windowManager.ShowDialog(this, null, settings);
            return this.response;
        }

        private string SetPlaceholders(string text)
        {
            // Replace is case-sensitive, so upper- and lower-case tokens are handled as separate
            // pairs. Both month-name tokens give the Danish month name in lower case.
            text = text.Replace("%mmm%", string.Format("{0}", Period.ToString("MMMM", System.Globalization.CultureInfo.CreateSpecificCulture("da-dk")).ToLower()));
            text = text.Replace("%MMM%", string.Format("{0}", Period.ToString("MMMM", System.Globalization.CultureInfo.CreateSpecificCulture("da-dk")).ToLower()));
            // Numbers are unpadded: a period of 5 March 2024 turns %MM% into "3", %dd% into "5"
            // and %YYYY% into "2024". ToLower has no effect on digits.
            text = text.Replace("%mm%", string.Format("{0}", Period.Month).ToLower());
            text = text.Replace("%MM%", string.Format("{0}", Period.Month).ToLower());
            text = text.Replace("%yyyy%", string.Format("{0}", Period.Year).ToLower());
            text = text.Replace("%YYYY%", string.Format("{0}", Period.Year));
            text = text.Replace("%dd%", string.Format("{0}", Period.Day).ToLower());
            text = text.Replace("%DD%", string.Format("{0}", Period.Day));

            return text;
        }

    }
}
