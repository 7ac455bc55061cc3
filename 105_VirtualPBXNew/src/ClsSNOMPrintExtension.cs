/*
 * Builds the function-key settings of one Snom phone extension from a DataSet and turns them into
 * printable key labels. The constructor joins the default, language and company config rows into
 * _config and reads the extension's own Config/Config2 into _localConfig/_localConfig2. It then
 * parses the fkey entries of that text into _keys and _Names, both keyed by zero-based key index.
 * UI methods read RadTextBox pairs named "txtN" and "Name_txtN", either to rebuild a functionKeys
 * block and store it in the PhoneConfigs row or to fill blank name boxes. PrintExtensionKeys
 * builds a one-row "Keys" table of resolved names for the template printer, with names looked up
 * in several DataSet tables by FindExtensionName.
 */
using Communicator.Services.DTO;
using DLLUctlNew;
using jalvoTra;
using elbeLix;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace VirtualPBXNew
{
    /// <summary>
    /// All state is loaded once in the constructor, and _keys and _Names are filled with
    /// Dictionary.Add, so GetFunctionKeys depends on running only once per instance (from
    /// LoadFunc), because a second run would add duplicate keys.
    /// </summary>
    public class ClsSNOMPrintExtension
    {
        // Data Access
        protected DataSet _ds;
        protected String _ext;
        /// <summary>
        /// LoadFunc passes this through Conversions.ToInteger, so a company value that is not an
        /// integer makes the constructor throw.
        /// </summary>
        protected String _company;
        protected String _phoneType;
        protected String _language;
        protected String _text;
        // Read from database

        protected String _config;
        /// <summary>
        /// This field and the ones up to _showMissedCalls are set only by SetPhoneConfigValues.
        /// They stay null or false until a caller runs it.
        /// </summary>
        protected String _phoneConfigLanguage;
        protected String _timezone;
        protected String _ringer;
        protected bool _use24HourFormat = false;
        protected bool _callWaiting = false;
        protected bool _showMissedCalls = false;

        /// <summary>
        /// Holds the extension-specific Config column from PhoneConfigs. It stays empty when no row
        /// matches extension, phone type and company.
        /// </summary>
        protected string _localConfig = "";
        protected string _localConfig2 = "";

        /// <summary>
        /// The constructor overwrites this default. It sets how many fkey indexes GetFunctionKeys
        /// scans.
        /// </summary>
        protected int _numKeys = 12;

        // Processed Data
        protected Dictionary<String, String> _keys = new Dictionary<String, String>();
        /// <summary>
        /// An entry is added only for a key whose fkey text contains "label", so this dictionary
        /// can hold fewer entries than _keys.
        /// </summary>
        protected Dictionary<String, String> _Names = new Dictionary<String, String>();

        // Merge dataset
        protected DataSet _dsMerge;

        // Folder name
        protected String _folderName;


        /// <summary>
        /// Empty until a caller assigns SwitchBoxes. While it is empty, LookupSwitchboxName returns
        /// its input unchanged.
        /// </summary>
        private List<Communicator.Services.DTO.SwitchBox> switchBoxes = new List<Communicator.Services.DTO.SwitchBox>();

        /// <summary>
        /// LoadFunc runs right away, so the DataSet must already contain the PhoneConfigs table and
        /// the lookup tables used later.
        /// </summary>
        public ClsSNOMPrintExtension(DataSet ds, String Company, String ext, String PhoneType, String Language, int functkeyCount)
        {
            _ds = ds;
            _ext = ext;
            _phoneType = PhoneType;
            _company = Company;
            _language = Language;
            _numKeys = functkeyCount;
            LoadFunc();
        }

        public List<SIPExtensionComboItem> GetAvailableExtensionsForCopy()
        {
            // Single quotes are doubled so the value stays one literal inside the DataTable.Select
            // filter expression, and a null phone type filters on an empty string.
            DataRow[] dr = _ds.Tables["SIPExtensions"].Select("PhoneType = '" + (_phoneType ?? "").Replace("'", "''") + "' ");
            List<SIPExtensionComboItem> lstItem = new List<SIPExtensionComboItem>();

            foreach(DataRow row in dr)
            {
                SIPExtensionComboItem item = new SIPExtensionComboItem();
                item.Extension = Convert.ToDecimal(row["Extension"]);
                item.Name = row["Name"].ToString();
                // Leaves out the extension being edited. Both sides are compared as doubles, so
                // with _ext "201" the row with Extension 201 is skipped.
                if ((double)item.Extension != Conversions.ToDouble(_ext))
                {
                    lstItem.Add(item);
                }
            }
            // Sorted by the numeric extension value, so 99 comes before 100.
            return lstItem.OrderBy(x => x.Extension).ToList();
        }

        public DataSet Ds
        {
            get { return _ds; }
        }

        public String Ext
        {
            get { return _ext; }
        }

        public String PhoneType
        {
            get { return _phoneType; }
        }

        public String Language
        {
            get { return _language; }
        }

        public String Config
        {
            get { return _config; }
        }

        public String LocalConfig
        {
            get { return _localConfig; }
        }

        public String PhoneConfigLanguage
        {
            get { return _phoneConfigLanguage; }
        }

        public String Timezone
        {
            get { return _timezone; }
        }

        public String Ringer
        {
            get { return _ringer; }
        }

        public bool Use24HourFormat
        {
            get { return _use24HourFormat; }
        }

        public bool CallWaiting
        {
            get { return _callWaiting; }
        }

        public bool ShowMissedCalls
        {
            get { return _showMissedCalls; }
        }
        public String LocalConfig2
        {
            get { return _localConfig2; }
        }

        public String Text
        {
            get { return _text; }
        }

        public DataSet DsMerge
        {
            get { return _dsMerge; }
        }

        public Dictionary<String, String> Keys
        {
            get { return _keys; }
        }

        public Dictionary<String, String> Names
        {
            get { return _Names; }
        }

        public List<Communicator.Services.DTO.SwitchBox> SwitchBoxes { get => switchBoxes; set => switchBoxes = value; }

        /// <summary>
        /// Rebuilds the functionKeys block from the text boxes. The caller's callbacks edit the two
        /// local config texts and merge the block into them, and the result goes into the matching
        /// PhoneConfigs row, which is created if none exists.
        /// </summary>
        public void UpdateConfig(IEnumerable<Control> gControls, Int32 numkeys, Func<String, String> UpdateFunctions, Func<String, string, string> UpdateFunctionKeys, Action<DataRow> RowUpdateFunctions)
        {
            // Only RadTextBox controls take part, for both number boxes and name boxes.
            IEnumerable<Control> user = gControls.Where(v => v is RadTextBox);
            // Each "\n" becomes "\r\n" before the callbacks see the text, which matches the "\r\n"
            // separators used in the generated key block.
            String localconfigLike = _localConfig.Replace("\n", "\r\n");
            String local2configLike = _localConfig2.Replace("\n", "\r\n");

            localconfigLike = UpdateFunctions(localconfigLike);
            local2configLike = UpdateFunctions(local2configLike);

            string keystring = "";
            int func = 1;
            int count = numkeys;
            // Box txtN maps to fkey index N-1. For example, txt3 produces idx 2.
            while (func <= count)
            {
                IEnumerable<Control> found = user.Where(v => ((v).Name ?? "") == ("txt" + (func).ToString()));
                RadTextBox txt = (RadTextBox)found.ElementAtOrDefault(0);
                // Empty number boxes are skipped, so their key does not appear in the generated
                // block at all.
                if (!String.IsNullOrEmpty((txt).Text))
                {
                    // The opening tag is added only when the first filled key is found, so no
                    // block is built when every box is empty.
                    if (String.IsNullOrEmpty(keystring))
                        keystring = "<functionKeys>\r\n";

                    IEnumerable<Control> nText = user.Where(v => ((v).Name ?? "") == ("Name_" + (txt).Name));
                    int E = func - 1;
                    String name = "";
                    if (nText.Count() > 0)
                    {
                        // Double quotes are removed so the name cannot end a quoted value inside
                        // the generated fkey XML.
                        name = nText.ElementAtOrDefault(0).Text.Replace("\"", "");
                    }
                    else
                    {
                        // With no paired name box, the label falls back to the name found for the
                        // typed number.
                        name = GetPhoneNumberOfUser((txt).Text);
                    }

                    // GetFKeys returns a format template in which {0} takes the index, {1} the
                    // typed number and {2} the name. For E=2 and text "205", both values go into
                    // the stored fkey layout for idx 2.
                    keystring = keystring + String.Format(GetFKeys(E), E, (txt).Text, name) + "\r\n";
                 }

                func += 1;
            }

            // The closing tag is written only when the opening tag was written.
            if (! String.IsNullOrEmpty(keystring))
                keystring += "</functionKeys>";

            // The same key block is merged into both config texts.
            String NewConfig = UpdateFunctionKeys(localconfigLike, keystring);
            String Newconfig2 = UpdateFunctionKeys(local2configLike, keystring);

            bool found2 = false;
            // Every row that matches extension, phone type and company is updated, not only the
            // first one.
            foreach (DataRow r in _ds.Tables["PhoneConfigs"].Rows)
            {
                if (!r["Extension"].Equals(DBNull.Value))
                {
                    // ConditionalCompareObjectEqual with false means a binary (case-sensitive)
                    // comparison, and the non-short-circuit & evaluates all three tests.
                    if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(r["Extension"], _ext, false)
                        & Operators.ConditionalCompareObjectEqual(r["Phonetype"], _phoneType, false) & Operators.ConditionalCompareObjectEqual(r["Company"], _company, false)))
                    {
                        found2 = true;
                        r["Config"] = NewConfig;
                        r["Config2"] = Newconfig2;
                        RowUpdateFunctions(r);
                    }
                }
            }

            // No stored row exists for this extension yet, so a new one is built from the
            // instance's company, extension and phone type.
            if (! found2)
            {
                var row2 = _ds.Tables["PhoneConfigs"].NewRow();
                row2["Company"] = _company;
                row2["Extension"] = _ext;
                row2["PhoneType"] = _phoneType;
                row2["Config"] = NewConfig;
                row2["Config2"] = Newconfig2;
                // The callback runs before Rows.Add, so it can fill any other required columns
                // before the row joins the table and its constraints are checked.
                RowUpdateFunctions(row2);
                _ds.Tables["PhoneConfigs"].Rows.Add(row2);
            }
        }

        /// <summary>
        /// Flattens the control tree with the helper and keeps RadTextBox instances before passing
        /// them to the main overload.
        /// </summary>
        public void UpdateConfig(Control.ControlCollection controls, Int32 numkeys, Func<String, String> UpdateFunctions, Func<String, string, string> UpdateFunctionKeys, Action<DataRow> RowUpdateFunctions)
        {
            var user = jalvoTra.Helper.GetControls(controls).Where(v => typeof(RadTextBox).IsAssignableFrom(v.GetType()));
            UpdateConfig(user, numkeys, UpdateFunctions, UpdateFunctionKeys, RowUpdateFunctions);
        }

        private String GetFKeyText(String text, String startText, String endText, int index, bool isTag, bool OnlyReturnLabelText)
        {
            String text2 = text.ToLower();
            object startPosition = Operators.AddObject((text2.IndexOf((startText).ToLower()) + (startText).Length), Interaction.IIf(isTag, 2, 0));
            return text;
        }

        /// <summary>
        /// Finds the last fkey with this idx in the combined config and returns it with "{0}" in
        /// place of the index number, ready for String.Format in UpdateConfig. It returns an empty
        /// string when no such key is stored.
        /// </summary>
        public String GetFKeys(int id)
        {
            String startfkey = String.Format("<fkey idx=\"{0}\" ", id);
            String fkey = GetKey(startfkey, "</fkey>");
            if (!String.IsNullOrWhiteSpace(fkey))
            {
                // GetKey strips the start marker it searched for, so the marker is added back here
                // with a placeholder instead of the fixed number.
                fkey = "<fkey idx=\"{0}\" " + fkey; 
                fkey = GetFKeyText(fkey, "label", "\"", 2, true, false);

                fkey = GetFKeyText(fkey, "sip:", "@", 1, false, false);

                fkey += "</fkey>";


            }
            return fkey;
        }

        /// <summary>
        /// Accepts either box of a pair, the number box "txtN" or the name box "Name_txtN". It
        /// fills the name box from a lookup only when the number is set and the name is blank.
        /// </summary>
        public void SetNullValueText(RadTextBox txt, IEnumerable<Control> controls)
        {
            RadTextBox nTxt;
            IEnumerable<Control> userControl = controls.Where(v => typeof(RadTextBox).IsAssignableFrom(v.GetType()));
            RadTextBox[] filteredControls;
            if ((txt as RadTextBox).Name.StartsWith("Name_"))
            {
                // The name box was passed, so its number box is found by removing the "Name_"
                // prefix.
                nTxt = userControl.Where(v => ((v).Name ?? "") == (((txt as RadTextBox).Name.Replace("Name_", "")) ?? "")).FirstOrDefault() as RadTextBox;
                filteredControls = new[] { txt };
            }
            else
            {
                nTxt = txt;
                filteredControls = new[] { userControl.Where(v => ((v).Name ?? "") == ("Name_" + (nTxt).Name)).FirstOrDefault() as RadTextBox };
            }

            // Nothing happens when the pair's name box cannot be found.
            if (filteredControls.Length > 0 && filteredControls[0] != null)
            {
                if (!String.IsNullOrWhiteSpace((nTxt).Text) && String.IsNullOrWhiteSpace((filteredControls[0] as RadTextBox).Text))
                {
                    String pNumber = GetPhoneNumberOfUser((nTxt).Text);
                    // When the lookup gives back the number itself, no name was found, so the name
                    // box is cleared instead of repeating the number.
                    filteredControls[0].Text = Convert.ToString(Interaction.IIf(((pNumber ?? "") == ((nTxt).Text ?? "")), "", pNumber));
                }
            }
        }

        /// <summary>
        /// Flattens the control collection and delegates to the IEnumerable overload.
        /// </summary>
        public void SetNullValueText(RadTextBox txt, Control.ControlCollection controls)
        {
            SetNullValueText(txt, jalvoTra.Helper.GetControls(controls));
        }

        /// <summary>
        /// Flattens the control collection and delegates to the IEnumerable overload.
        /// </summary>
        public void FillBlankNames(Control.ControlCollection controls)
        {
            FillBlankNames(jalvoTra.Helper.GetControls(controls));
        }

        /// <summary>
        /// For each filled "txt" box whose paired name box is blank, the name box gets the
        /// looked-up name. When nothing is found, it gets a translated "Name" placeholder through
        /// NullText and an empty Text.
        /// </summary>
        public void FillBlankNames(IEnumerable<Control> controls)
        {
            var userControl = controls.Where(v => typeof(RadTextBox).IsAssignableFrom(v.GetType()) && v.Name.StartsWith("txt") && !String.IsNullOrWhiteSpace(v.Text));
            foreach (Control item in userControl)
            {
                // ToList materializes the match once, so the repeated Count and ElementAtOrDefault
                // calls below do not rescan the controls.
                IEnumerable<Control> found = controls.Where(v => ((v.Name ?? "") == ("Name_" + (item).Name))).ToList();
                if (found.Count() > 0)
                {
                    if (String.IsNullOrWhiteSpace(found.ElementAtOrDefault(0).Text))
                    {
                        string name = GetPhoneNumberOfUser((item).Text);
                        // Getting the input back unchanged means no table held a name for this
                        // number.
                        if ((name ?? "") == ((item).Text ?? ""))
                        {
                            ((RadTextBox)found.ElementAtOrDefault(0)).NullText = Translations.Translation.GetTranslation("Name");
                            found.ElementAtOrDefault(0).Text = "";
                        }
                        else
                        {
                            found.ElementAtOrDefault(0).Text = GetPhoneNumberOfUser((item).Text);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a display name for a number through FindExtensionName. Only for 8-character
        /// input that resolved to nothing, or to itself, does it also query the NumberNames table.
        /// For example, "12345678" with no DataSet match triggers the query.
        /// </summary>
        private String GetPhoneNumberOfUser(String PhoneNumber)
        {
            object name = FindExtensionName(PhoneNumber);
            if (PhoneNumber.Length == 8  && (string.IsNullOrEmpty(Conversions.ToString(name)) || Conversions.ToString(name) == PhoneNumber))
            {
                // The number is passed as a SQL parameter, and the NOLOCK hint reads the table
                // without waiting on shared locks.
                object dbName = MDIMain.ExecuteScalar("SELECT Name FROM NumberNames WITH(NOLOCK) WHERE Number = @Number", "@Number", PhoneNumber);
                // The DataSet result is kept when the database has no name or returns null.
                if (!string.IsNullOrEmpty(Convert.ToString(dbName)))
                {
                    name = dbName;
                }
            }
            return Conversions.ToString(name);
        }

        /// <summary>
        /// Returns the Line value of the first SIPExtensions row whose extension text equals ext,
        /// or 0 when none matches.
        /// </summary>
        public int FindExtensionLine(String ext)
        {
            foreach (DataRow r in _ds.Tables["SIPExtensions"].Rows)
            {
                if ((r["Extension"].ToString() ?? "") == (ext ?? ""))
                {
                    return Conversions.ToInteger(r["Line"]);
                }
            }
            return 0;
        }

        /// <summary>
        /// Copies language, time zone, ringer and three flags from the first PhoneConfigs row that
        /// matches company, extension and phone type by text. When no row matches, the fields keep
        /// their current values.
        /// </summary>
        public void SetPhoneConfigValues()
        {
            var foundRecord = _ds.Tables["PhoneConfigs"].Rows.Cast<DataRow>().FirstOrDefault(r => (r["Company"].ToString() ?? "") == (_company ?? "") && (r["Extension"].ToString() ?? "") == (_ext ?? "") && (r["PhoneType"].ToString() ?? "") == (_phoneType ?? ""));
            if (foundRecord != null)
            {
                _phoneConfigLanguage = foundRecord["Language"].ToString();
                _timezone = foundRecord["TimeZone"].ToString();
                _ringer = foundRecord["Ringer"].ToString();
                _use24HourFormat = jalvoTra.Helper.GetBool(foundRecord, "Use24HourFormat");
                _callWaiting = jalvoTra.Helper.GetBool(foundRecord, "CallWaiting");
                _showMissedCalls = jalvoTra.Helper.GetBool(foundRecord, "ShowMissedCalls");
            }
        }

        /// <summary>
        /// Builds the config text in layers: default, then language, then company appended into
        /// _config, with the extension row kept apart in _localConfig. Because GetKey searches with
        /// LastIndexOf on Config + LocalConfig, a later layer's fkey overrides an earlier one with
        /// the same idx.
        /// </summary>
        private void LoadFunc()
        {

            // Fills the PhoneConfigs table for this language and company before the loops below
            // read it.
            Common.FillPhoneConfigs(_ds, _language, Conversions.ToInteger(_company));

            //Build SNOM Specific Stuff
            _text = "Snom " + _phoneType + " Ext. " + _ext;

            // Get Config --> Default
            foreach (DataRow r in _ds.Tables["PhoneConfigs"].Rows)
            {
                // The default row has a phone type of "snom" and no company, language or
                // extension, and the loop keeps only the first such row.
                if (!r["PhoneType"].Equals(DBNull.Value) & r["Company"].Equals(DBNull.Value) & r["Language"].Equals(DBNull.Value) & r["Extension"].Equals(DBNull.Value) & r["Phonetype"].ToString().ToLower() == "snom")
                {
                    _config = Conversions.ToString(r["Config"]);
                    break;
                }
            }

            // Get Config --> Language Spac.
            foreach (DataRow r in _ds.Tables["PhoneConfigs"].Rows)
            {
                if (!r["Language"].Equals(DBNull.Value))
                {
                    // A language row has no company or extension, its language equals _language,
                    // and its type is "snom". Its config is appended after the default.
                    if (Conversions.ToBoolean(r["Company"].Equals(DBNull.Value) & r["Extension"].Equals(DBNull.Value) & Operators.ConditionalCompareObjectEqual(r["Language"], _language, false) & r["Phonetype"].ToString().ToLower() == "snom"))
                    {
                        _config = Conversions.ToString(_config + r["Config"]?.ToString());
                        break;
                    }
                }
            }

            // Get Config --> Company Spec.
            foreach (DataRow r in _ds.Tables["PhoneConfigs"].Rows)
            {
                if (!r["Company"].Equals(DBNull.Value))
                {
                    // A company row has no language or extension, its type is "snom", and its
                    // company equals _company. Its config is appended last, so its keys win over
                    // the earlier layers.
                    if (Conversions.ToBoolean(r["Language"].Equals(DBNull.Value) & r["Extension"].Equals(DBNull.Value) & r["PhoneType"].ToString().ToLower() == "snom" & Operators.ConditionalCompareObjectEqual(r["Company"], _company, false)))
                    {
                        _config = Conversions.ToString(_config + r["Config"]?.ToString());
                        break;
                    }
                }
            }

            // Get Config --> Phone Spec.
            foreach (DataRow r in _ds.Tables["PhoneConfigs"].Rows)
            {
                // There is no break in this loop, so when several rows match the last one sets
                // both local configs.
                if (!r["Extension"].Equals(DBNull.Value))
                {
                    if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(r["Extension"], _ext, false) & Operators.ConditionalCompareObjectEqual(r["Phonetype"], _phoneType, false) & Operators.ConditionalCompareObjectEqual(r["Company"], _company, false)))
                    {
                        _localConfig = r["Config"].ToString();
                        _localConfig2 = r["Config2"].ToString();
                    }
                }
            }
            // Runs last because GetKey reads both _config and _localConfig.
            GetFunctionKeys();
        }

        /// <summary>
        /// Scans idx 0 to GetFunctionCount-1. An empty or missing fkey stores "" in both
        /// dictionaries. A fkey containing neither "transfer" nor "sip:" adds no entry, which is
        /// why readers call ContainsKey first.
        /// </summary>
        protected void GetFunctionKeys()
        {
            int func = 0;
            int count = GetFunctionCount - 1;
            while (func <= count)
            {
                String startfkey = String.Format("<fkey idx=\"{0}\" ", func);
                String fkey = GetKey(startfkey, "</fkey>");
                if (!String.IsNullOrEmpty(fkey))
                {
                    int i;

                    // "transfer" is checked first, so a key containing both words is treated as a
                    // transfer.
                    if (fkey.Contains("transfer"))
                    {
                        i = fkey.IndexOf("transfer");
                        if (i != -1)
                        {
                            // Skips the 8 letters of "transfer" plus one separator character and
                            // takes everything after it as the target, so text ending in
                            // "transfer:205" gives "205".
                            i = i + 9;
                            string ExtName = fkey.Substring(i);
                            AddKeysAndNames(fkey, func, ExtName);
                        }
                        else
                        {
                            _keys.Add(func.ToString(), "");
                            _Names.Add(func.ToString(), "");
                        }
                    }
                    else if (fkey.Contains("sip:"))
                    {
                        i = fkey.IndexOf("sip:");
                        if (i != -1)
                        {
                            // The target is the text between "sip:" and the next "@", so
                            // "sip:201@host" gives "201".
                            i = i + 4;
                            string ExtName = fkey.Substring(i);
                            ExtName = ExtName.Substring(0, ExtName.IndexOf("@"));
                            AddKeysAndNames(fkey, func, ExtName);
                        }
                        else
                        {
                            _keys.Add(func.ToString(), "");
                            _Names.Add(func.ToString(), "");
                        }
                    }
                }
                else
                {
                    _keys.Add(func.ToString(), "");
                    _Names.Add(func.ToString(), "");
                }
                func += 1;
            }
        }

        /// <summary>
        /// Stores the target under the key index and stores a label only when the fkey text
        /// contains "label".
        /// </summary>
        private void AddKeysAndNames(string value, int i, string mExt)
        {
            _keys.Add(i.ToString(), mExt);
            if (value.IndexOf("label") != -1)
            {
                _Names.Add(i.ToString(), GetFKeyText(value, "label", "\"", 2, true, true));
            }
        }

        /// <summary>
        /// Searches Config followed by LocalConfig and returns the text between the last occurrence
        /// of startKey and the first endKey after it, with both markers left out. It returns ""
        /// when startKey is absent.
        /// </summary>
        public String GetKey(String startKey, String endKey)
        {
            String Data = (this.Config + this.LocalConfig);
            // A single Replace pass halves runs of spaces, so four spaces become two, not one.
            Data = (Data.Replace("  ", " "));

            int startPos = Data.LastIndexOf(startKey);
            if (startPos == -1)
            {
                return "";

            }

            String data2 = Data.Substring(startPos + startKey.Length);
            int endPos = data2.IndexOf(endKey);

            data2 = data2.Substring(0, endPos);
            return data2;
        }

        /// <summary>
        /// Creates a new DataSet on each call, with one "Keys" table holding the columns Extension,
        /// PhoneType and Name, then Key-1 to Key-numKeys. With numKeys 3 the last column is Key-3.
        /// </summary>
        protected void MakedsMerge(int numKeys)
        {
            _dsMerge = new DataSet();
            DataTable key = new DataTable("Keys");


            DataColumn col = new DataColumn();
            col.ColumnName = "Extension";
            key.Columns.Add(col);

            col = new DataColumn();
            col.ColumnName = "PhoneType";
            key.Columns.Add(col);

            col = new DataColumn();
            col.ColumnName = "Name";
            key.Columns.Add(col);

            int p = 1;
            int q = numKeys;
            while (p <= q)
            {
                col = new DataColumn();
                col.ColumnName = "Key-" + p.ToString();
                key.Columns.Add(col);
                p += 1;
            }

            DsMerge.Tables.Add(key);
        }

        /// <summary>
        /// Returns a boxed true as soon as any key value is non-empty, and false for an empty
        /// dictionary or one whose values are all empty.
        /// </summary>
        public object NullKeysControl(Dictionary<string, string> keyCol)
        {
            foreach(string k in keyCol.Values)
            {
                if (!string.IsNullOrEmpty(k))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Prints the insert entry printer phone keys
        /// </summary>
        /// <param name="numkeys">The numkeys.</param>
        /// <returns></returns>
        public string PrintExtensionKeys(int numkeys = 56, string foldername = null)
        {
            // numkeys sets how many Key-N columns exist, while the fill loop below runs up to
            // GetFunctionCount.
            MakedsMerge(numkeys);

            // When no key has a target, nothing is printed and "" is returned.
            if (Conversions.ToBoolean(NullKeysControl(_keys)))
            {
                int[] KeyOrder = BuildOrder();

                DataRow row = _dsMerge.Tables["Keys"].NewRow();
                row["Extension"] = _ext;
                row["Phonetype"] = _phoneType;

                foreach (DataRow r in _ds.Tables["SIPExtensions"].Rows)
                {
                    // Deleted rows are skipped because reading a deleted row's current values
                    // throws.
                    if ((r.RowState != DataRowState.Deleted) && Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(r["Extension"], _ext, false)))
                    {
                        row["Name"] = r["Name"];
                        break;
                    }
                }

                int func = 1;
                int count = GetFunctionCount;
                while (func <= count)
                {
                    // k is the 1-based key in the config. The dictionaries are zero-based, so the
                    // lookup below uses k-1.
                    int k = func;

                    // Now order the keys correctly
                    if (PhoneType == "snom760" || PhoneType == "snomd765")
                    {
                        // Buttons 1 to 4 are hard keys (a, b, c, d), and may not be included in configuration!! so manual offset needed:
                        k += 4;
                    }
                    else if (KeyOrder != null)
                    {
                        // An order table, when present, maps the printed position func to a config
                        // key number.
                        k = KeyOrder[func];
                    }

                    // Printed positions with no parsed key are left empty in the row. On a
                    // snom760, func 1 becomes k 5, so it shows the key stored under "4".
                    if (_keys.ContainsKey((k - 1).ToString()))
                    {
                        row["Key-" + func.ToString()] = FindExtensionNameByIndex(k - 1);
                    }

                    func += 1;
                }

                _dsMerge.Tables["Keys"].Rows.Add(row);

                // A null folder selects the interactive path of dialogs and printing, which
                // returns "". A given folder only builds the document and returns its path.
                if (foldername == null)
                {
                    PhoneTypeTemplateInfo FunctionKeyTemplateInfo = null;
                    // Hotdesk phones need a chosen key template, and cancelling the picker ends
                    // the method with an empty string.
                    if (_phoneType == "hotdesk")
                    {
                        frmPickFKeyTemplate picker = new frmPickFKeyTemplate();
                        if (picker.ShowDialog() != DialogResult.OK)
                        {
                            return string.Empty;
                        }
                        FunctionKeyTemplateInfo = picker.PhoneTypeTemplateInfo;
                    }

                    FolderBrowserDialog saveworkOrderFolder = new FolderBrowserDialog();


                    // The folder is asked for only once per instance and reused by later calls. A
                    // cancelled dialog leaves it empty, so nothing is printed and the next call
                    // asks again.
                    if (string.IsNullOrEmpty(_folderName))
                    {
                        saveworkOrderFolder.ShowDialog();
                        _folderName = saveworkOrderFolder.SelectedPath;
                    }

                    if (!string.IsNullOrWhiteSpace(_folderName))
                    {
                        if (FunctionKeyTemplateInfo == null)
                        {
                            // Without a picked template, the document is chosen by phone type.
                            PhoneTemplatePrinter.PrintDocument.Print(
                                _dsMerge,
                                _folderName,
                                _phoneType);
                        }
                        else
                        {
                            // With a picked template, the document record id and the label length
                            // limit come from the picker.
                            PhoneTemplatePrinter.PrintDocument.Print(
                                _dsMerge,
                                _folderName,
                                FunctionKeyTemplateInfo.FuncKeyDocRecId, 
                                FunctionKeyTemplateInfo.FuncKeyLabelMaxLen);
                        }
                    }
                }
                else
                {
                    // Builds the document in the given folder without any dialogs and hands its
                    // path to the caller.
                    string path = PhoneTemplatePrinter.PrintDocument.GetDocumentPath(
                                _dsMerge,
                                foldername,
                                _phoneType);
                    return path;
                }
            }
            return "";
        }


        /// <summary>
        /// A stored label takes precedence. Otherwise the key's target is resolved by
        /// FindExtensionName, which needs a _keys entry for this index.
        /// </summary>
        private object FindExtensionNameByIndex(int index)
        {
            if(Names.ContainsKey(index.ToString()) && !String.IsNullOrWhiteSpace(Names[index.ToString()]))
            {
                return Names[index.ToString()];
            }
            return FindExtensionName(_keys[index.ToString()]);
        }

        /// <summary>
        /// Resolves a key target by prefix. "dnd201" gives "DND " plus the name of 201, "swb..." is
        /// resolved as a switchbox, "sw..." as a plain extension, and "q5e201" gives
        /// name(5)/name(201). Any other value is looked up as it is.
        /// </summary>
        public String FindExtensionName(String ext)
        {
            // Empty input is returned as it is.
            if (String.IsNullOrEmpty(ext) | ext.Equals(DBNull.Value) | ext == null)
            {
                return ext;
            }

            if (ext.StartsWith("dnd"))
            {
                ext = LookupName(ext.Substring(3));
                ext = "DND " + ext;
                return ext;
            }
            else if (ext.StartsWith("swb"))
            {
                // Must be tested before "sw", because every "swb" value also starts with "sw".
                ext = LookupSwitchboxName(ext.Substring(3));
                return ext;
            }
            else if (ext.StartsWith("sw"))
            {
                ext = LookupName(ext.Substring(2));
                return ext;
            }
            else if (ext.StartsWith("q"))
            {
                // The "e" splits queue and member, for example "q5e201". A missing "e", or an "e"
                // at the end as in "q5e", gives "".
                int i = ext.IndexOf("e");
                if (i > 0 && ext.Length != (i + 1))
                {
                    string qExt = LookupName(ext.Substring(1, i - 1));
                    string EExt = LookupName(ext.Substring(i + 1));
                    ext = qExt + "/" + EExt;
                }
                else
                {
                    ext = "";

                }
                return ext;
            }
            else
            {
                ext = LookupName(ext);
                return ext;
            }
        }

        /// <summary>
        /// Searches SIPExtensions, SpeedDials, MobileNumbers, Switches and Queues in that order and
        /// returns the first match, ignoring deleted rows. When nothing matches, the input is
        /// returned.
        /// </summary>
        public String LookupName(String ext)
        {
            foreach (DataRow r in _ds.Tables["SIPExtensions"].Rows)
            {
                if ((r.RowState != DataRowState.Deleted) && (r["Extension"].ToString() ?? "") == (ext ?? ""))
                {
                    // Extension names longer than 25 characters are cut to their first 25, with no
                    // suffix.
                    if (r["Name"].ToString().Length > 25)
                    {
                        return r["Name"].ToString().Substring(0, 25);
                    }

                    // A database null name falls back to the extension number itself.
                    object L1 = Interaction.IIf(r["Name"].Equals(DBNull.Value), ext, r["Name"].ToString());

                    return Conversions.ToString(L1);
                }
            }

            foreach (DataRow r in _ds.Tables["SpeedDials"].Rows)
            {
                if ((r.RowState != DataRowState.Deleted) && (r["Number"].ToString() ?? "") == (ext ?? ""))
                {
                    // Speed dial names are cut to 20 characters before " speed" is added, to leave
                    // room for the suffix.
                    if (r["Name"].ToString().Length > 20)
                    {
                        return r["Name"].ToString().Substring(0, 20) + " speed";
                    }

                    object L2 = Interaction.IIf(r["Name"].Equals(DBNull.Value), ext, r["Name"].ToString() + " speed");
                    return Conversions.ToString(L2);
                }
            }

            foreach (DataRow r in _ds.Tables["MobileNumbers"].Rows)
            {
                // A mobile row matches on either its Mobile number or its Extension.
                if ((r.RowState != DataRowState.Deleted) && ((r["Mobile"].ToString() ?? "") == (ext ?? "") | (r["Extension"].ToString() ?? "") == (ext ?? "")))
                {
                    if (r["InvoiceText"].ToString().Length > 20)
                    {
                        // Mobile entries are labelled from InvoiceText, cut to 20 characters plus
                        // " mobil".
                        return r["InvoiceText"].ToString().Substring(0, 20) + " mobil";
                    }

                    object L3 = Interaction.IIf(r["Name"].Equals(DBNull.Value), ext, r["InvoiceText"].ToString() + " mobil");
                    return Conversions.ToString(L3);
                }
            }


            foreach (DataRow r in _ds.Tables["Switches"].Rows)
            {
                if ((r.RowState != DataRowState.Deleted) && (r["Extension"].ToString() ?? "") == (ext ?? ""))
                {
                    // Switch names follow the same 25-character cut as extensions.
                    if (r["Name"].ToString().Length > 25)
                    {
                        return r["Name"].ToString().Substring(0, 25);
                    }

                    object L3 = Interaction.IIf(r["Name"].Equals(DBNull.Value), ext, r["Name"].ToString());
                    return Conversions.ToString(L3);
                }
            }

            foreach (DataRow r in _ds.Tables["Queues"].Rows)
            {
                if ((r.RowState != DataRowState.Deleted) && (r["Extension"].ToString() ?? "") == (ext ?? ""))
                {
                    // Queue names follow the same 25-character cut as extensions.
                    if (r["Name"].ToString().Length > 25)
                    {
                        return r["Name"].ToString().Substring(0, 25);
                    }

                    object L3 = Interaction.IIf(r["Name"].Equals(DBNull.Value), ext, r["Name"].ToString());
                    return Conversions.ToString(L3);
                }
            }
            return ext;
        }

        /// <summary>
        /// Expects "&lt;parent&gt;e&lt;line&gt;". For "300e2" it finds the switchbox with Extension
        /// 300 and returns the name of its entry numbered 2. Any failed step returns the input
        /// unchanged.
        /// </summary>
        public String LookupSwitchboxName(String ext)
        {
            if (!switchBoxes.Any())
            {
                return ext;
            }

            int separatorIndex = ext.IndexOf("e");

            // An "e" that is missing or comes first leaves no parent number to parse.
            if (separatorIndex <= 0)
            {
                return ext;
            }

            var parentNumberString = ext.Substring(0, separatorIndex);

            if (!decimal.TryParse(parentNumberString, out decimal formatted))
            {
                return ext;
            }
            var switchBoxFound = switchBoxes.Where(x => x.Extension == formatted).FirstOrDefault();
            if (switchBoxFound == null)
            {
                return ext;
            }
            var lineNumberString = ext.Substring(separatorIndex + 1);
            if (!int.TryParse(lineNumberString, out int number))
            {
                return ext;
            }
            // A line number with no matching entry, or an entry without a name, keeps the input.
            ext = switchBoxFound.SwitchBoxExtensions.Where(x => x.Number == number).FirstOrDefault()?.Name ?? ext;
            return ext;
        }

        /// <summary>
        /// Returns the key count passed to the constructor, the same value as NumKeys.
        /// </summary>
        public int GetFunctionCount
        {
            get
            {
                return _numKeys;
            }
        }
        public int NumKeys
        {
        get { return _numKeys; }
        }

        /// <summary>
        /// A null result makes PrintExtensionKeys use the key numbers in sequence, apart from the
        /// fixed offset for snom760 and snomd765.
        /// </summary>
        public int[] BuildOrder()
        {
            return null;
        }
    }
}
