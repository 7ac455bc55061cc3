/*
 * A wizard step that assigns company locations to each employee row. It is built like the function
 * key page: rows with a checkbox, a radio button, a label and a name box on the left, a checkable
 * location list on the right, and a dictionary from row index to location ids. In no-login mode it
 * lists names instead of login keys and leaves out the name box. Imported data pre-fills each
 * row's locations, and EmployeeWizardHelper updates the rows on every read. GetNextPage leads to
 * the completion page, and GetPreviousPage returns to the function key page without disposing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Translations;

namespace jalvoTra.EmployeeWizard
{
    public class EmployeeLocationPage : IEmployeeWizardPage
    {
        #region Fields
        private Panel _panel = null;
        private RadCheckBox _btnCheckAll = null;
        private Panel _loginPanel = null;
        private CheckItems _locations = null;
        private bool _isDisposed = false;
        /// <summary>
        /// Maps row index to location ids. It is created lazily, may be pre-filled from an import,
        /// and is dropped on Dispose.
        /// </summary>
        private Dictionary<int, List<int>> _login2Locations = null;
        /// <summary>
        /// The index of the row whose radio is checked; -1 until one is.
        /// </summary>
        private int _selectedLoginIndex = -1;
        #endregion

        #region Properties
        public string Title
        {
            get { return Translation.GetTranslation("Locations"); }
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
                if (_panel == null)
                {
                    _panel = new Panel();
                    _locations = new CheckItems();
                    _locations.Items = EmployeeWizardHelper.CompanyLocations;
                    _locations.Size = new System.Drawing.Size(300, 100);
                    _locations.Dock = DockStyle.Right;
                    // Kept in a field so the helper updates at the end of ContentArea can reach it
                    // on every read, not just the first.
                    _loginPanel = new Panel();
                    _loginPanel.Dock = DockStyle.Fill;
                    _loginPanel.AutoScroll = true;
                    _btnCheckAll = new RadCheckBox();
                    _btnCheckAll.Text = Translation.GetTranslation("Select all users");
                    _btnCheckAll.Location = new System.Drawing.Point(1, 0);
                    _btnCheckAll.CheckStateChanged += _btnCheckAll_CheckStateChanged;
                    _loginPanel.Controls.Add(_btnCheckAll);
                    int tempY = 0;
                    int restLoginName = 0;
                    // In login mode rows show the lookup's keys; in no-login mode they show its
                    // values.
                    var loginKeys = EmployeeLoginPage.EmployeeLogin2NameLookup.Keys.ToList();
                    if (EmployeeLoginPage.IsNoLogin)
                    {
                        loginKeys = EmployeeLoginPage.EmployeeLogin2NameLookup.Values.ToList();
                    }

                    foreach (var login in loginKeys)
                    {
                        string loginName;
                        RadCheckBox btnCheck = new RadCheckBox();
                        btnCheck.Location = new System.Drawing.Point(1, _btnCheckAll.Height + tempY + 4);
                        btnCheck.CheckStateChanged += BtnCheck_CheckStateChanged;
                        btnCheck.Width = 10;
                        btnCheck.Name = "RadioBtnTag" + restLoginName.ToString();
                        RadRadioButton btnRadio = new RadRadioButton();
                        btnRadio.Location = new System.Drawing.Point(20, _btnCheckAll.Height + tempY + 2);
                        btnRadio.Text = "#" + (restLoginName + 1).ToString();
                        btnRadio.Width = 10;
                        btnRadio.Name = "RadioBtnTag" + restLoginName.ToString();
                        btnRadio.CheckStateChanged += BtnRadio_CheckStateChanged;


                        LabelWithTextBox loginlbl = new LabelWithTextBox("", "", true);
                        loginlbl.Location = new System.Drawing.Point(25, _btnCheckAll.Height + tempY);
                        loginlbl.ReadOnly = true;
                        loginlbl.Text = login;
                        // In login mode loginName is the lookup value for the row's key. In
                        // no-login mode it is the first key whose value equals the row text, so
                        // rows with the same value all resolve to that one key.
                        if (EmployeeLoginPage.IsNoLogin)
                            loginName = EmployeeLoginPage.EmployeeLogin2NameLookup.FirstOrDefault(e => e.Value == login).Key;
                        else
                            loginName = EmployeeLoginPage.EmployeeLogin2NameLookup[login];
                        // A row whose employee in EmployeeLoginLookup has this Name and IsNoLogin
                        // set gets a blank, disabled label.
                        if (EmployeeLoginPage.EmployeeLoginLookup.Any(e => e.Name == loginName && e.IsNoLogin))
                        {
                            loginlbl.Text = "";
                            loginlbl.Enabled = false;
                        }
                        RadTextBox usrTxtBox = null;
                        
                        // The name box exists only in login mode and is added to the panel only
                        // when it exists.
                        if(!EmployeeLoginPage.IsNoLogin)
                        {
                            usrTxtBox = new RadTextBox();
                            usrTxtBox.Location = new System.Drawing.Point(loginlbl.Width + 25, _btnCheckAll.Height + tempY);
                            usrTxtBox.Size = new System.Drawing.Size(150, 22);
                            usrTxtBox.Text = EmployeeLoginPage.EmployeeLogin2NameLookup[login];
                            usrTxtBox.Tag = "name";
                        }
                        // With imported data, a row's ids come from the first EmployeeLoginLookup
                        // entry whose Login equals the row text. No match, or an empty list,
                        // stores an empty list, so every row gets a map entry.
                        if (EmployeeLoginPage.FromImport)
                        {
                            List<EmployeeData> loginData = EmployeeLoginPage.EmployeeLoginLookup;
                            var locationIds = loginData.Where(e => e.Login == login).Select(e => e.EmployeeLocationsId).FirstOrDefault();
                            int tempIndex = int.Parse(btnCheck.Name.Replace("RadioBtnTag", ""));
                            if (locationIds != null && locationIds.Count() > 0)
                            {
                                if (_login2Locations == null)
                                {
                                    _login2Locations = new Dictionary<int, List<int>>();
                                }
                                _login2Locations[tempIndex] = locationIds;
                            }
                            else
                            {
                                if (_login2Locations == null)
                                {
                                    _login2Locations = new Dictionary<int, List<int>>();
                                }
                                locationIds = new List<int>();
                                _login2Locations[tempIndex] = locationIds;
                            }
                        }

                        // Only row 0 starts checked, and this runs after its import step, so row
                        // 0's imported ids are already in the map.
                        if (restLoginName == 0)
                        {
                            btnRadio.IsChecked = true;
                        }

                        _loginPanel.Controls.Add(btnCheck);
                        _loginPanel.Controls.Add(btnRadio);
                        _loginPanel.Controls.Add(loginlbl);
                        if (usrTxtBox != null)
                        {
                            _loginPanel.Controls.Add(usrTxtBox);
                        }
                            
                        tempY += loginlbl.Height;
                        restLoginName++;
                    }

                    _panel.Controls.Add(_loginPanel);
                    _panel.Controls.Add(_locations);
                    _isDisposed = false;
                }
                // These run on every read, including reads that return the cached panel.
                EmployeeWizardHelper.UpdateLoginNames(_loginPanel);
                EmployeeWizardHelper.UpdateNames(_loginPanel);
                return _panel;
            }
        }

        /// <summary>
        /// Ticking asks for confirmation in a dialog titled Employee Wizard. On Cancel the box is
        /// unticked with this handler detached, so the untick does not clear the map. Unticking
        /// replaces every stored selection, imported ones included, with the current row's list
        /// selection alone. In both remaining cases every checkbox is then set to match.
        /// </summary>
        private void _btnCheckAll_CheckStateChanged(object sender, EventArgs e)
        {
            var isChecked = (sender as RadCheckBox).Checked;

            if (isChecked)
            {
                string message = Translation.GetTranslation("You are selecting all users are you sure you want to continue?");
                string title = Translation.GetTranslation("Employee Wizard");
                bool isSelectedAll = RadMessageBox.Show(message, title, MessageBoxButtons.OKCancel, Telerik.WinControls.RadMessageIcon.Info) == System.Windows.Forms.DialogResult.OK;
                if (!isSelectedAll)
                {
                    (sender as RadCheckBox).CheckStateChanged -= _btnCheckAll_CheckStateChanged;
                    (sender as RadCheckBox).Checked = isSelectedAll;
                    (sender as RadCheckBox).CheckStateChanged += _btnCheckAll_CheckStateChanged;
                    return;
                }
            }

            if (!isChecked)
            {
                _login2Locations.Clear();
                if (_selectedLoginIndex >= 0)
                {
                    _login2Locations[_selectedLoginIndex] = _locations.SelectedItems;
                }
            }

            GetControls<RadCheckBox>().ToList().ForEach(x => x.Checked = isChecked);
        }

        /// <summary>
        /// Any ticked checkbox disables all radios, since the shown selection then applies to every
        /// ticked row; unticking them all enables the radios again.
        /// </summary>
        private void BtnCheck_CheckStateChanged(object sender, EventArgs e)
        {
            var isSelected = GetControls<RadCheckBox>().Any(x => x.Checked);

            GetControls<RadRadioButton>().ToList().ForEach(x => x.Enabled = !isSelected);

            _btnCheckAll.Enabled = true;
        }

        /// <summary>
        /// Filters the controls that the GetControls extension returns for _panel down to type T.
        /// </summary>
        private List<T> GetControls<T>() where T : System.Windows.Forms.Control
        {
            return _panel.Controls.GetControls().OfType<T>().ToList();
        }

        private void BtnRadio_CheckStateChanged(object sender, EventArgs e)
        {
            // Created here as well as in GetNextPage, since this handler can run first.
            if (_login2Locations == null)
            {
                _login2Locations = new Dictionary<int, List<int>>();
            }
            RadRadioButton radbtn = sender as RadRadioButton;
            int tempIndex = int.Parse(radbtn.Name.Replace("RadioBtnTag", ""));
            // A row that gets the radio clears the list, shows its saved or imported ids if any,
            // and becomes current. A row that loses the radio saves the list's selection under its
            // index.
            if (radbtn.IsChecked)
            {
                _locations.ClearSelected();
                if (_login2Locations.TryGetValue(tempIndex, out List<int> ids))
                {
                    _locations.SelectedItems = ids;
                }
                _selectedLoginIndex = tempIndex;
            }
            else
            {
                _login2Locations[tempIndex] = _locations.SelectedItems;
            }
        }
        #endregion

        #region Methods
        public bool IsInputValid()
        {
            return true;
        }

        /// <summary>
        /// Saves the on-screen state before moving to the completion page. If any checkbox is
        /// ticked, the map is cleared once, imported ids included, and each ticked row gets the
        /// current selection. For example, with rows 1 and 3 ticked only keys 1 and 3 remain. If
        /// none is ticked, only the current row is saved, because the radio handler saves a row
        /// only when it loses the radio.
        /// </summary>
        public IEmployeeWizardPage GetNextPage()
        {
            if (_login2Locations == null)
            {
                _login2Locations = new Dictionary<int, List<int>>();
            }

            bool isSelectAll = true;

            foreach (RadCheckBox ctrl in GetControls<RadCheckBox>())
            {
                if (ctrl.Checked)
                {
                    if (isSelectAll)
                    {
                        isSelectAll = false;
                        _login2Locations.Clear();
                    }

                    if (ctrl.Name.Contains("RadioBtnTag"))
                    {
                        int tempIndex = int.Parse(ctrl.Name.Replace("RadioBtnTag", ""));

                        _login2Locations[tempIndex] = _locations.SelectedItems;
                    }
                }
            }

            if (isSelectAll && _selectedLoginIndex >= 0)
            {
                _login2Locations[_selectedLoginIndex] = _locations.SelectedItems;
            }

            return EmployeeWizardHelper.GetWizardPage(Pages, typeof(EmployeeCompletionPage));
        }

        /// <summary>
        /// No Dispose here, so the panel and map stay in place for when the user returns to this
        /// page.
        /// </summary>
        public IEmployeeWizardPage GetPreviousPage()
        {
            return EmployeeWizardHelper.GetWizardPage(Pages, typeof(EmployeeFunctionKeyPage));
        }

        /// <summary>
        /// Does nothing until ContentArea has built the page. Rows map to employeesData by index. A
        /// row with no map entry leaves that employee's EmployeeLocationsId unchanged, and
        /// IsNoLogin entries are not skipped.
        /// </summary>
        public void FillResult(List<EmployeeData> employeesData)
        {
            if (_locations != null)
            {
                for (int i = 0; i < employeesData.Count; i++)
                {
                    if (_login2Locations.TryGetValue(i, out List<int> employeeLocations))
                    {
                        employeesData[i].EmployeeLocationsId = employeeLocations;
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when a panel has been built; it clears the controls and map so the next
        /// ContentArea read rebuilds them, re-reading any imported ids.
        /// </summary>
        public void Dispose()
        {
            if (_panel != null)
            {
                _panel.Controls.Clear();
                _panel = null;
                _locations = null;
                _login2Locations?.Clear();
                _login2Locations = null;
                _isDisposed = true;
            }
        }
        #endregion
    }
}
