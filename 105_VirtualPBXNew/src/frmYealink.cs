/*
 * Edits the function keys of one Yealink phone extension and writes them back into the phone's
 * configuration. The constructor resolves the local config and loads the existing keys through a
 * PhoneConfigService. On load the form builds one set of key text boxes suited to the phone model
 * (a generated key grid, or the fixed line and memory boxes for T28 and T38) and fills them from
 * the service's Keys. On OK the boxes are read back into PhoneFunctionKey objects, checked by the
 * script validator and saved, and the regenerated config is written into the DataSet passed in.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using PhoneConfig;
using PhoneConfig.Models;

namespace VirtualPBXNew
{
    public partial class frmYealink
    {
        /// <summary>
        /// Company and ext must hold integer text, because both go through Convert.ToInt32 below,
        /// which throws FormatException before the form is ever shown.
        /// </summary>
        public frmYealink(DataSet ds, string Company, string ext, string PhoneType, string Language, string macAddress)
        {
            InitializeComponent();
            _ds = ds;
            _macAddress = macAddress;
            _ext = ext;
            _PhoneType = PhoneType;
            _Company = Company;
            _Language = Language;
            LocalConfig = PhoneConfig.PhoneConfigHelper.FindProperConfig(jalvoTra.Helper.ZalmenixData, _ds, _ext, _Language, Convert.ToInt32(_Company), _PhoneType);
            _phoneConfigService = PhoneConfig.PhoneConfigService.Create(jalvoTra.Helper.ZalmenixData, null, LocalConfig, Convert.ToInt32(_ext), Convert.ToInt32(_Company), false);
            // Runs here, before frmYealink_Load and btnOK_Click read the service's Keys.
            _phoneConfigService.GetFunctionKeysFromConfig();

            // Membership selects makeKeysforT46 and the BDK key-building path in btnOK_Click. The
            // match is exact and case-sensitive, so "t46" does not count as special.
            specialTypes = new List<string>(); // types with 16 or 28 keys
            specialTypes.Add("T42");
            specialTypes.Add("T46");
            specialTypes.Add("T48");
            specialTypes.Add("T42S");
            specialTypes.Add("T46S");
            specialTypes.Add("T48S");
        }

        #region Variables

        public bool LineKeys = false;
        private DataSet _ds;
        private string _ext;
        private string _Company;
        private string _PhoneType;
        private string _Language;
        public DataSet dsMerge;
        public string FolderName;
        string Config; // complete config file
        private List<string> specialTypes = null;
        private string LocalConfig = "";
        /// <summary>
        /// Default used by makeKeys and getFunctionKeys; frmYealink_Load raises it to 16 or 28, and
        /// only for specialTypes.
        /// </summary>
        private int numkeys = 12; // number of keys
        private string _macAddress;
        private PhoneConfigService _phoneConfigService;
        /// <summary>
        /// Set only for specialTypes in frmYealink_Load; it stays 0 otherwise.
        /// </summary>
        int numberofLines;
        #endregion

        /// <summary>
        /// Builds the 16-entry list the T28/T38 code walks by index. Positions 0-5 are the line
        /// boxes txtL1-txtL6, each tagged with its name box txtN1-txtN6, and positions 6-15 are the
        /// memory boxes txtM1-txtM10, whose Tag is not set here. It only appends, so callers must
        /// clear lstTseriesTxt first if it may already be filled.
        /// </summary>
        private void MemoryList()
        {
            txtL1.Tag = txtN1;
            txtL2.Tag = txtN2;
            txtL3.Tag = txtN3;
            txtL4.Tag = txtN4;
            txtL5.Tag = txtN5;
            txtL6.Tag = txtN6;
            lstTseriesTxt.Add(txtL1);
            lstTseriesTxt.Add(txtL2);
            lstTseriesTxt.Add(txtL3);
            lstTseriesTxt.Add(txtL4);
            lstTseriesTxt.Add(txtL5);
            lstTseriesTxt.Add(txtL6);

            lstTseriesTxt.Add(txtM1);
            lstTseriesTxt.Add(txtM2);
            lstTseriesTxt.Add(txtM3);
            lstTseriesTxt.Add(txtM4);
            lstTseriesTxt.Add(txtM5);
            lstTseriesTxt.Add(txtM6);
            lstTseriesTxt.Add(txtM7);
            lstTseriesTxt.Add(txtM8);
            lstTseriesTxt.Add(txtM9);
            lstTseriesTxt.Add(txtM10);
        }

        private void frmYealink_Load(object sender, EventArgs e)
        {
            // MemoryList runs first so lstTseriesTxt is ready when TseriesLoad runs at the end of
            // this handler.
            MemoryList();
            Common.FillPhoneConfigs(_ds, _Language, Convert.ToInt32(_Company));


            Text = "Yealink " + _PhoneType + " Ext. " + _ext;

            foreach (DataRow dr in _ds.Tables["PhoneConfigs"].Rows)
            {
                // Base config: the first Yealink row with no company, language or extension. The
                // single & evaluates every check without short-circuiting.
                if (!dr["PhoneType"].Equals(System.DBNull.Value) & dr["Company"].Equals(System.DBNull.Value) & dr["Language"].Equals(System.DBNull.Value) & dr["Extension"].Equals(System.DBNull.Value) & dr["Phonetype"].ToString().ToLower().Trim() == "yealink")
                {
                    Config = dr["Config"].ToString();
                    break;
                }
            }
            // This scan and the next append, in this order, the first Yealink row for this
            // language alone and then the first for this company alone, so Config becomes base +
            // language + company text. If no base row matched, appending to the null string just
            // yields the appended text.
            foreach (DataRow dr in _ds.Tables["PhoneConfigs"].Rows)
            {
                if (!dr["Language"].Equals(System.DBNull.Value))
                {
                    if (Convert.ToBoolean(Operators.AndObject(Operators.AndObject(dr["Company"].Equals(System.DBNull.Value) & dr["Extension"].Equals(System.DBNull.Value), Operators.ConditionalCompareObjectEqual(dr["Language"], _Language, false)), dr["Phonetype"].ToString().ToLower().Trim() == "yealink")))
                    {
                        Config += dr["Config"].ToString();
                        break;
                    }
                }
            }
            foreach (DataRow dr in _ds.Tables["PhoneConfigs"].Rows)
            {
                if (!dr["Company"].Equals(System.DBNull.Value))
                {
                    if (Convert.ToBoolean(Operators.AndObject(dr["Language"].Equals(System.DBNull.Value) & dr["Extension"].Equals(System.DBNull.Value) & dr["Phonetype"].ToString().ToLower().Trim() == "yealink", Operators.ConditionalCompareObjectEqual(dr["Company"], _Company, false))))
                    {
                        Config += dr["Config"].ToString();
                        break;
                    }
                }
            }
            // There is no break here, so every row matching this extension, this company and this
            // exact phone type (compared case-insensitively) with a non-null Config overwrites
            // LocalConfig. The last such row wins and replaces the value the constructor computed.
            foreach (DataRow dr in _ds.Tables["PhoneConfigs"].Rows)
            {
                if (!dr["Extension"].Equals(System.DBNull.Value))
                {
                    if (Convert.ToBoolean(Operators.AndObject(Operators.AndObject(Operators.ConditionalCompareObjectEqual(dr["Extension"], _ext, false), (dr["Phonetype"].ToString().ToLower() ?? "") == (_PhoneType.ToLower() ?? "")), Operators.ConditionalCompareObjectEqual(dr["Company"], _Company, false))))
                    {
                        if (!dr["Config"].Equals(System.DBNull.Value))
                        {
                            LocalConfig = dr["Config"].ToString();
                        }
                    }
                }
            }

            if (specialTypes.Contains(_PhoneType))
            {
                numberofLines = 1;
                // figure out if this phone is sharing a line number with another phone, then this phone is not allowed to change the second key
                if (!String.IsNullOrWhiteSpace(_macAddress))
                {
                    // Example: the MAC is registered to extensions 101 and 102, and this form
                    // edits 101. Two rows come back, so numberofLines becomes 3, and the loop
                    // below subtracts this extension once, leaving 2. Without a MAC the count
                    // stays 1.
                    System.Data.DataTable linesWithSameNumber = Common.GetDB().GetSipPhonesByMacAddress(_macAddress);
                    numberofLines = linesWithSameNumber.Rows.Count + 1;
                    // but not this extension
                    foreach (DataRow ext in linesWithSameNumber.Rows)
                    {
                        if (Convert.ToBoolean(Operators.ConditionalCompareObjectEqual(ext["extension"], _ext, false)) && Convert.ToBoolean(Operators.ConditionalCompareObjectEqual(ext["company"], _Company, false)))
                        {
                            numberofLines--;
                            break;
                        }
                    }
                }

                // T42 and T42S get 16 boxes; the other four special types get 28.
                if (_PhoneType == "T42" | _PhoneType == "T42S")
                {
                    numkeys = 16;
                }

                else
                {
                    numkeys = 28;
                }
                makeKeysforT46();
            }
            else
            {
                makeKeys();
            }

            // Exactly one of the two pages is removed. btnOK_Click later checks whether tabKeys
            // remains to decide which set of boxes to read, so this removal and that reading logic
            // must stay in step.
            if (_PhoneType == "T28" | _PhoneType == "T38")
            {
                RadPageView1.Pages.Remove(tabKeys);
                TseriesLoad();
            }
            else
            {
                RadPageView1.Pages.Remove(tabMemory);
                getFunctionKeys();
            }
        }
        private void frmYealink_Shown(object sender, EventArgs e)
        {
            // Called from Shown rather than Load, so the key controls created during Load already
            // exist on the form when this call runs.
            ReadOnlyAccessControl.FormControlsEnabledState(this);
        }

        private List<RadTextBox> lstTseriesTxt = new List<RadTextBox>();

        private void TseriesLoad()
        {
            // i runs from 1 to 16 over lstTseriesTxt. Names containing "M" are memory keys with
            // OrderIndex i-7 (txtM1 at i=7 maps to 0, txtM10 at i=16 to 9); the rest are line keys
            // with OrderIndex i-1 (txtL1 maps to 0). A box with no stored key keeps its designer
            // text.
            for (int i = 1, loopTo = lstTseriesTxt.Count; i <= loopTo; i++)
            {
                var RadTextr = lstTseriesTxt[i - 1];

                var KeyType = Interaction.IIf(lstTseriesTxt[i - 1].Name.Contains("M"), PhoneConfig.Models.KeyType.MemoryKey, PhoneConfig.Models.KeyType.LineKey);
                var orderIndex = Interaction.IIf(Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(KeyType, PhoneConfig.Models.KeyType.MemoryKey, false)), i - 6 - 1, i - 1);

                if ((_phoneConfigService.Keys != null))
                {
                    var key = _phoneConfigService.Keys.Where(k => k.OrderIndex == (int)orderIndex && k.Type == (PhoneConfig.Models.KeyType)KeyType).FirstOrDefault();
                    if (key != null)
                    {
                        RadTextr.Text = key.Number;
                        // The label is written to the box held in Tag; MemoryList sets Tag only on
                        // the six line boxes.
                        if (!string.IsNullOrEmpty(key.Label))
                            ((RadTextBox)RadTextr.Tag).Text = key.Label;
                    }
                }
            }
        }

        /// <summary>
        /// Lays out numkeys number boxes named txt1, txt2 and so on, each beside a numbered button,
        /// in columns of six rows 30 pixels apart. Keys 1-6 sit at x=10, keys 7-12 at x=150 (key 8
        /// at y=40), and from key 13 a block restarts at x=10, y=190. getFunctionKeys and
        /// btnOK_Click find the boxes by these names. No name boxes are made, so this layout shows
        /// no labels.
        /// </summary>
        private void makeKeys()
        {
            int top = 10;      // Ypos
            int left = 10;      // Xpos
            for (int i = 1, loopTo = numkeys; i <= loopTo; i++)
            {
                if (i is 7)
                {
                    left += 140;
                    top = 10;
                }
                else if (i is 13)
                {
                    left = 10;
                    top = 190;
                }

                // key label
                var lab = new RadButton();
                lab.Text = i.ToString();
                lab.Left = left;
                lab.Top = top;
                lab.TabStop = false;
                lab.Width = 40;
                var txt = new RadTextBox();
                txt.Name = "txt" + i.ToString();
                txt.Left = left + 50;
                txt.Top = top;
                txt.Width = 70;

                tabKeys.Controls.Add(lab);
                tabKeys.Controls.Add(txt);
                top += 30;
            }
        }
        /// <summary>
        /// Adds an auto-sized header label to tabKeys at the given position.
        /// </summary>
        private void AddLabel(string name, int x, int y)
        {
            var r = new RadLabel();
            r.Text = name;
            r.Left = x;
            r.Top = y;
            r.AutoSize = true;
            tabKeys.Controls.Add(r);
        }
        /// <summary>
        /// Lays out the key grid for specialTypes, with a name box and a number box per key under
        /// two header pairs 220 pixels apart. A new column starts when i is a multiple of 15, so
        /// keys 1-14 fill the first column at y=30..420 and keys 15-28 the second; with 16 keys the
        /// second column holds only keys 15 and 16. Tab order runs name then number, row by row
        /// (key 1 gets 0 and 1, key 2 gets 2 and 3).
        /// </summary>
        private void makeKeysforT46()
        {
            int top = 30;
            int height = 0;
            int left = 10;


            // add label for header
            AddLabel("Name", left + 50, 10);
            AddLabel("Number", left + 140, 10);
            AddLabel("Name", left + 50 + 220, 10);
            AddLabel("Number", left + 140 + 220, 10);
            int TxtIndex = 0;
            for (int i = 1, loopTo = numkeys; i <= loopTo; i++)
            {
                if (i % 15 == 0)
                {
                    left += 220;
                    top = 30;
                }

                var lab = new RadButton();
                lab.Text = i.ToString();
                lab.Left = left;
                lab.Top = top;
                lab.TabStop = false;
                lab.Width = 40;

                var txtName = new RadTextBox();
                txtName.Name = "txtName" + i.ToString();
                txtName.Left = left + 50;
                txtName.Top = top;
                txtName.Width = 80;
                txtName.TabIndex = TxtIndex;

                var txt = new RadTextBox();
                txt.Name = "txt" + i.ToString();
                txt.Left = left + 140;
                txt.Top = top;
                txt.Width = 70;
                txt.TabIndex = TxtIndex + 1;
                TxtIndex += 2;

                var specialType = specialTypes.Contains(_PhoneType);
                // For specialTypes the last key row (16 or 28) is disabled. btnOK_Click skips
                // disabled boxes, so that key is left out of the saved list.
                if ((specialType && i == numkeys) | (!specialType && (i == 1 || (i == 6 && numberofLines >= 2))))
                {
                    txt.Enabled = false;
                    txtName.Enabled = false;
                    lab.Enabled = false;
                }

                tabKeys.Controls.Add(lab);
                tabKeys.Controls.Add(txt);
                tabKeys.Controls.Add(txtName);
                top += 30;
                // height ends as the top after the tallest column's last row: 30 + 14*30 = 450
                // when numkeys is 16 or 28, which gives a form height of 570.
                if (top > height)
                    height = top;
            }
            Width = 475;
            Height = height + 120;

        }
        /// <summary>
        /// Fills the number boxes from the service's Keys by OrderIndex (key i uses index i-1),
        /// taking the first key of any type at that index. The number box exists because makeKeys
        /// or makeKeysforT46 created txt1 through txt+numkeys. A name box exists only in the grid
        /// from makeKeysforT46, so labels are dropped in the 12-key layout.
        /// </summary>
        private void getFunctionKeys()
        {
            for (int i = 1, loopTo = numkeys; i <= loopTo; i++)
            {
                if (_phoneConfigService.Keys != null)
                {
                    var key = _phoneConfigService.Keys.Where(k => k.OrderIndex == i - 1).FirstOrDefault();
                    if (key != null)
                    {
                        var cc = tabKeys.Controls.Find("txt" + i.ToString(), false);
                        RadTextBox t = (RadTextBox)cc[0];
                        t.Text =key.Number;
                        if (!string.IsNullOrEmpty(key.Label))
                        {
                            cc = tabKeys.Controls.Find("txtName" + i.ToString(), false);
                            if (cc.Length > 0)
                            {
                                RadTextBox n = (RadTextBox)cc[0];
                                n.Text = key.Label;
                            }
                        }
                    }
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves the service and _ds untouched.
            DialogResult = DialogResult.Cancel;
            Close();
        }


        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Load already filled lstTseriesTxt. Clearing it before MemoryList keeps it at 16
                // entries, so the index-based OrderIndex math below still holds.
                lstTseriesTxt.Clear();
                MemoryList();

                List<PhoneFunctionKey> Keys = new List<PhoneFunctionKey>();
                // The page frmYealink_Load kept decides the path: if tabKeys is present, the
                // generated grid is read; otherwise the T28/T38 line and memory boxes are read.
                if (RadPageView1.Pages.Contains("tabKeys"))
                {
                    // numkeys And txtname reading
                    for (int i = 1, loopTo = Conversions.ToInteger(Interaction.IIf(RadPageView1.Pages.Contains("tabKeys"), numkeys, lstTseriesTxt.Count)); i <= loopTo; i++)
                    {
                        // Special types produce keys typed as BDK; other types keep the type of the
                        // existing key at that index. Disabled or
                        // blank boxes are dropped, so their keys are left out of the saved list.
                        if(numkeys>0)  // we have keys on general page
                        {
                            Control[] tc = tabKeys.Controls.Find("txt" + i.ToString(), true);
                            if (tc.Length > 0)
                            {
                                RadTextBox txtnum = (RadTextBox)tc[0];
                                if (!string.IsNullOrWhiteSpace(txtnum.Text) && txtnum.Enabled)
                                {
                                    if (!specialTypes.Contains(_PhoneType))
                                    {
                                        // Non-special layouts have no name boxes, so the label and
                                        // type come from the key previously at this index. A new
                                        // index gets BDK and an empty label.
                                        var oldKey = _phoneConfigService.Keys?.FirstOrDefault(k => k.OrderIndex == i - 1);
                                        PhoneFunctionKey gk = new PhoneFunctionKey();
                                        gk.Company = Convert.ToInt32(_Company);
                                        gk.Type = oldKey != null ? oldKey.Type : KeyType.BDK;
                                        gk.OrderIndex = i - 1;
                                        gk.Number = txtnum.Text;
                                        gk.Label = oldKey != null && oldKey.Label != null ? oldKey.Label : string.Empty;
                                        Keys.Add(gk);
                                    }
                                    if (specialTypes.Contains(_PhoneType))
                                    {
                                        PhoneFunctionKey pfk = new PhoneFunctionKey();
                                        pfk.Company = Convert.ToInt32(_Company);
                                        pfk.Type = KeyType.BDK;
                                        pfk.OrderIndex = i - 1;
                                        pfk.Number = txtnum.Text;
                                        Control[] tc1 = tabKeys.Controls.Find("txtName" + i.ToString(), true);
                                        if (tc1.Length > 0) // add name
                                        {
                                            pfk.Label = tc1[0].Text.Trim();
                                            // The check runs on the untrimmed text after the label
                                            // is set. A hit focuses the box and returns before
                                            // validation or saving, so the form stays open, and
                                            // finally restores the cursor.
                                            if (Common.HasEscapeCharacters(tc1[0].Text) == true)
                                            {
                                                tc1[0].Focus();
                                                RadMessageBox.Show("Escape characters ： < > & \" ' not allowed", Text, MessageBoxButtons.OK, RadMessageIcon.Info);
                                                return;
                                            }
                                        }
                                        else
                                            pfk.Label = string.Empty;
                                        Keys.Add(pfk);
                                    }
                                }
                            } 
                        }
                    }
                }
                else
                {
                    // Walks the 16 boxes in MemoryList order, so i also yields the OrderIndex:
                    // line box txtL1 at i=1 becomes 0, and memory box txtM1 at i=7 also becomes 0.
                    for (int i = 1, loopTo = lstTseriesTxt.Count; i <= loopTo; i++)
                    {
                        RadTextBox t =lstTseriesTxt[i - 1];
                        if (t != null)
                        {
                            var txtnum = t;
                            if (!string.IsNullOrWhiteSpace(txtnum.Text) && txtnum.Enabled)
                            {
                                if (_PhoneType == "T28" | _PhoneType == "T38") {
                                    if (txtnum.Name.Contains("M"))
                                    {
                                        // memory key
                                        PhoneFunctionKey pfk = new PhoneFunctionKey();
                                        pfk.Company = Convert.ToInt32(_Company);
                                        pfk.Type = KeyType.MemoryKey;
                                        // Subtracting 6 skips the six line boxes that come before
                                        // the memory boxes in lstTseriesTxt.
                                        pfk.OrderIndex = i - 1 - 6;
                                        pfk.Number = txtnum.Text.Trim();
                                        pfk.Label = "";
                                        Keys.Add(pfk);
                                    }
                                    else if (txtnum.Name.Contains("L"))
                                    {
                                        // line key
                                        PhoneFunctionKey pfk = new PhoneFunctionKey();
                                        pfk.Company = Convert.ToInt32(_Company);
                                        pfk.Type = KeyType.LineKey;
                                        pfk.OrderIndex = i - 1;
                                        pfk.Number = txtnum.Text.Trim();
                                        // For line boxes i runs from 1 to 6, so "txtN" + i finds
                                        // the paired name box txtN1-txtN6; the search is recursive
                                        // across the whole form.
                                        Control[] tc1 = Controls.Find("txtN" + i.ToString(), true);
                                        if (tc1.Length > 0) // add name
                                        {
                                            pfk.Label = tc1[0].Text.Trim();
                                            if (Common.HasEscapeCharacters(tc1[0].Text) == true)
                                            {
                                                tc1[0].Focus();
                                                RadMessageBox.Show("Escape characters ： < > & \" ' not allowed", Text, MessageBoxButtons.OK, RadMessageIcon.Info);
                                                return;
                                            }
                                        }
                                        else
                                            pfk.Label = string.Empty;
                                        Keys.Add(pfk);
                                    }
                                }
                            }
                        }
                    }
                }
                // Checks every collected number against the configured script rules before
                // anything is saved. On failure the message is translated and shown, and the form
                // stays open.
                var v = PhoneConfigHelper.JSValidateNumbers(jalvoTra.Helper.JScript.FieldValidationRulesDataSource, jalvoTra.Helper.JScript.FieldValidationJScriptFunctionsDataSource, Keys);

                if (!v.IsValidated)
                {
                    RadMessageBox.Show(Translations.Translation.GetTranslation(v.ErrorMessage), Translations.Translation.GetTranslation("ERROR"), MessageBoxButtons.OK, RadMessageIcon.Error);
                    return;
                }
                // Keys is replaced with the edited list rather than merged, so keys from blank or
                // disabled boxes are no longer in the service's Keys.
                _phoneConfigService.Keys = Keys;

                _phoneConfigService.SavePhoneFunctionKeys(_phoneConfigService.Keys, jalvoTra.Helper.loginResult.UserLogin.Login);
                // UpdateConfig runs before NewConfig is read. The result is then written into the
                // caller's _ds for this extension, phone type and company.
                _phoneConfigService.UpdateConfig(false, false, false, "");
                PhoneConfig.PhoneConfigHelper.UpdatePhoneConfig(this._ds,this._phoneConfigService.NewConfig, _ext, _PhoneType, Convert.ToInt32(_Company), _phoneConfigService.Settings,true);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            // Reached only when no check returned early and nothing threw. An exception propagates
            // after finally, so the form stays open without a DialogResult.
            DialogResult = DialogResult.OK;
            Close();
        }
        private void Control_MouseEnter(object sender, EventArgs e)
        {

        }
    }
}
