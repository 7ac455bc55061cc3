/*
 * A wizard step that assigns function keys to each login row. ContentArea builds the page once: a
 * scrollable list of rows on the left, each with a checkbox, a radio button, a login label and a
 * name box, and a checkable function key list on the right. The radio button picks the row whose
 * keys are shown, and ticked checkboxes let one selection apply to several rows at once. Choices
 * are kept in a dictionary keyed by row index, which FillResult copies onto the employee with the
 * same index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Translations;

namespace jalvoTra.EmployeeWizard
{
    public class EmployeeFunctionKeyPage : IEmployeeWizardPage
    {
        #region Fields
        private Panel _panel = null;
        private RadCheckBox _btnCheckAll = null;
        private CheckItems _functionKeyValues = null;
        private bool _isDisposed = false;
        /// <summary>
        /// Maps row index to selected function key ids. It is created lazily by the radio handler
        /// or GetNextPage and dropped on Dispose.
        /// </summary>
        private Dictionary<int, List<int>> _login2FunctionKeys = null;
        /// <summary>
        /// The index of the row whose radio button is checked; -1 until one is.
        /// </summary>
        private int _selectedLoginIndex = -1;
        #endregion

        #region Properties
        public List<IEmployeeWizardPage> Pages { get; set; }
        public string Title
        {
            get { return Translation.GetTranslation("Employee features"); }
        }

        public bool IsDisposed
        {
            get { return _isDisposed; }
        }
        public Panel ContentArea
        {
            get
            {
                // Built only once; later reads return the cached panel until Dispose clears it, so
                // selections survive while the page stays alive.
                if (_panel == null)
                {
                    _panel = new Panel();

                    Panel contentPanel = new Panel();
                    contentPanel.Size = new System.Drawing.Size(300, 100);
                    contentPanel.Dock = DockStyle.Right;
                    _functionKeyValues = new CheckItems();
                    _functionKeyValues.Items = EmployeeWizardHelper.FunctionKeys;
                    _functionKeyValues.Dock = DockStyle.Fill;
                    contentPanel.Controls.Add(_functionKeyValues);

                    Panel btnPanel = new Panel();
                    btnPanel.Dock = DockStyle.Fill;
                    btnPanel.AutoScroll = true;
                    int tempY = 0;
                    int restLoginName = 0;
                    _btnCheckAll = new RadCheckBox();
                    _btnCheckAll.Text = Translation.GetTranslation("Select all users");
                    _btnCheckAll.Location = new System.Drawing.Point(1, 0);
                    _btnCheckAll.CheckStateChanged += _btnCheckAll_CheckStateChanged;
                    btnPanel.Controls.Add(_btnCheckAll);
                    // tempY starts at 4 and grows by one label height per row. With equal label
                    // heights, row n's label sits at _btnCheckAll.Height + 4 + n × label height,
                    // its checkbox 4 pixels lower and its radio 2 pixels lower.
                    tempY += 4;

                    foreach (var item in EmployeeLoginPage.EmployeeLogin2NameLookup.Keys)
                    {
                        RadCheckBox btnCheck = new RadCheckBox();
                        btnCheck.Location = new System.Drawing.Point(1, _btnCheckAll.Height + tempY + 4);
                        btnCheck.CheckStateChanged += BtnCheck_CheckStateChanged;
                        btnCheck.Width = 10;
                        // A row's checkbox and radio share the name RadioBtnTag plus the row
                        // index, and the handlers and GetNextPage parse the index back out of it;
                        // row 0 shows as "#1".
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
                        loginlbl.Text = item;

                        RadTextBox usrTxtBox = new RadTextBox();
                        usrTxtBox.Location = new System.Drawing.Point(loginlbl.Width + 25, _btnCheckAll.Height + tempY);
                        usrTxtBox.Size = new System.Drawing.Size(150, 22);
                        usrTxtBox.Text = EmployeeLoginPage.EmployeeLogin2NameLookup[item];
                        usrTxtBox.Tag = "name";

                        btnPanel.Controls.Add(btnCheck);
                        btnPanel.Controls.Add(btnRadio);
                        btnPanel.Controls.Add(loginlbl);
                        btnPanel.Controls.Add(usrTxtBox);
                        tempY += loginlbl.Height;
                        restLoginName++;
                    }

                    // The first row's radio starts checked. With no logins there are no radios, so
                    // nothing is checked.
                    var firstRadioBtn = btnPanel.Controls.OfType<RadRadioButton>().FirstOrDefault();
                    if (firstRadioBtn != null)
                    {
                        firstRadioBtn.IsChecked = true;
                    }
                    _panel.Controls.Add(btnPanel);
                    _panel.Controls.Add(contentPanel);
                    _isDisposed = false;
                }

                return _panel;
            }
        }

        /// <summary>
        /// Any ticked checkbox disables every radio button, because while rows are ticked the shown
        /// selection applies to all ticked rows rather than to one current row. Unticking them all
        /// enables the radios again.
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

        /// <summary>
        /// Ticking asks for confirmation. On Cancel the box is unticked with this handler detached,
        /// so the untick doesn't run the branch below, and nothing else changes. Unticking drops
        /// every stored row selection and keeps only the current row's, taken from the list. In
        /// both remaining cases every checkbox is then set to match.
        /// </summary>
        private void _btnCheckAll_CheckStateChanged(object sender, EventArgs e)
        {
            var isChecked = (sender as RadCheckBox).Checked;

            if (isChecked)
            {
                bool isSelectedAll = RadMessageBox.Show(Translation.GetTranslation("You are selecting all users are you sure you want to continue?"), this.Title, MessageBoxButtons.OKCancel, Telerik.WinControls.RadMessageIcon.Info) == System.Windows.Forms.DialogResult.OK;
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
                _login2FunctionKeys.Clear();
                if (_selectedLoginIndex >= 0)
                {
                    _login2FunctionKeys[_selectedLoginIndex] = _functionKeyValues.SelectedItems;
                }
            }

            GetControls<RadCheckBox>().ToList().ForEach(x => x.Checked = isChecked);
        }

        private void BtnRadio_CheckStateChanged(object sender, EventArgs e)
        {
            // Created here as well as in GetNextPage, since this handler can run first.
            if (_login2FunctionKeys == null)
            {
                _login2FunctionKeys = new Dictionary<int, List<int>>();
            }
            RadRadioButton radbtn = sender as RadRadioButton;
            int tempIndex = int.Parse(radbtn.Name.Replace("RadioBtnTag", ""));
            // A row that gets the radio clears the list, restores its saved ids if it has any, and
            // becomes the current row. A row that loses the radio stores the list's current
            // selection under its index.
            if (radbtn.IsChecked)
            {
                _functionKeyValues.ClearSelected();
                if (_login2FunctionKeys.TryGetValue(tempIndex, out List<int> ids))
                {
                    _functionKeyValues.SelectedItems = ids;
                }
                _selectedLoginIndex = tempIndex;
            }
            else
            {
                _login2FunctionKeys[tempIndex] = _functionKeyValues.SelectedItems;
            }
        }
        #endregion

        #region Methods
        public bool IsInputValid()
        {
            return true;
        }

        /// <summary>
        /// Turns what is on screen into _login2FunctionKeys and then moves to the location page. If
        /// any checkbox is ticked, the map is cleared once and every ticked row gets the current
        /// selection; a ticked box whose name lacks RadioBtnTag, such as _btnCheckAll, only
        /// triggers the clear. For example, with rows 0 and 2 ticked the map holds keys 0 and 2,
        /// and row 1 loses any earlier keys. If none is ticked, the current row's selection is
        /// saved, because the radio handler saves a row only when it loses the radio.
        /// </summary>
        public IEmployeeWizardPage GetNextPage()
        {
            if (_login2FunctionKeys == null)
            {
                _login2FunctionKeys = new Dictionary<int, List<int>>();
            }

            bool isSelectAll = true;

            foreach (RadCheckBox ctrl in GetControls<RadCheckBox>())
            {
                if (ctrl.Checked)
                {
                    if (isSelectAll)
                    {
                        isSelectAll = false;
                        _login2FunctionKeys.Clear();
                    }    

                    if (ctrl.Name.Contains("RadioBtnTag"))
                    {
                        int tempIndex = int.Parse(ctrl.Name.Replace("RadioBtnTag", ""));

                        _login2FunctionKeys[tempIndex] = _functionKeyValues.SelectedItems;
                    }
                }
            }

            if (isSelectAll && _selectedLoginIndex >= 0)
            {
                _login2FunctionKeys[_selectedLoginIndex] = _functionKeyValues.SelectedItems;
            }

            return EmployeeWizardHelper.GetWizardPage(Pages, typeof(EmployeeLocationPage));
        }

        /// <summary>
        /// Disposes first, so returning to this page rebuilds it with no stored keys.
        /// </summary>
        public IEmployeeWizardPage GetPreviousPage()
        {
            Dispose();
            return EmployeeWizardHelper.GetWizardPage(Pages, typeof(EmployeeLoginPage));
        }

        /// <summary>
        /// Row i is matched to employeesData[i], so rows must follow the employee list's order.
        /// Entries flagged IsNoLogin are skipped, and others with no stored row get an empty list.
        /// Until the map exists nothing is written and the lists stay null.
        /// </summary>
        public void FillResult(List<EmployeeData> employeesData)
        {
            if (_login2FunctionKeys != null)
            {
                for (int i = 0; i < employeesData.Count; i++)
                {
                    if (employeesData[i].IsNoLogin)
                    {
                        continue;
                    }
                    if (_login2FunctionKeys.TryGetValue(i, out List<int> employeeKeys))
                    {
                        employeesData[i].EmployeeFunctionKeysId = employeeKeys;
                    }
                    else
                    {
                        employeesData[i].EmployeeFunctionKeysId = new List<int>();
                    }
                }                
            }
        }

        /// <summary>
        /// Acts only when a panel has been built, and only then sets _isDisposed; the next
        /// ContentArea read rebuilds everything.
        /// </summary>
        public void Dispose()
        {
            if (_panel != null)
            {
                _panel.Controls.Clear();
                _panel = null;
                _functionKeyValues = null;
                if (_login2FunctionKeys != null)
                {
                    _login2FunctionKeys.Clear();
                    _login2FunctionKeys = null;
                }
                _isDisposed = true;
            }
        }
        #endregion
    }
}
