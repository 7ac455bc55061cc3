using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvoTra.EmployeeWizard
{
    /// <summary>
    /// Content of the wizard's first page: how many employees to create.
    /// </summary>
    public class NewEmployeeCount : UserControl
    {
        private readonly RadLabel _lblCount;
        private readonly RadSpinEditor _spinCount;

        public NewEmployeeCount()
        {
            _lblCount = new RadLabel();
            _lblCount.Text = Translations.Translation.GetTranslation("Number of new employees");
            _lblCount.Location = new System.Drawing.Point(10, 12);
            _lblCount.AutoSize = true;

            _spinCount = new RadSpinEditor();
            _spinCount.Minimum = 1;
            _spinCount.Maximum = 1000;
            // Starts at the count chosen last time in this process.
            _spinCount.Value = EmployeeCountPage.EmployeeCount;
            _spinCount.Location = new System.Drawing.Point(200, 10);
            _spinCount.Width = 80;

            Controls.Add(_lblCount);
            Controls.Add(_spinCount);
            Size = new System.Drawing.Size(300, 40);
        }

        public int EmployeeCount
        {
            get { return (int)_spinCount.Value; }
        }
    }
}
