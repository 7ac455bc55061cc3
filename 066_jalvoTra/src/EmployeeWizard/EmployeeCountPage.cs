/*
 * The wizard's first step: it asks how many employees to create and keeps that number in a static
 * field shared by all instances, defaulting to 1. GetNextPage copies the number from the
 * NewEmployeeCount control and moves to the login page, so ContentArea must have been read before
 * it is called. FillResult appends that many blank EmployeeData entries, which sets the indices
 * the other pages fill.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace jalvoTra.EmployeeWizard
{
    public class EmployeeCountPage : IEmployeeWizardPage
    {
        #region Fields
        private NewEmployeeCount _newEmployeeCount = null;
        private bool _isDisposed = false;
        private static int _employeeCount = 1;
        #endregion

        #region Properties
        public string Title
        {
            get { return Translations.Translation.GetTranslation("New Employees"); }
        }

        public bool IsDisposed
        {
            get { return _isDisposed; }
        }

        public List<IEmployeeWizardPage> Pages { get; set; }

        public static int EmployeeCount
        {
            get { return _employeeCount; }
        }
        public Panel ContentArea
        {
            get
            {
                // A new panel and control are created on every read, so an earlier entry in the
                // control is not kept.
                var panel = new Panel();
                _newEmployeeCount = new NewEmployeeCount();
                panel.Controls.Add(_newEmployeeCount);
                return panel;
            }
        }
        #endregion

        #region Methods
        public bool IsInputValid()
        {
            return true;
        }

        public IEmployeeWizardPage GetNextPage()
        {
            _employeeCount = _newEmployeeCount.EmployeeCount;
            return EmployeeWizardHelper.GetWizardPage(Pages, typeof(EmployeeLoginPage));
        }

        public IEmployeeWizardPage GetPreviousPage()
        {
            return null;
        }

        public void Dispose()
        {
            _isDisposed = true;
        }

        public void FillResult(List<EmployeeData> employeesData)
        {
            if (employeesData == null)
            {
                employeesData = new List<EmployeeData>();
            }
            // For a count of 3, this adds entries at indices n, n+1 and n+2, where n is the list's
            // earlier length; a count of 0 or less adds none.
            for (int i = 0; i < _employeeCount; i++)
            {
                employeesData.Add(new EmployeeData());
            }
        }
        #endregion
    }
}
