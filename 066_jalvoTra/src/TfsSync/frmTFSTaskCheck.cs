/*
 * Shows the result of a TFS task check for one task ID. On Load it awaits the service, fills the
 * value labels, binds the child list and then sizes the list's columns. The form stays disabled
 * while the call runs, and any error is shown in a message box instead of closing the form.
 */
using ApiClients.TFSSyncAPI;
using Telerik.WinControls.UI;

namespace jalvoTra.TfsSync
{
    public partial class frmTFSTaskCheck : RadForm
    {
        private readonly ITFSTaskService taskService;
        private readonly int _TaskID;

        public frmTFSTaskCheck(int taskID, ITFSTaskService taskService)
        {
            this.taskService = taskService;
            _TaskID = taskID;
            InitializeComponent();
        }

        private async void FrmTFSTaskCheck_Load(object sender, System.EventArgs e)
        {
            // Blocks input during the await; the finally re-enables the form whether the call
            // succeeded or failed.
            Enabled = false;
            try
            {
                var task = await taskService.CheckTFSTask(_TaskID);
                radLabel2.Text = task.TaskName;
                radLabel2.TextWrap = true;
                radLabel7.Text = task.Status;
                radLabel6.Text = task.RemainingHours.ToString();
                radLabel8.Text = task.WorkedOnBy.ToString();
                // Binding creates the columns, which raises ColumnCreating and hides the listed
                // fields before the sizing loop below.
                radListView1.DataSource = task.Childs;
                radListView1.ViewType = ListViewType.DetailsView;
                radListView1.ItemSpacing = 2;
                foreach (var item in radListView1.Columns)
                {
                    item.AutoSizeMode = ListViewBestFitColumnMode.AllCells;
                    item.BestFit();
                    // Each column is fitted to its content, then given 10 units of padding and a
                    // floor of 50.
                    item.Width += 10f;
                    item.MinWidth = 50f;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, ex.Message, Text);
            }
            finally
            {
                Enabled = true;
            }
        }

        private void radButton1_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void radListView1_ColumnCreating(object sender, ListViewColumnCreatingEventArgs e)
        {
            if (e.Column.FieldName == "Childs" || e.Column.FieldName == "IsChild" || e.Column.FieldName == "Guestimate" || e.Column.FieldName == "TfsId")
            {
                e.Column.Visible = false;
            }
        }
    }
}
