/*
 * Edits the function keys, sidecar keys and phone-wide settings (language, time zone, ringer, call
 * waiting, 24-hour clock, missed calls) of one extension. The constructor picks one of two data
 * paths from PhoneConfigService.IsPhoneProducerSupported: a PhoneConfigService instance that reads
 * keys from the phone config, or the extension ID plus values that clsSnom reads itself. frm_Load
 * then builds key controls at run time, named "txt{n}", "Name_txt{n}" and "type_Combo{n}", and
 * fills them. Every later read and write finds those controls by name through the cached
 * AllControls or AllPageControls lists. OK gathers the keys, validates them, saves them through
 * the chosen path and writes the settings back into the caller's DataSet.
 */
using PhoneConfig;
using PhoneConfig.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using AsteriskService.Services.DTO;
using ApiClients.SwitchBoxAPI;
using Autofac;
using Telerik.WinControls.UI;
using VirtualPBXNew.My;

namespace VirtualPBXNew
{
    public partial class frmSNOMsetup
    {
        /// <summary>
        /// Caller's DataSet. This form reads its "PhoneTypes" and "SIPExtensions" tables, and
        /// PhoneConfigHelper.UpdatePhoneConfig writes the chosen settings into it when OK is
        /// pressed.
        /// </summary>
        private DataSet _ds;
        /// <summary>
        /// Set only on the legacy path in the constructor, so it stays 0 when the producer is
        /// supported. It is still passed to frmExtensionsType by Copy To All.
        /// </summary>
        private int _extensionID;
        private string _ext;
        /// <summary>
        /// _Company and _ext go through Convert.ToInt32 in many places, so both must hold integer
        /// text or those calls throw FormatException.
        /// </summary>
        private string _Company;
        private string _PhoneType;
        private string _Language;
        private string Config;
        /// <summary>
        /// Helper built in the constructor. It supplies the window title, the config strings, the
        /// key count, tag reads (GetKey), the copy-from list, name filling and export.
        /// </summary>
        private ClsSNOMPrintExtension clsSnom;
        /// <summary>
        /// Created only when _isPhoneProducerSupported is true and null otherwise, so every use of
        /// it sits behind that flag.
        /// </summary>
        private PhoneConfigService _phoneConfigService;
        private bool _isPhoneProducerSupported;
        private readonly ISwitchBoxClient switchBoxClient;

        /// <summary>
        /// The order matters: InitializeComponent must run first because frm_Load and the lookups
        /// rely on designer controls such as tabKeys. numkeys set here is replaced later by
        /// clsSnom.NumKeys in frm_Load.
        /// </summary>
        public frmSNOMsetup(DataSet ds, string Company, string ext, string PhoneType, string Language, int funckeyscount)
        {

            InitializeComponent();
            _ds = ds;
            _ext = ext;
            _PhoneType = PhoneType;
            _Company = Company;
            _Language = Language;
            numkeys = funckeyscount;
            clsSnom = new ClsSNOMPrintExtension(_ds, _Company, _ext, _PhoneType, _Language, funckeyscount);
            // Decided once here and then read by load, fill, copy and save to choose between the
            // service path and the legacy path.
            this._isPhoneProducerSupported = PhoneConfigService.IsPhoneProducerSupported(jalvoTra.Helper.ZalmenixData, Convert.ToInt32(_Company), Convert.ToInt32(_ext)); //in service
            if (this._isPhoneProducerSupported)
            {
                // This LocalConfig is what the service parses. frm_Load later overwrites the field
                // with clsSnom.LocalConfig, but the service already holds this value.
                this.LocalConfig = PhoneConfigHelper.FindProperConfig(jalvoTra.Helper.ZalmenixData, _ds, this._ext, this._Language, Convert.ToInt32(this._Company), this._PhoneType);
                this._phoneConfigService = PhoneConfigService.Create(jalvoTra.Helper.ZalmenixData, null, this.LocalConfig, Convert.ToInt32(this._ext), Convert.ToInt32(this._Company), false);
                // Fills _phoneConfigService.Keys, which getFunctionKeys later copies into the key
                // text boxes.
                this._phoneConfigService.GetFunctionKeysFromConfig();
            }
            else // old solution.
            {
                // Database ID of this extension. The legacy path uses it to load keys from the
                // company table and to stamp SipExtensionsId on keys before saving.
                this._extensionID = PhoneConfigService.GetExtensionID(jalvoTra.Helper.ZalmenixData, Convert.ToInt32(this._Company), Convert.ToInt32(this._ext));
                clsSnom.SetPhoneConfigValues(); // Set values to show in set up.
            }

            // Resolved last. It is only used in LoadSwitchboxes, which runs after the form has
            // been built.
            switchBoxClient = jalvoTra.IOC.diContainer.Resolve<ISwitchBoxClient>();
        }
        public bool LineKeys = false; //To format if the model SNOM820

        private Collection Keys = new Collection();
        private Collection Names = new Collection();
        /// <summary>
        /// Filled by LoadSwitchboxes and then handed to clsSnom.SwitchBoxes.
        /// </summary>
        private List<Communicator.Services.DTO.SwitchBox> switchBoxes = new List<Communicator.Services.DTO.SwitchBox>();

        /// <summary>
        /// Total key slots, sidecar slots included. The function-key tab shows numkeys -
        /// SideCarCount of them, and sidecar boxes continue the numbering: with numkeys 20 and
        /// SideCarCount 8, the main boxes are txt1..txt12 and the sidecar boxes txt13..txt20.
        /// </summary>
        private int numkeys = 12;
        /// <summary>
        /// Working copy of the config text. UpdateValue edits this string in place and
        /// UpdateFunctions returns it.
        /// </summary>
        private string LocalConfig = "";
        private string LocalConfig2 = "";
        /// <summary>
        /// Models that lay function keys out six per column and use CreateSideCar320Style for
        /// sidecars.
        /// </summary>
        private readonly string[] PhonesLike320 = {"snom320", "snom360", "snom370"};
        /// <summary>
        /// Set by the sidecar builders and used by TabControl1_SelectedIndexChanged to size the
        /// form when a sidecar tab is selected.
        /// </summary>
        private int sideWidth = 0;
        private int sideHeight = 0;
        /// <summary>
        /// Lazily filled cache. It is first read in getFunctionKeys during load, after all dynamic
        /// key and sidecar controls exist. Any control added after the first read is missing from
        /// it.
        /// </summary>
        private IEnumerable<Control> _allControls = null;
        /// <summary>
        /// Per-page cache keyed by page Name. A page's list is frozen at the first access made
        /// while that page is selected.
        /// </summary>
        private Dictionary<string, IEnumerable<Control>> _allPageControls = new Dictionary<string, IEnumerable<Control>>();
        /// <summary>
        /// Default form size for the function-key tab. makeKeys and makeKeysByControl widen it as
        /// they open new columns.
        /// </summary>
        private int functkeywidth = 558;
        private int functkeyheight = 530;
        /// <summary>
        /// Together with oldValue, records whether a number box differs from the value it had
        /// before the current edit began. txt_Leave reads it and then resets both.
        /// </summary>
        private bool isTextChanged = false;
        //remember first old value to compare with on leave event
        private string oldValue = "";

        /// <summary>
        /// Runs jalvoTra.Helper.GetControls over the form's Controls once and returns the same
        /// sequence afterwards.
        /// </summary>
        private IEnumerable<Control> AllControls
        {
            get
            {
                if (_allControls == null)
                {
                    _allControls = jalvoTra.Helper.GetControls(this.Controls);
                }

                return _allControls;
            }
        }

        /// <summary>
        /// Same idea as AllControls, but limited to the selected page. Fill, Clear, Auto Fill Names
        /// and txt_Leave use it, so those actions only touch the visible tab.
        /// </summary>
        private IEnumerable<Control> AllPageControls
        {
            get
            {
                if (_allPageControls.ContainsKey(rpvSnom.SelectedPage.Name) == false)
                {
                    _allPageControls.Add(rpvSnom.SelectedPage.Name, jalvoTra.Helper.GetControls(rpvSnom.SelectedPage.Controls));
                }
                return _allPageControls[rpvSnom.SelectedPage.Name];
            }
        }

        /// <summary>
        /// Number of sidecar key slots for the current phone type. It is read from the first
        /// PhoneTypes row whose PhoneType matches and whose SideCarCount is not null, and is 0 when
        /// no such row exists. The Select query runs again on every access.
        /// </summary>
        private int SideCarCount
        {
            get
            {
                int SideCount = 0;
                DataRow[] PhoneTypes = _ds.Tables["PhoneTypes"].Select("PhoneType = '" + _PhoneType + "' AND NOT SideCarCount IS NULL");
                if (PhoneTypes.Length > 0)
                {
                    SideCount = Convert.ToInt32(PhoneTypes[0]["SideCarCount"]);
                }
                return SideCount;
            }
        }

        /// <summary>
        /// Matches the three sidecar tabs, tabSideCar to tabSideCar3.
        /// </summary>
        private int MaxNrOfSideCars
        {
            get
            {
                return 3;
            }
        }

        private bool IsLike320
        {
            get
            {
                return PhonesLike320.Contains(_PhoneType);
            }
        }

        /// <summary>
        /// Lays sidecar items out two columns per tab over up to three tabs. With SideCarCount 36
        /// the column divisor is 36/6 = 6, so a column ends every 6 items, and the tab divisor is
        /// 12. Items 1–12 go on tab 1, 13–24 on tab 2 and 25–36 on tab 3. Each item adds 64 px,
        /// giving sideHeight 12 + 6·64 = 396. The last tab ends with Hor 394, giving sideWidth 409.
        /// </summary>
        private void CreateSideCar()
        {
            // With no sidecar slots, all three sidecar tabs are removed and no panels are created.
            if (SideCarCount <= 0)
            {
                rpvSnom.Pages.Remove(tabSideCar);
                rpvSnom.Pages.Remove(tabSideCar2);
                rpvSnom.Pages.Remove(tabSideCar3);
                return;
            }

            int Hor = 12;
            int Ver = 12;
            int currentTab = 1; // Which tab to show sidecar on.
            for (int i = 1; i <= SideCarCount; i++)
            {
                var sidecar = CreateSideCarItem(i);
                addToSideCarTab(currentTab, sidecar);
                sidecar.Left = Hor;
                sidecar.Top = Ver;
                Ver = Ver + sidecar.Height - 1;
                // The remainder is computed in floating point, so a column ends only where i is an
                // exact multiple of the quotient, or at the last item.
                if (!(i % (SideCarCount / (MaxNrOfSideCars * 2d)) == 0) && !(i == SideCarCount))
                {
                    continue;
                }

                sideHeight = Ver;
                Ver = 12;
                Hor = Hor + 191;

                // Moves to the next tab after a third of the items, except at the last item, and
                // restarts the horizontal position at the left edge.
                if (i % (SideCarCount / (double)MaxNrOfSideCars) == 0 & i != SideCarCount)
                {
                    currentTab++;
                    Hor = 12;
                }
            }

            sideWidth = Hor + 15;

            // Removes trailing tabs that received no items. When only the first tab is used, its
            // caption drops the number.
            if (currentTab < 3)
            {
                rpvSnom.Pages.Remove(tabSideCar3);
                if (currentTab < 2)
                {
                    rpvSnom.Pages.Remove(tabSideCar2);
                    tabSideCar.Text = "Side Car"; // No need to name it 1 if it is the only one.
                }
            }
        }

        /// <summary>
        /// Staggered layout for 320-like phones. The rowCol formula changes value at i = 11, 21,
        /// 32, 42…, and the item at each change is still placed in the old column before the break.
        /// So items 1–11 fill column 0, items 12–21 fill column 1 (shifted down half an item), and
        /// items 22–32 fill column 2. An extra 15 px gap follows each odd-numbered column.
        /// </summary>
        private void CreateSideCar320Style()
        {
            if (SideCarCount <= 0)
            {
                rpvSnom.Pages.Remove(tabSideCar);
                rpvSnom.Pages.Remove(tabSideCar2);
                rpvSnom.Pages.Remove(tabSideCar3);
                return;
            }

            int Hor = 12;
            int Ver = 12;

            double prevRow = 0;
            int currentTab = 1;

            for (int i = 1; i <= SideCarCount; i++)
            {
                var rowCol = Math.Floor(i / 21d) * 2d + Math.Floor((i % 21) / 11d);
                var sidecar = CreateSideCarItem(i);
                addToSideCarTab(currentTab, sidecar);
                sidecar.Left = Hor;
                sidecar.Top = Ver;
                Ver = Ver + sidecar.Height - 1;
                if (rowCol == prevRow)
                {
                    continue;
                }

                // Stores the column index just reached, so the following items are compared
                // against it.
                prevRow = Convert.ToInt32(Math.Round(rowCol)); //Known as integer
                // Keeps the tallest column height, because the half-item offset makes the odd
                // columns end lower.
                sideHeight = Math.Max(Ver, sideHeight);
                Ver = 12;
                Hor = Hor + 191;

                if (rowCol % 2 == 1)
                {
                    Ver = Convert.ToInt32(Ver + Math.Round(Math.Floor(sidecar.Height / (double) 2)));
                }
                else
                {
                    Hor = Hor + 15;
                }

                // Switches tab every SideCarCount/3 items, up to the third tab, and resets the
                // horizontal position.
                if (i % (SideCarCount / (double)MaxNrOfSideCars) == 0 & currentTab != MaxNrOfSideCars)
                {
                    currentTab++;

                    Hor = 12;
                }
            }

            sideWidth = Hor;
        }

        /// <summary>
        /// Maps a tab number to a sidecar page. Any value other than 2 or 3 falls back to the first
        /// sidecar tab.
        /// </summary>
        private void addToSideCarTab(int Index, RadPanel panel)
        {
            switch (Index)
            {
                case 3:
                    tabSideCar3.Controls.Add(panel);
                    break;
                case 2:
                    tabSideCar2.Controls.Add(panel);
                    break;
                default:
                    tabSideCar.Controls.Add(panel);
                    break;
            }
        }

        /// <summary>
        /// Builds one 192×65 panel with a name box and a number box. Their names continue after the
        /// main keys as numkeys - SideCarCount + order, so the same name-based lookups cover
        /// sidecar keys. Those lookups filter on RadTextBox, so they find these boxes only if
        /// RadIconTextBox is assignable to RadTextBox.
        /// </summary>
        private RadPanel CreateSideCarItem(int order)
        {
            var panel = new RadPanel();
            panel.Text = order.ToString();
            panel.Size = new Size(192, 65);
            panel.Margin = new Padding(0);
            panel.TextAlignment = ContentAlignment.TopLeft;
            panel.Font = new Font("Segoe UI", 12, FontStyle.Bold);

            // Adding name field to panel
            var nametxt = new elbeLix.RadIconTextBox();
            nametxt.Name = "Name_txt" + (numkeys - SideCarCount + order);
            nametxt.Icon = My.Resources.Resources.user;
            nametxt.NullText = Translations.Translation.GetTranslation("Name");
            nametxt.Size = new Size(162, 24);
            nametxt.Location = new Point(25, 8);
            nametxt.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular);
            panel.Controls.Add(nametxt);

            // Adding number field to panel
            nametxt = new elbeLix.RadIconTextBox();
            nametxt.Name = "txt" + (numkeys - SideCarCount + order);
            nametxt.Icon = My.Resources.Resources.number;
            nametxt.NullText = Translations.Translation.GetTranslation("Number");
            nametxt.Size = new Size(162, 24);
            nametxt.Location = new Point(25, 35);
            nametxt.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular);

            // Only the number box gets the change-tracking handlers. The name box has none, as
            // with makeKeys.
            nametxt.TextChanged += txt_TextChanged;
            nametxt.TextChanging += txt_TextChanging;
            nametxt.Leave += txt_Leave;

            panel.Controls.Add(nametxt);

            return panel;
        }

        /// <summary>
        /// The order is required. numkeys must come from clsSnom before the key controls are built,
        /// and all dynamic controls must exist before getFunctionKeys first reads AllControls,
        /// which freezes that cache.
        /// </summary>
        private async void frm_Load(object sender, EventArgs e)
        {
            // On the legacy path, "Snom" is removed from the title that clsSnom supplies.
            this.Text = _isPhoneProducerSupported == true ? clsSnom.Text : clsSnom.Text.Replace("Snom", "");
            this.Config = clsSnom.Config;
            this.LocalConfig = clsSnom.LocalConfig;
            this.LocalConfig2 = clsSnom.LocalConfig2;
            this.numkeys = clsSnom.NumKeys;
           
            // snomd345 uses composite NameNumberPhoneControl rows and gets no type combo boxes.
            // Every other model uses makeKeys.
            if (_PhoneType == "snomd345")
            {
                makeKeysByControl();
            }
            else
            {
                makeKeys();
            }
            LoadCopyFromExtensions();
            if (IsLike320)
            {
                CreateSideCar320Style();
            }
            else
            {
                CreateSideCar();
            }

            getFunctionKeys();

            if (this._isPhoneProducerSupported == true)
            {
                getOtherValues();
            }
            else
            {
                getOtherValues_NotSupported();
            }

            // Load returns to the message loop at this await, so the tab-based sizing below runs
            // only after the switchbox list has arrived.
            await LoadSwitchboxes();
            TabControl1_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Loads switchboxes for jalvoTra.Helper.CurrentCompany, not for _Company, and shares the
        /// list with clsSnom.
        /// </summary>
        private async Task LoadSwitchboxes()
        {
            switchBoxes = await switchBoxClient.GetSwitchBoxes(jalvoTra.Helper.CurrentCompany);

            clsSnom.SwitchBoxes = switchBoxes;
        }

        /// <summary>
        /// drpCopyFromSource_SelectedIndexChanged casts the selected item to SIPExtensionComboItem,
        /// so the items supplied here must be of that type.
        /// </summary>
        private void LoadCopyFromExtensions()
        {
            drpCopyFromSource.Items.Clear();
            foreach (var extension in clsSnom.GetAvailableExtensionsForCopy())
                drpCopyFromSource.Items.Add(extension);
        }


        /// <summary>
        /// Runs once the form is first shown, by which point the dynamic key controls from Load
        /// already exist.
        /// </summary>
        private void frmSNOMsetup_Shown(object sender, EventArgs e)
        {
            ReadOnlyAccessControl.FormControlsEnabledState(this);

        }

        /// <summary>
        /// Column headers at x offsets 50, 130 and 260 from hor. These match the offsets of the
        /// number box, name box and type combo in makeKeys.
        /// </summary>
        private void AddTitles(int ver, int hor)
        {
            //Adding titles
            var titlelbl = new RadLabel();
            titlelbl.Text = Translations.Translation.GetTranslation("Number");
            titlelbl.Left = hor + 50;
            titlelbl.Top = ver;
            tabKeys.Controls.Add(titlelbl);

            titlelbl = new RadLabel();
            titlelbl.Text = Translations.Translation.GetTranslation("Name");
            titlelbl.Left = hor + 130;
            titlelbl.Top = ver;
            tabKeys.Controls.Add(titlelbl);

            titlelbl = new RadLabel();
            titlelbl.Text = Translations.Translation.GetTranslation("Type");
            titlelbl.Left = hor + 260;
            titlelbl.Top = ver;
            tabKeys.Controls.Add(titlelbl);

        }

        /// <summary>
        /// By default, key rows are 30 px apart and a new column starts every 12 keys. Its x
        /// position is the key number integer-divided by 12 times 380: key 13 gives 380, and
        /// functkeywidth becomes 775. 320-like phones and d375 break every 6 keys instead, so key 7
        /// gives 380. The "760" and "720" types use fixed breaks at given key numbers.
        /// </summary>
        private void makeKeys()
        {
            short ver = 30;
            short hor = 10;

            // Add titles
            AddTitles(10, 10);

            for (int i = 1, loopTo = numkeys - SideCarCount; i <= loopTo; i++)
            {
                // For "760", a 10 px gap is added before key 5 and headers are drawn again at the
                // top of the current column.
                if (_PhoneType == "760" & i == 5)
                {
                    ver = Convert.ToInt16(ver + 10);
                    // Add more titles
                    AddTitles(10, hor);
                }

                // Next column
                if (_PhoneType == "760" & i == 11) // got to 12 keys
                {
                    // For "760", keys 11 onward go to a second column 260 px right, starting at y
                    // 160 under new headers.
                    hor = Convert.ToInt16(hor + 260);
                    ver = 160;
                    // Add more titles
                    AddTitles(ver - 20, hor);
                }
                else if (_PhoneType == "720" & i == 7) // got to 8 keys
                {
                    hor = Convert.ToInt16(hor + 260);
                    ver = 30;
                    // Add more titles
                    AddTitles(10, hor);
                }
                else if (_PhoneType == "720" & i == 13)
                {
                    // For "720", key 13 returns to the left column and continues at y 210.
                    hor = 10;
                    ver = 210;
                }
                else if (IsLike320 | _PhoneType == "d375")
                {
                    if (i % 6 == 1 & i > 1)
                    {
                        hor = Convert.ToInt16(i / 6 * 380);
                        ver = 30;
                        // Add more titles
                        AddTitles(10, hor);
                        functkeywidth = hor + 395;
                    }
                }
                else if (i % 12 == 1 & i > 1)
                {
                    hor = Convert.ToInt16(i / 12 * 380);
                    ver = 30;
                    // Add more titles
                    AddTitles(10, hor);
                    functkeywidth = hor + 395;
                }

                var keybtn = new RadButton();
                keybtn.Text = i.ToString();
                keybtn.Left = hor;
                keybtn.Top = ver;
                keybtn.Width = 40; // small button
                keybtn.TabIndex = 123312;
                tabKeys.Controls.Add(keybtn);

                var keytxt = new RadTextBox();
                // This name, with Name_txt{i} and type_Combo{i}, is the only link between a key
                // index and its controls. getFunctionKeys, btnOK_Click, ClearKeys and
                // BtnFkCopyToAll_Click all find controls by these strings.
                keytxt.Name = "txt" + i;
                keytxt.Left = hor + 50;
                keytxt.Top = ver;
                keytxt.Width = 70; // Small textbox
                keytxt.TabIndex = i - 1;
                keytxt.NullText = Translations.Translation.GetTranslation("Number");
                keytxt.TextChanged += txt_TextChanged;
                keytxt.TextChanging += txt_TextChanging;
                keytxt.Leave += txt_Leave;
                tabKeys.Controls.Add(keytxt);

                var nametxt = new RadTextBox();
                nametxt.Name = "Name_txt" + i;
                nametxt.Left = hor + 130;
                nametxt.Top = ver;
                nametxt.Width = 120; // Large textbox
                nametxt.TabIndex = i - 1;
                nametxt.NullText = Translations.Translation.GetTranslation("Name");
                tabKeys.Controls.Add(nametxt);

                // Index 0 is BLF and index 1 is Transfer. getFunctionKeys sets SelectedIndex from
                // (int)FunctionType and OK parses the text back with Enum.Parse, so the items must
                // match FunctionKeyType by both position and name.
                var typecmb = new ComboBox();
                typecmb.Name = "type_Combo" + i;
                typecmb.Left = hor + 260;
                typecmb.Top = ver;
                typecmb.Width = 100;
                typecmb.TabIndex = i - 1;
                typecmb.Items.Add("BLF");
                typecmb.Items.Add("Transfer");
                typecmb.DropDownStyle = ComboBoxStyle.DropDownList;
                typecmb.SelectedIndex = 0;
                tabKeys.Controls.Add(typecmb);

                ver = Convert.ToInt16(ver + 30);
            }
        }

        /// <summary>
        /// Six controls per column. Each new column moves right by the control's width minus 1, and
        /// rows overlap by 1 px. ctrlKey is created only to read a control's size. The form height
        /// is six rows plus 160 px.
        /// </summary>
        private void makeKeysByControl()
        {
            int ver = 30;
            int hor = 10;

            var ctrlKey = new NameNumberPhoneControl();
            for (int i = 1, loopTo = numkeys - SideCarCount; i <= loopTo; i++)
            {
                if (i % 6 == 1 & i > 1)
                {
                    hor = hor + ctrlKey.Width - 1;
                    ver = 30;
                    functkeywidth = hor + 240;
                }

                var ctrl = new NameNumberPhoneControl();
                ctrl.LabelNo = i.ToString();
                ctrl.Left = hor;
                ctrl.Top = ver;
                ctrl.TabIndex = 123312 + i;
                ctrl.TextBox_Number.Name = "txt" + i;
                ctrl.TextBox_Name.Name = "Name_txt" + i;
                ctrl.TextBox_Number.TextChanged += txt_TextChanged;
                ctrl.TextBox_Number.TextChanging += txt_TextChanging;
                ctrl.TextBox_Number.Leave += txt_Leave;
                tabKeys.Controls.Add(ctrl);


                // Next line
                ver = ver + Convert.ToInt32(ctrl.Height) - 1;
            }
            functkeyheight = ctrlKey.Height * 6 + 160;
        }

        /// <summary>
        /// Reads phone settings from config tags through clsSnom.GetKey. An empty result leaves the
        /// control at its designer default, so 24-hour format stays checked when the tag is absent.
        /// The value "on" checks a box and any other non-empty value clears it.
        /// </summary>
        private void getOtherValues()
        {
            string val = clsSnom.GetKey("<language>", "</language>");
            if (!string.IsNullOrEmpty(val))
            {
                // already returns short version
                cmbLanguage.SelectedItem = val;
            }

            val = clsSnom.GetKey("<timezone>", "</timezone>");
            if (!string.IsNullOrEmpty(val))
            {
                cmbTimeZone.SelectedItem = val;
            }

            // call waiting
            val = clsSnom.GetKey("<call_waiting>", "</call_waiting>");
            if (!string.IsNullOrEmpty(val))
            {
                if (val == "on")
                {
                    chkCallWaiting.Checked = true;
                }
                else
                {
                    chkCallWaiting.Checked = false;
                }
            }

            // 24h
            val = clsSnom.GetKey("<time_24_format>", "</time_24_format>");
            if (!string.IsNullOrEmpty(val))
            {
                if (val == "on")
                {
                    chk24HourFormat.Checked = true;
                }
                else
                {
                    chk24HourFormat.Checked = false;
                }
            }

            // Find right extension
            int id = clsSnom.FindExtensionLine(_ext);
            // Missed calls
            string element = "<record_missed_calls idx=\"" + id + "\" perm=\"\">";
            val = clsSnom.GetKey(element, "</record_missed_calls>");
            if (!string.IsNullOrEmpty(val))
            {
                if (val == "on")
                {
                    chkShowMissedCalls.Checked = true;
                }
                else
                {
                    chkShowMissedCalls.Checked = false;
                }
            }

            // Ringer
            element = "<user_ringer idx=\"" + id + "\" perm=\"\">";
            val = clsSnom.GetKey(element, "</user_ringer>");
            // The ringer is the only setting with a fallback: Ringer6 is used when the tag is
            // missing or empty.
            if (string.IsNullOrEmpty(val))
            {
                cmbRinger.SelectedItem = "Ringer6";
            }
            else
            {
                cmbRinger.SelectedItem = val;
            }
        }

        /// <summary>
        /// Reads the settings that clsSnom.SetPhoneConfigValues loaded in the constructor. Unlike
        /// the config path, the three check boxes are always assigned, and the language code goes
        /// through PhoneConfigHelper.GetLanguage before it is matched against the combo items.
        /// </summary>
        private void getOtherValues_NotSupported()
        {
            // languag
            string val = clsSnom.PhoneConfigLanguage;
            if (!string.IsNullOrEmpty(val))
            {
                cmbLanguage.SelectedItem = PhoneConfigHelper.GetLanguage(val);
            }

            // timezore
            val = clsSnom.Timezone;
            if (!string.IsNullOrEmpty(val))
            {
                cmbTimeZone.SelectedItem = val;
            }

            //Callwaiting
            chkCallWaiting.Checked = Convert.ToBoolean(clsSnom.CallWaiting);

            //24hoursFormat
            chk24HourFormat.Checked = Convert.ToBoolean(clsSnom.Use24HourFormat);

            // Missed calls
            chkShowMissedCalls.Checked = Convert.ToBoolean(clsSnom.ShowMissedCalls);

            // Ringer
            val = clsSnom.Ringer;
            if (string.IsNullOrEmpty(val))
            {
                cmbRinger.SelectedItem = "Ringer6";
            }
            else
            {
                cmbRinger.SelectedItem = val;
            }
        }

        /// <summary>
        /// Takes keys from the service on the supported path, or from the company function-key
        /// table by extension ID on the legacy path.
        /// </summary>
        private void getFunctionKeys()
        {
            if (this._isPhoneProducerSupported == true)
            {
                // Use from service
                getFunctionKeys(_phoneConfigService.Keys);
            }
            else
            {
                var keys = PhoneConfigService.GetCompanyFunctionKeys(jalvoTra.Helper.ZalmenixData, Convert.ToInt32(_Company), this._extensionID);
                getFunctionKeys(keys);
            }
        }

        /// <summary>
        /// Copies keys into the boxes named after OrderIndex + 1: OrderIndex 0 fills txt1,
        /// Name_txt1 and type_Combo1. Keys without a matching control are skipped. Boxes with no
        /// key in the list keep their text, which is why the copy-from path calls ClearKeys first.
        /// A null list changes nothing.
        /// </summary>
        private void getFunctionKeys(List<PhoneFunctionKey> keys)
        {
            if (keys == null)
                return;
            List<PhoneFunctionKey> keyList = keys.OrderBy(p => p.Number).ToList();
            var radControls = AllControls.Where(v => typeof(RadTextBox).IsAssignableFrom(v.GetType()));
            var comboControls = AllControls.Where(v => typeof(ComboBox).IsAssignableFrom(v.GetType()));
            foreach (PhoneFunctionKey item in keyList)
            {
                var radTextBoxDest = (RadTextBox)radControls.Where(v => (v.Name ?? "") == "txt" + (item.OrderIndex + 1)).ElementAtOrDefault(0);
                if (radTextBoxDest != null)
                {
                    radTextBoxDest.Text = item.Number;
                }
                var radTextBoxLabel = (RadTextBox)radControls.Where(v => (v.Name ?? "") == "Name_txt" + (item.OrderIndex + 1)).FirstOrDefault();
                if (radTextBoxLabel != null)
                {
                    radTextBoxLabel.Text = item.Label;
                }
                var funcKeyType = (ComboBox)comboControls.Where(v => (v.Name ?? "") == "type_Combo" + (item.OrderIndex + 1)).FirstOrDefault();
                if (funcKeyType != null)
                {
                    funcKeyType.SelectedIndex = (int)item.FunctionType;
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Builds one PhoneFunctionKey for every index from 0 to numkeys - 1, sidecar slots
        /// included. So a txt{n} box and a Name_txt{n} box must exist for each n from 1 to numkeys.
        /// The type is set only where a type combo exists and shows text.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                var radControls = AllControls.Where(v => typeof(RadTextBox).IsAssignableFrom(v.GetType()));
                var comboControls = AllControls.Where(v => typeof(ComboBox).IsAssignableFrom(v.GetType()));
                var keys = new List<PhoneFunctionKey>();
                for (int i = 0, loopTo = numkeys - 1; i <= loopTo; i++)
                {
                    var key = new PhoneFunctionKey();
                    key.OrderIndex = i;
                    key.Company = Convert.ToInt32(_Company);
                    key.Type = KeyType.Number;
                    RadTextBox keyDisplayTextBox = (RadTextBox)radControls.Where(v => (v.Name ?? "") == "txt" + (i + 1)).ElementAtOrDefault(0);
                    key.Number = keyDisplayTextBox.Text;
                    RadTextBox labelKeyTextBox = (RadTextBox)radControls.Where(v => (v.Name ?? "") == "Name_txt" + (i + 1)).FirstOrDefault();
                    key.Label = labelKeyTextBox.Text;
                    ComboBox typeKeyCombo = (ComboBox)comboControls.Where(v => (v.Name ?? "") == "type_Combo" + (i + 1)).FirstOrDefault();
                    if (typeKeyCombo != null)
                    {
                        if (!string.IsNullOrEmpty(typeKeyCombo.Text))
                        {
                            key.FunctionType = (FunctionKeyType)Enum.Parse(typeof(FunctionKeyType), typeKeyCombo.Text);
                        }
                    }
                    // A label with any of these characters stops the whole save before anything is
                    // written. The offending box gets focus and the form stays open, because
                    // returning skips the DialogResult below.
                    if (Common.HasEscapeCharacters(labelKeyTextBox.Text))
                    {
                        labelKeyTextBox.Focus();
                        Telerik.WinControls.RadMessageBox.Show("Escape characters ： < > & \" ' not allowed", this.Text, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                        return;
                    }
                    keys.Add(key);
                }

                // Validate with jscript from db.
                var retVal = PhoneConfigHelper.JSValidateNumbers(jalvoTra.Helper.JScript.FieldValidationRulesDataSource, jalvoTra.Helper.JScript.FieldValidationJScriptFunctionsDataSource, keys);
                if (retVal.IsValidated == false)
                {
                    Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation(retVal.ErrorMessage), Translations.Translation.GetTranslation("ERROR"), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    return;
                }

                PhoneSettings settings;
                // On the supported path the service's own Settings object is edited, and its key
                // list is replaced before it is saved.
                if (_isPhoneProducerSupported)
                {
                    settings = _phoneConfigService.Settings;
                    // Update Service
                    _phoneConfigService.Keys = keys;
                }
                else
                {
                    settings = new PhoneSettings();
                }
                // Each field is reset to null before the selection is checked, so a combo with
                // nothing selected clears the value instead of keeping the service's earlier
                // value.
                settings.Language = null;
                if (cmbLanguage.SelectedItem != null)
                {
                    settings.Language = PhoneConfigHelper.GetShortNameLanguage(cmbLanguage.SelectedItem.ToString());
                }

                settings.Ringer = null;
                if (cmbRinger.SelectedItem != null)
                {
                    settings.Ringer = cmbRinger.SelectedItem.ToString();
                }

                settings.Timezone = null;
                if (cmbTimeZone.SelectedItem != null)
                {
                    settings.Timezone = cmbTimeZone.SelectedItem.ToString();
                }

                settings.Use24HourFormat = chk24HourFormat.Checked;
                settings.ShowMissedCalls = chkShowMissedCalls.Checked;
                settings.CallWaitting = chkCallWaiting.Checked;

                string NewConfig = null;
                bool resultSave;

                // The service saves the keys, rebuilds its config with the Erase empty keys option
                // and exposes NewConfig. The legacy path saves keys against the extension, and
                // NewConfig stays null.
                if (_isPhoneProducerSupported)
                {
                    resultSave = _phoneConfigService.SavePhoneFunctionKeys(_phoneConfigService.Keys, jalvoTra.Helper.loginResult.UserLogin.Login);
                    _phoneConfigService.UpdateConfig(false, false, chkEraseEmptyKeys.Checked, "");
                    NewConfig = _phoneConfigService.NewConfig;
                }
                else
                {
                    // OLD
                    foreach (var key in keys)
                        key.SipExtensionsId = _extensionID;
                    resultSave = PhoneConfigService.SavePhoneFunctionKeys(jalvoTra.Helper.ZalmenixData, keys, Convert.ToInt32(_ext), jalvoTra.Helper.loginResult.UserLogin.Login);

                }

                // Set settings in telerek dataset (also updates config)
                PhoneConfigHelper.UpdatePhoneConfig(_ds, NewConfig, _ext, _PhoneType, Convert.ToInt32(_Company), settings, _isPhoneProducerSupported);
            }
            finally
            {
                // The finally block restores the cursor on every exit, including the early returns
                // for invalid input and any exception.
                this.Cursor = Cursors.Default;
            }
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Replaces the functionKeys block by cutting out everything from the opening tag to the
        /// end of the first closing tag and appending the new keys at the end.
        /// "A&lt;functionKeys&gt;x&lt;/functionKeys&gt;B" with new keys K becomes "AB" + K. With no
        /// block, K is appended after a CRLF. The closing tag is expected whenever the opening tag
        /// is present.
        /// </summary>
        private string UpdateFunctionKeys(string oldConfig, string funckeys)
        {
            // find func keys
            int insertPosition = oldConfig.IndexOf("<functionKeys>");
            if (insertPosition == -1)
            {
                // Add to end of file
                oldConfig = oldConfig + Constants.vbCrLf + funckeys;
            }
            else
            {
                // Replace keys
                string newmemo = oldConfig.Substring(0, insertPosition);
                // Now find end
                insertPosition = oldConfig.IndexOf("</functionKeys>") + "</functionKeys>".Length;
                newmemo = newmemo + oldConfig.Substring(insertPosition);
                oldConfig = newmemo + funckeys;
            }

            return oldConfig;
        }

        /// <summary>
        /// Writes the selected settings into a DataRow's columns. Language is written only when its
        /// short name is not blank, and time zone and ringer only when something is selected.
        /// </summary>
        private void UpdateFunctions(DataRow row)
        {
            if (cmbLanguage.SelectedItem != null && !string.IsNullOrWhiteSpace(PhoneConfigHelper.GetShortNameLanguage(cmbLanguage.SelectedItem.ToString())))
            {
                row["Language"] = PhoneConfigHelper.GetShortNameLanguage(cmbLanguage.SelectedItem.ToString());
            }

            if (cmbTimeZone.SelectedItem != null)
            {
                row["Timezone"] = cmbTimeZone.SelectedItem;
            }

            row["CallWaiting"] = chkCallWaiting.Checked;
            row["Use24HourFormat"] = chk24HourFormat.Checked;
            row["ShowMissedCalls"] = chkShowMissedCalls.Checked;

            if (cmbRinger.SelectedItem != null)
            {
                row["Ringer"] = cmbRinger.SelectedItem;
            }


        }

        /// <summary>
        /// Writes each setting into LocalConfig through UpdateValue, but only when it differs from
        /// the value clsSnom.GetKey returns. Check boxes become "on" or "off", and the missed-calls
        /// and ringer tags use the extension's line index.
        /// </summary>
        private string UpdateFunctions(string config)
        {
            // this.LocalConfig is in Class and isn't used in replacing of func keys
            LocalConfig = config;

            // Update the Phone-settings section
            if (Convert.ToString(cmbLanguage.SelectedItem) != (clsSnom.GetKey("<language>", "</language>") ?? ""))
            {
                UpdateValue("<language>", "</language>", cmbLanguage.SelectedItem.ToString());
            }

            if (Convert.ToString(cmbTimeZone.SelectedItem) != (clsSnom.GetKey("<timezone>", "</timezone>") ?? ""))
            {
                UpdateValue("<timezone>", "</timezone>", cmbTimeZone.SelectedItem.ToString());
            }

            string val;
            if (chkCallWaiting.Checked)
            {
                val = "on";
            }
            else
            {
                val = "off";
            }

            if (clsSnom.GetKey("<call_waiting>", "</call_waiting>") != val)
            {
                UpdateValue("<call_waiting>", "</call_waiting>", val);
            }

            if (chk24HourFormat.Checked)
            {
                val = "on";
            }
            else
            {
                val = "off";
            }

            if (clsSnom.GetKey("<time_24_format>", "</time_24_format>") != val)
            {
                UpdateValue("<time_24_format>", "</time_24_format>", val);
            }

            if (chkShowMissedCalls.Checked)
            {
                val = "on";
            }
            else
            {
                val = "off";
            }

            int id = clsSnom.FindExtensionLine(_ext);
            string element = "<record_missed_calls idx=\"" + id + "\" perm=\"\">";
            if (clsSnom.GetKey(element, "</record_missed_calls>") != val)
            {
                UpdateValue(element, "</record_missed_calls>", val);
            }

            element = "<user_ringer idx=\"" + id + "\" perm=\"\">";
            if ((clsSnom.GetKey(element, "</user_ringer>") ?? "") != Convert.ToString(cmbRinger.SelectedItem))
            {
                UpdateValue(element, "</user_ringer>", cmbRinger.SelectedItem.ToString());
            }
            return this.LocalConfig;
        }

        /// <summary>
        /// Edits LocalConfig as text. If no phone-settings section exists, an empty one is put at
        /// the start. A missing tag is inserted right after the opening phone-settings tag. An
        /// existing value is replaced up to the first Endtag in the whole string. For example,
        /// "&lt;language&gt;Deutsch&lt;/language&gt;" with value "English" becomes
        /// "&lt;language&gt;English&lt;/language&gt;".
        /// </summary>
        public void UpdateValue(string StartTag, string Endtag, string value)
        {
            int insertPosition = this.LocalConfig.IndexOf("<phone-settings>");
            if (insertPosition == -1)
            {
                // Add to beginning of file
                this.LocalConfig = "<phone-settings>\r\n</phone-settings>\r\n" + this.LocalConfig;
                insertPosition = 0;
            }

            int pos = this.LocalConfig.IndexOf(StartTag);
            string newmemo;
            if (pos == -1)
            {
                // Insert at end of phone-settings section
                insertPosition = insertPosition + "<phone-settings>".Length;
                newmemo = this.LocalConfig.Substring(0, insertPosition);
                newmemo = newmemo + "\r\n" + StartTag + value + Endtag;
                newmemo = newmemo + this.LocalConfig.Substring(insertPosition);
                this.LocalConfig = newmemo;
            }
            else
            {
                // Replace value
                newmemo = this.LocalConfig.Substring(0, pos + StartTag.Length);
                newmemo = newmemo + value;
                insertPosition = this.LocalConfig.IndexOf(Endtag);
                newmemo = newmemo + this.LocalConfig.Substring(insertPosition);
                this.LocalConfig = newmemo;
            }
        }

        /// <summary>
        /// Resizes the form and shows or hides the bottom buttons for the selected tab. frm_Load
        /// also calls it with null arguments once the form is built.
        /// </summary>
        private void TabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rpvSnom.SelectedPage == tabKeys)
            {
                // Copy To All is enabled only if some number box on this page already has text.
                var radTextBoxesWithText = AllPageControls.Where(v => typeof(RadTextBox).IsAssignableFrom(v.GetType()) && v.Name.StartsWith("txt") && !String.IsNullOrEmpty(v.Text)).ToList();
                this.Height = this.functkeyheight; // height
                this.Width = this.functkeywidth; // width
                btnFill.Visible = true;
                btnClear.Visible = true;
                btnAutoFillNames.Visible = true;
                BtnFkCopyToAll.Enabled = radTextBoxesWithText.Count > 0;
                BtnFkCopyToAll.Visible = true;
            }
            else if (rpvSnom.SelectedPage == tabSideCar || rpvSnom.SelectedPage == tabSideCar2 || rpvSnom.SelectedPage == tabSideCar3)
            {
                // Sidecar tabs take their size from the sideWidth and sideHeight computed by the
                // sidecar builders, plus fixed margins.
                this.Width = Convert.ToInt32(this.sideWidth + 27);
                this.Height = Convert.ToInt32(this.sideHeight + 153);
                btnFill.Visible = true;
                btnClear.Visible = true;
                btnAutoFillNames.Visible = true;
                BtnFkCopyToAll.Visible = false;
            }
            else
            {
                BtnFkCopyToAll.Visible = false;
                // Setting page
                if (this.rpvSnom.Pages.IndexOf(this.tabPhone) == 1)
                {
                    this.Height = 461; // height
                    this.Width = 397; // width
                    btnFill.Visible = true;
                    btnClear.Visible = true;
                    btnAutoFillNames.Visible = true;
                }
                else
                {
                    this.Height = 461; // height
                    this.Width = 313; // width
                    btnFill.Visible = false;
                    btnClear.Visible = false;
                    btnAutoFillNames.Visible = false;
                }
            }

            this.Invalidate();
        }

        /// <summary>
        /// Fill: pairs the empty number boxes on the current page, in the order the control list
        /// yields them, with the other extensions in ascending order. With 5 empty boxes and 3
        /// extensions, only 3 boxes are filled, since the upper bound is min(5, 3) - 1 = 2. Names
        /// are then auto-filled.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            var radTextBoxesWithNullOrEmptyText = AllPageControls.Where(v => typeof(RadTextBox).IsAssignableFrom(v.GetType()) && v.Name.StartsWith("txt") && String.IsNullOrEmpty(v.Text)).ToList();
            // Fill with extensions
            DataRow[] extentions = _ds.Tables["SIPExtensions"].Select("Extension <> " + _ext, "Extension ASC");
            int minNrOfControlsAndDataRows = Math.Min(radTextBoxesWithNullOrEmptyText.Count, extentions.Length) - 1;

            for (int i = 0; i <= minNrOfControlsAndDataRows; i++)
                radTextBoxesWithNullOrEmptyText[i].Text = extentions[i]["Extension"].ToString();

            btnAutoFillNames_Click(null, null); // Autofill names, extension number as name

            BtnFkCopyToAll.Enabled = true;
        }

        public DataSet dsMerge;
        public string FolderName;
        /// <summary>
        /// Exports the keys through clsSnom and keeps the merged DataSet that clsSnom produces in
        /// the public dsMerge field.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            clsSnom.PrintExtensionKeys(numkeys, null);
            dsMerge = clsSnom.DsMerge;
        }

        /// <summary>
        /// Empties every RadTextBox on the current page, name boxes included. Type combos keep
        /// their selection.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            var textBoxes = AllPageControls.Where(v => typeof(RadTextBox).IsAssignableFrom(v.GetType()));
            foreach (var box in textBoxes)// transvere each textbox, clear it, and clear the equalent label
                box.Text = "";
            BtnFkCopyToAll.Enabled = false;
        }

        private void btnAutoFillNames_Click(object sender, EventArgs e)
        {
            clsSnom.FillBlankNames(AllPageControls); // fill with extensions names
        }

        /// <summary>
        /// Calls clsSnom.SetNullValueText only when the text changed during this visit, then resets
        /// both tracking fields so the next edit starts a new comparison.
        /// </summary>
        public void txt_Leave(object sender, EventArgs e)
        {
            if (this.isTextChanged)
            {
                clsSnom.SetNullValueText(((RadTextBox)sender), AllPageControls);
            }
            this.isTextChanged = false;
            this.oldValue = "";
        }

        /// <summary>
        /// For example, with a box holding "100", typing "1001" marks it changed, and deleting back
        /// to "100" marks it unchanged again.
        /// </summary>
        private void txt_TextChanged(object sender, EventArgs e)
        {
            this.isTextChanged = (this.oldValue ?? "") != (((RadTextBox)sender).Text ?? "");
        }

        /// <summary>
        /// oldValue is captured only while it is empty, so it holds the text from before the first
        /// change of this visit.
        /// </summary>
        private void txt_TextChanging(object sender, Telerik.WinControls.TextChangingEventArgs e)
        {
            //remember first old value, it will be used to compare with value when user leave the control to see if any change has been made
            this.oldValue = string.IsNullOrEmpty(this.oldValue)? e.OldValue : this.oldValue;
        }

        /// <summary>
        /// Detaches the three handlers from every RadTextBox in AllControls. Name boxes never had
        /// them attached, and removing a handler that is not attached has no effect.
        /// </summary>
        private void frmSNOMsetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            var textBoxes = AllControls.Where(v => typeof(RadTextBox).IsAssignableFrom(v.GetType()));
            foreach (RadTextBox radTextBoxControl in textBoxes)
            {
                radTextBoxControl.TextChanged -= txt_TextChanged;
                radTextBoxControl.TextChanging -= txt_TextChanging;
                radTextBoxControl.Leave -= txt_Leave;
            }
        }

        private void frmSNOMsetup_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Replaces this form's keys with another extension's keys after a Yes/No confirmation.
        /// Both number and name boxes are cleared first so that slots empty in the source end up
        /// empty. The source is read the same way as at load: a fresh PhoneConfigService over its
        /// config on the supported path, or its function-key table rows on the legacy path.
        /// </summary>
        private void drpCopyFromSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            var extension = (SIPExtensionComboItem)drpCopyFromSource.SelectedItem;

            if (extension == null)
            {
                return;
            }
            var result = Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("This operation will copy function keys from") + " " + extension.ToString(),
                                                        Translations.Translation.GetTranslation("Are You Sure?"), MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Question);

            if (result != DialogResult.Yes)
                return;

            ClearKeys();

            if (_isPhoneProducerSupported == true)
            {
                //Copy from Extension, read the config
                var config = PhoneConfigHelper.FindProperConfig(jalvoTra.Helper.ZalmenixData, _ds, extension.Extension.ToString(), _Language, Convert.ToInt32(_Company), _PhoneType);
                var copyFromPhoneConfigSvc = PhoneConfigService.Create(jalvoTra.Helper.ZalmenixData, null, config, (int)Math.Round(extension.Extension), Convert.ToInt32(_Company), false);
                copyFromPhoneConfigSvc.GetFunctionKeysFromConfig();
                getFunctionKeys(copyFromPhoneConfigSvc.Keys);
            }
            else
            {
                var sourceExtensionID = PhoneConfigService.GetExtensionID(jalvoTra.Helper.ZalmenixData, Convert.ToInt32(_Company), (int)Math.Round(extension.Extension));
                var keys = PhoneConfigService.GetCompanyFunctionKeys(jalvoTra.Helper.ZalmenixData, Convert.ToInt32(_Company), sourceExtensionID);
                getFunctionKeys(keys);
            }
        }

        /// <summary>
        /// Clears the number and name boxes for every index from 1 to numkeys across the whole
        /// form, sidecars included. Type combos are left as they are.
        /// </summary>
        private void ClearKeys()
        {
            var radControls = AllControls.Where(v => typeof(RadTextBox).IsAssignableFrom(v.GetType()));
            for (int i = 0, loopTo = numkeys - 1; i <= loopTo; i++)
            {
                RadTextBox key = (RadTextBox)radControls.Where(v => (v.Name ?? "") == "txt" + (i + 1)).ElementAtOrDefault(0);
                key.Text = string.Empty;
                RadTextBox lbl = (RadTextBox)radControls.Where(v => (v.Name ?? "") == "Name_txt" + (i + 1)).FirstOrDefault();
                lbl.Text = string.Empty;
            }
        }

        private void btnOK_ChangeUICues(object sender, UICuesEventArgs e)
        {
        }

        /// <summary>
        /// Collects keys like OK does, but without type combos or script validation. It then
        /// inserts a key holding this extension directly after the non-empty keys, counted by
        /// position in the filtered list. Numbers "101", "", "102", "" give index 1, so the new key
        /// goes to position 2 with OrderIndex 2. Other keys keep their OrderIndex values. If no key
        /// has a number, LastIndexOf returns -1 and the key is placed first.
        /// </summary>
        private void BtnFkCopyToAll_Click(object sender, System.EventArgs e)
        {
            var radControls = AllControls.Where(v => typeof(RadTextBox).IsAssignableFrom(v.GetType()));

            var keys = new List<PhoneFunctionKey>();
            for (int i = 0, loopTo = this.numkeys - 1; i <= loopTo; i++)
            {
                var key = new PhoneFunctionKey();
                key.OrderIndex = i;
                key.Company = Convert.ToInt32(_Company);
                key.Type = KeyType.Number;
                RadTextBox key1 = (RadTextBox)radControls.Where(v => (v.Name ?? "") == "txt" + (i + 1)).ElementAtOrDefault(0);
                key.Number = key1.Text;
                RadTextBox lbl = (RadTextBox)radControls.Where(v => (v.Name ?? "") == "Name_txt" + (i + 1)).FirstOrDefault();
                key.Label = lbl.Text;
                if (Common.HasEscapeCharacters(lbl.Text))
                {
                    lbl.Focus();
                    Telerik.WinControls.RadMessageBox.Show("Escape characters ： < > & \" ' not allowed", this.Text, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                    return;
                }
                keys.Add(key);


                // Add separator key
                if (i == this.numkeys - 1)
                {
                    int index = keys.Where(p => !string.IsNullOrEmpty(p.Number)).ToList().LastIndexOf(keys.Where(p => !string.IsNullOrEmpty(p.Number)).LastOrDefault());
                    var keyS = new PhoneFunctionKey();
                    keyS.Company = Convert.ToInt32(_Company);
                    keyS.Type = KeyType.Number;
                    keyS.Number = _ext;
                    keyS.OrderIndex = index + 1;
                    keys.Insert(index + 1, keyS);
                }
            }

            // Hands the key list and the current settings to frmExtensionsType. Its dialog result
            // does not change anything on this form.
            var f = new frmExtensionsType();
            f.FunctionKeyList = keys;
            f.DSet = _ds;
            f.Extension = _ext;
            f.CompanyID = Convert.ToInt32(_Company);
            f.ExtensionID = this._extensionID;
            f.EraseEmptyKeys = chkEraseEmptyKeys.Checked;
            if (cmbLanguage.SelectedItem != null)
            {
                f.Language = PhoneConfigHelper.GetShortNameLanguage(cmbLanguage.SelectedItem.ToString());
            }
            if (cmbRinger.SelectedItem != null)
            {
                f.Ringer = cmbRinger.SelectedItem.ToString();
            }
            if (cmbTimeZone.SelectedItem != null)
            {
                f.TimeZon = cmbTimeZone.SelectedItem.ToString();
            }
            f.HourFormat24 = chk24HourFormat.Checked;
            f.MissedCallShow = chkShowMissedCalls.Checked;
            f.CallWaiting = chkCallWaiting.Checked;
            if (f.ShowDialog() == DialogResult.OK)
            {
                // No restart on copy
            }
        }
    }
}
