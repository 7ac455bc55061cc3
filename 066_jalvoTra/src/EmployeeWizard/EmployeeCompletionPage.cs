/*
 * The wizard's last step. Reading its content builds a fresh list of new employees by asking the
 * earlier pages to fill it, then shows that list in an EmployeeCompletion control. The static
 * SaveChanges saves through that control. The count page always fills first, because it creates
 * the entries that later pages fill by index. Which other pages take part depends on
 * EmployeeLoginPage.IsNoLogin. Both GetNextPage and GetPreviousPage return null, and going back
 * also disposes the page.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace jalvoTra.EmployeeWizard
{
    public class EmployeeCompletionPage : IEmployeeWizardPage
    {
        #region Fields
        private Panel _panel = null;
        private EmployeeCompletion _employeeCompletion = null;
        private bool _isDisposed = false;
        #endregion

        #region Properties
        public string Title
        {
            get { return ""; }
        }

        public bool IsDisposed
        {
            get { return _isDisposed; }
        }

        public List<IEmployeeWizardPage> Pages { get; set; }

        public Panel ContentArea
        {
            get
            {
                try
                {
                    // The panel, control and data are rebuilt on every read, so the summary
                    // reflects what the earlier pages hold at that moment; the previous panel and
                    // control are replaced, not reused.
                    List<EmployeeData> newEmployees = new List<EmployeeData>();
                    FillResult(newEmployees);

                    _panel = new Panel();
                    _employeeCompletion = new EmployeeCompletion(newEmployees);
                    _employeeCompletion.Dock = DockStyle.Fill;
                    _panel.Controls.Add(_employeeCompletion);
                }
                finally
                {
                    // Runs in finally, so the page is marked live again even if filling or
                    // building throws.
                    _isDisposed = false;
                }

                return _panel;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Finds the completion page in the list and saves through its control. ContentArea must
        /// have been read since the last Dispose, because _employeeCompletion is assigned only
        /// there and Dispose sets it to null.
        /// </summary>
        public static bool SaveChanges(List<IEmployeeWizardPage> Pages)
        {
            EmployeeCompletionPage employeeCompletionPage = (EmployeeCompletionPage)EmployeeWizardHelper.GetWizardPage(Pages, typeof(EmployeeCompletionPage));
            return employeeCompletionPage._employeeCompletion.OnSave();            
        }
        public bool IsInputValid()
        {
            return true;
        }

        public IEmployeeWizardPage GetNextPage()
        {
            return null;
        }

        public IEmployeeWizardPage GetPreviousPage()
        {            
            Dispose();
            return null;
        }

        public void Dispose()
        {
            if (_panel != null)
            {
                _panel.Controls.Clear();
                _panel = null;
            }
            _employeeCompletion = null;
            _isDisposed = true;
        }
        public void FillResult(List<EmployeeData> employeesData)
        {
            List<IEmployeeWizardPage> populateMethods = new List<IEmployeeWizardPage>();
            IEmployeeWizardPage employeeCountPage = EmployeeWizardHelper.GetWizardPage(Pages, typeof(EmployeeCountPage));
            populateMethods.Add(employeeCountPage);
            // No-login mode fills only from the count, location and login pages, in that order.
            if (EmployeeLoginPage.IsNoLogin)
            {
                IEmployeeWizardPage employeeLocationPage = EmployeeWizardHelper.GetWizardPage(Pages, typeof(EmployeeLocationPage));
                populateMethods.Add(employeeLocationPage);
                IEmployeeWizardPage employeeLoginPage = EmployeeWizardHelper.GetWizardPage(Pages, typeof(EmployeeLoginPage));
                populateMethods.Add(employeeLoginPage);
            }
            else
            {
                IEmployeeWizardPage employeeCompletionPage = EmployeeWizardHelper.GetWizardPage(Pages, typeof(EmployeeCompletionPage));

                // Otherwise every page fills in Pages order, except the count page, which is
                // already first, and this page, whose FillResult would otherwise call itself.
                foreach (var page in Pages)
                {
                    if (page.GetType() == employeeCountPage.GetType() || page.GetType() == employeeCompletionPage.GetType())
                    {
                        continue;
                    }
                    populateMethods.Add(page);
                }
            }

            // Each page writes into the same list in turn, so later pages can overwrite what
            // earlier ones set.
            foreach (var populateMethod in populateMethods)
            {
                populateMethod.FillResult(employeesData);
            }
        }
        #endregion
    }
}
