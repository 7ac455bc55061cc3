using System.Collections.Generic;
using System.Windows.Forms;

namespace jalvoTra.EmployeeWizard
{
    /// <summary>
    /// One step of the employee wizard. frmEmployeeWizard puts each page in the Tag of a
    /// WizardPage, shows its ContentArea and asks it for its neighbours; EmployeeCompletionPage
    /// asks every page to FillResult into the list of new employees.
    /// </summary>
    public interface IEmployeeWizardPage
    {
        string Title { get; }

        bool IsDisposed { get; }

        /// <summary>
        /// All the wizard's pages, set by the wizard before it asks for a neighbour.
        /// </summary>
        List<IEmployeeWizardPage> Pages { get; set; }

        Panel ContentArea { get; }

        bool IsInputValid();

        IEmployeeWizardPage GetNextPage();

        IEmployeeWizardPage GetPreviousPage();

        void FillResult(List<EmployeeData> employeesData);

        void Dispose();
    }
}
