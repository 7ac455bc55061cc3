/*
 * Copies grid sizes and an extension string from application settings into the form's controls on
 * Load, and assigns them back only when OK is clicked. Cancel closes without touching settings.
 */
namespace VirtualPBXNew
{
    public partial class frmSettings
    {
        public frmSettings()
        {
            InitializeComponent();
        }

        private void frmSettings_Load(object sender, System.EventArgs e)
        {
            numExtHor.Value = My.Settings.Default.extHor;
            numExtVer.Value = My.Settings.Default.extVer;
            numQueueHor.Value = My.Settings.Default.QueueHor;
            numQueueVer.Value = My.Settings.Default.QueueVer;
            txtMyExtension.Text = My.Settings.Default.MyExtension;
        }

        private void frmSettings_Shown(object sender, System.EventArgs e)
        {
            // Runs on Shown, after Load has already filled the controls.
            ReadOnlyAccessControl.FormControlsEnabledState(this);
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Spin editor values are decimal, and Math.Round uses banker's rounding before the int
            // cast, so 2.5 becomes 2.
            My.Settings.Default.extHor = (int)System.Math.Round(numExtHor.Value);
            My.Settings.Default.extVer = (int)System.Math.Round(numExtVer.Value);
            My.Settings.Default.QueueHor = (int)System.Math.Round(numQueueHor.Value);
            My.Settings.Default.QueueVer = (int)System.Math.Round(numQueueVer.Value);
            My.Settings.Default.MyExtension = txtMyExtension.Text;
            Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
