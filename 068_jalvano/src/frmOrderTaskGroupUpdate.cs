/*
 * A modal dialog for choosing one kind of group update on order tasks: start them with an
 * employee, finish them, or set an action date. Each radio toggle runs
 * OnOrderTaskUpdateTypeChanged, which hides both option boxes and then shows the one for the
 * checked button. OK requires a chosen type, copies the matching employee or date into the public
 * properties and closes with DialogResult.OK, which the caller reads.
 */
using jalvoTra;
using elbeLix;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using TranslationsWinForm;

namespace jalvano
{
    public partial class frmOrderTaskGroupUpdate : RadForm
    {
        public frmOrderTaskGroupUpdate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null until a radio is checked; after OK only the property matching this type is filled,
        /// and the other stays null.
        /// </summary>
        public OrderTaskUpdateType? UpdateType { get; private set; }
        public int? EmployeeId { get; private set; }
        public DateTime? ActionDate { get; private set; }

        /// <summary>
        /// Runs the query on every read, listing only employees of the logged-in user's company.
        /// </summary>
        DataTable LoginCompanyEmployees
        {
            get
            {
                return MDIMain.GetDataTable("select Id, Name, Login from Employees with (nolock) where company =@logincompany order by name"
                    , new object[] { "@logincompany", Helper.loginResult.UserLogin.Company });
            }
        }


        private void frmOrderTaskGroupUpdate_Load(object sender, EventArgs e)
        {
            this.TranslateForm();
            this.Text = Translations.Translation.GetTranslation(this.Text);
        }

        private void rdoFinish_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            OnOrderTaskUpdateTypeChanged();
        }

        private void rdoStart_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            OnOrderTaskUpdateTypeChanged();
        }

        private void rdoActionDate_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            OnOrderTaskUpdateTypeChanged();
        }

        /// <summary>
        /// Reads the current checked state rather than the sender, so the result is the same
        /// whichever button's toggle raised the event.
        /// </summary>
        private void OnOrderTaskUpdateTypeChanged()
        {
            gboxLogin.Visible = false;
            gboxActionDate.Visible = false;
           
            if (rdoStart.IsChecked)
            {
                UpdateType = OrderTaskUpdateType.StartTime;

                gboxLogin.Visible = true;

                // Binds the list only the first time, so switching away and back keeps the user's
                // earlier pick.
                if (radDropUserLogin.SelectedItem == null)
                {
                    mdiChild.SetComboSource(radDropUserLogin, LoginCompanyEmployees, "Name", "Id");
                    // Defaults to the logged-in user.
                    radDropUserLogin.SelectedValue = Helper.loginResult.UserLogin.ID;
                }
            }
            else if (rdoFinish.IsChecked)
            {
                UpdateType = OrderTaskUpdateType.EndTime;
            }
            else if (rdoActionDate.IsChecked)
            {
                UpdateType = OrderTaskUpdateType.ActionDate;

                // Resets to the current time each time this option is chosen.
                radDateAction.Value = DateTime.Now;
                gboxActionDate.Visible = true;
            }
        }

        private void btnOkay_Click(object sender, EventArgs e)
        {
            if (UpdateType == null)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Please select update field."), Translations.Translation.GetTranslation(this.Text), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                return;
            }

            if (UpdateType == OrderTaskUpdateType.StartTime)
            {
                EmployeeId = (int)((radDropUserLogin.SelectedItem.DataBoundItem as DataRowView).Row)["Id"];
            }            
            else if(UpdateType == OrderTaskUpdateType.ActionDate)
            {
                ActionDate = radDateAction.Value;
            }

            // Setting DialogResult closes a form shown with ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)    
            => OnCancel();

        private void OnCancel()
               => this.DialogResult = DialogResult.Cancel;
   
    }
}
