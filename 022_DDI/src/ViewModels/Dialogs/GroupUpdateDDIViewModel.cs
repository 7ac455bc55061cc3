/*
 * Runs a modal dialog that applies the same edits to a group of phone line rows and saves them in
 * one service call. Show fills the dialog from the caller's rows, seeds the company pickers from
 * the first row and blocks until the window closes. Each picker setter ticks its matching
 * checkbox, and SaveChanges writes only the ticked fields, plus a set listed-number choice, onto
 * every row before calling UpdateRows. Ok closes the window only after a successful save, and the
 * response field carries the outcome back to Show.
 */
using Caliburn.Micro;
using DDI.Presentation;
using System.Dynamic;
using WPFDialogs.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDI.DialogResults;
using Telerik.Windows.Controls;
using ErpService.Contracts.Enums;
using DDI.Interfaces;
using System.Windows;


namespace DDI.ViewModels.Dialogs
{
    public class GroupUpdateDDIViewModel : Caliburn.Micro.Screen
    {
        #region Fields

        private readonly IDialogHandler dialogHandler;
        private readonly IDDIService DDIService;
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Stays at its default (None) if the window closes without Ok or Cancel, and Show returns
        /// whatever this holds.
        /// </summary>
        private System.Windows.Forms.DialogResult response;
        private List<Presentation.Company> companies;
        private bool showBusyIndicator;
        private string title;
        private string rowCountText;
        private int selectedCompany;
        private int? selectedInvoiceCompany;
        private DateTime? startdate;
        private DateTime? closed;
        private bool? hidden;
        private bool? listedNumber;
        private bool companyCheckBox;
        private bool invoiceCompanyCheckBox;
        private bool startDateCheckBox;
        private bool closedCheckBox;

        #endregion Fields

        #region Constructors

        public GroupUpdateDDIViewModel(IWindowManager windowManager, IDialogHandler dialogHandler, IDDIService dDIService)
        {
            this.windowManager = windowManager;
            this.dialogHandler = dialogHandler;
            DDIService = dDIService;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Blocks on ShowDialog until the window closes, then wraps the response. For a group of 5
        /// rows, RowCountText reads the translated "Rows" followed by ": 5".
        /// </summary>
        public DialogResult Show(List<Presentation.DisplayDDI> group, List<Presentation.Company> companies)
        {
            Group = group;
            Companies = companies;
            RowCountText = Translations.Translation.GetTranslation("Rows") + ": " + group.Count;
            Title = Translations.Translation.GetTranslation("Phone Line Group Update");

            // Must run after Group is set, because it reads the first row.
            SetDefaults();

            // Window settings go in an ExpandoObject so the window manager can apply them by
            // property name. NoResize with a 400 to 420 width range keeps the dialog at a
            // near-fixed width.
            dynamic window = new ExpandoObject();
            window.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            window.ShowInTaskbar = true;
            window.Title = Title;
            window.WindowState = WindowState.Normal;
            window.ResizeMode = ResizeMode.NoResize;
            window.MinWidth = 400;
            window.MaxWidth = 420;

            windowManager.ShowDialog(this, null, window);

            return new DialogResult(response);
        }

        /// <summary>
        /// Copies the list but not the rows, so the edits below also change the rows in Group and
        /// the caller's list, even when the save fails. Shows the busy indicator around the service
        /// call.
        /// </summary>
        private async Task<bool> SaveChanges()
        {
            ShowBusyIndicator = true;
            List<Presentation.DisplayDDI> displayDDIs = new List<DisplayDDI>(Group);
            foreach (Presentation.DisplayDDI displayDDI in displayDDIs)
            {
                // Only fields whose checkbox is ticked are written. Unticked fields keep each
                // row's own value.
                if (CompanyCheckBox) displayDDI.Company = SelectedCompany;
                if (InvoiceCompanyCheckBox) displayDDI.InvoiceCompanyId = SelectedInvoiceCompany;
                if (StartDateCheckBox) displayDDI.StartDate = Startdate;
                if (ClosedCheckBox) displayDDI.Closed = Closed;
                // ListedNumber is tri-state, and null means leave each row unchanged.
                if (ListedNumber.HasValue) displayDDI.ListedNumber = ListedNumber.Value;
            }
            CommonDTO.ResponseDTO response  = await DDIService.UpdateRows(displayDDIs);
            

            if (!response.Success)
            {
                // Builds one error list per key. Each entry's name comes from casting the numeric
                // code to ErrorCode, so a code with no enum member shows as its number.
                var errors = response.GroupedErrors.ToDictionary(x => x.Key,x => x.Value.Select(e=> new WPFDialogs.Presentation.Error(((ErrorCode)e.ErrorCode).ToString(),e.Message)).ToList());
                dialogHandler.ShowErrors(errors, null);
            }

            ShowBusyIndicator = false;
            return response.Success;
        }

        public WpfControls.Layout.ITranslateView TranslateView { get; set; }
        public void TranslateNow()
        {
            if (TranslateView != null)
                TranslateView.TranslateNow();
        }

        /// <summary>
        /// Reads the first row, so Group needs at least one row. Writes the fields directly rather
        /// than through the setters, so the company checkboxes stay unticked and the defaults are
        /// not saved unless the user changes them.
        /// </summary>
        private void SetDefaults()
        {
            int company = Group.FirstOrDefault().Company;
            selectedCompany = company;
            selectedInvoiceCompany = company;
        }

        /// <summary>
        /// An unsuccessful save leaves the dialog open with response unchanged, so the user can
        /// correct the input after the errors are shown. Show reads response rather than the
        /// window's result, so response is set before closing.
        /// </summary>
        public async void Ok()
        {
            bool result = await SaveChanges();
            if (result)
            {
                response = System.Windows.Forms.DialogResult.OK;
                TryClose(false);
            }
        }

        /// <summary>
        /// Closes without saving. The rows in Group are not touched.
        /// </summary>
        public void Cancel()
        {
            response = System.Windows.Forms.DialogResult.Cancel;
            TryClose(false);
        }

        #endregion Methods

        #region Properties

        private List<DDI.Presentation.DisplayDDI> Group { get; set; }
        /// <summary>
        /// Exposes the application-wide Telerik theme so the view can bind its controls to it.
        /// </summary>
        public Telerik.Windows.Controls.Theme TelerikTheme => StyleManager.ApplicationTheme;
        public List<Presentation.Company> Companies
        {
            get => companies;
            set
            {
                if (value == companies)
                {
                    return;
                }

                companies = value;
                NotifyOfPropertyChange(() => companies);
            }
        }

        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                if (showBusyIndicator == value)
                {
                    return;
                }

                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public string Title
        {
            get => title;
            set
            {
                if (value == title)
                {
                    return;
                }

                title = value;
            }
        }

        public string RowCountText
        {
            get => rowCountText;
            set
            {
                if (rowCountText == value)
                {
                    return;
                }

                rowCountText = value;
                NotifyOfPropertyChange(() => RowCountText);
            }
        }

        /// <summary>
        /// Choosing a different company ticks CompanyCheckBox, so the change is saved. Picking the
        /// value already held, such as the first row's company seeded by SetDefaults, returns early
        /// and leaves the checkbox as it was.
        /// </summary>
        public int SelectedCompany
        {
            get => selectedCompany;
            set
            {
                if (selectedCompany == value)
                {
                    return;
                }

                selectedCompany = value;
                NotifyOfPropertyChange(() => selectedCompany);
                CompanyCheckBox = true;
            }
        }

        /// <summary>
        /// Nullable, so clearing the invoice company is a change too. It ticks the checkbox, and
        /// SaveChanges then writes null onto every row.
        /// </summary>
        public int? SelectedInvoiceCompany
        {
            get => selectedInvoiceCompany;
            set
            {
                if (selectedInvoiceCompany == value)
                {
                    return;
                }

                selectedInvoiceCompany = value;
                NotifyOfPropertyChange(() => selectedInvoiceCompany);
                InvoiceCompanyCheckBox = true;
            }
        }

        /// <summary>
        /// Setting a new date, or clearing it to null, ticks StartDateCheckBox. Setting the same
        /// value does nothing.
        /// </summary>
        public DateTime? Startdate
        {
            get { return startdate; }
            set
            {
                if (startdate == value)
                {
                    return;
                }
                startdate = value;
                NotifyOfPropertyChange(() => startdate);
                StartDateCheckBox = true;
            }
        }

        /// <summary>
        /// Like Startdate, any real change, including null, ticks ClosedCheckBox, so SaveChanges
        /// writes the value onto every row.
        /// </summary>
        public DateTime? Closed
        {
            get { return closed; }
            set
            {
                if (closed == value)
                {
                    return;
                }
                closed = value;
                NotifyOfPropertyChange(() => closed);
                ClosedCheckBox = true;
            }
        }

        public bool? Hidden
        {
            get { return hidden; }
            set
            {
                if (hidden == value)
                {
                    return;
                }
                hidden = value;
                NotifyOfPropertyChange(() => hidden);
            }
        }

        public bool? ListedNumber
        {
            get { return listedNumber; }
            set
            {
                if (listedNumber == value)
                {
                    return;
                }
                listedNumber = value;
                NotifyOfPropertyChange(() => listedNumber);
            }
        }

        /// <summary>
        /// The user can untick this after choosing a company, so SaveChanges writes no company even
        /// though SelectedCompany keeps the choice.
        /// </summary>
        public bool CompanyCheckBox
        {
            get => companyCheckBox;
            set
            {
                if (companyCheckBox == value)
                {
                    return;
                }

                companyCheckBox = value;
                NotifyOfPropertyChange(() => CompanyCheckBox);
            }
        }

        public bool InvoiceCompanyCheckBox
        {
            get => invoiceCompanyCheckBox;
            set
            {
                if (invoiceCompanyCheckBox == value)
                {
                    return;
                }

                invoiceCompanyCheckBox = value;
                NotifyOfPropertyChange(() => InvoiceCompanyCheckBox);
            }
        }

        public bool StartDateCheckBox
        {
            get { return startDateCheckBox; }
            set
            {
                if (startDateCheckBox == value)
                {
                    return;
                }

                startDateCheckBox = value;
                NotifyOfPropertyChange(() => StartDateCheckBox);
            }
        }

        public bool ClosedCheckBox
        {
            get { return closedCheckBox; }
            set
            {
                if (closedCheckBox == value)
                {
                    return;
                }

                closedCheckBox = value;
                NotifyOfPropertyChange(() => ClosedCheckBox);
            }
        }

        #endregion Properties
    }
}
