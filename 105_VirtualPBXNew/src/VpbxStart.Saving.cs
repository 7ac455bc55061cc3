/*
 * Builds the LCR panel component, opens the Yealink function-key dialog, and writes edited panel
 * components back into the shared dsIPManager dataset before sending its pending changes to the
 * database. SaveNow is the entry point for saving: it walks CreatedPbxControls and, for each
 * component flagged HasChanges, maps its Type to a table name and dispatches to saveLCRUctl,
 * saveMultiComponents, saveSwitchBox or saveOtherUctl. saveOtherUctl copies Parameters and Buttons
 * rows into dsIPManager rows matched by ID, then rewires switch boxes for External components and
 * pushes MobileNumbers edits through mobileRepository. SaveNow then stamps LastEdit, takes
 * GetChanges, trims and converts that change set, runs pending switch-box deletions and saves it.
 * Switch-box and mobile service calls are made synchronously by blocking on Task.Run.
 */
#pragma warning disable 1591

using System;
using System.Linq;
using Microsoft.VisualBasic.CompilerServices;

namespace VirtualPBXNew
{
    public abstract partial class VpbxStart : jalvoTra.mdiChild
    {
        /// <summary>
        /// Creates the component from a one-row Properties dataset of type LCR, then adds one
        /// LCRMember button per LCR row for this extension, in OrderBy order, or seven default
        /// buttons when there are none. The context menu's Tag carries the component so
        /// Event_LCRFilterBtnAdd knows which component to extend.
        /// </summary>
        internal DLLUctlNew.PBXComponentNAS CreateLCRControl(double Extension)
        {
            System.Data.DataSet ds = makeDataset();
            System.Data.DataRow row = ds.Tables["Properties"].NewRow();
            row["Type"] = "LCR";
            row["Extension"] = Extension;
            ds.Tables["Properties"].Rows.Add(row);
            DLLUctlNew.PBXComponentNAS pbxComponentNAS = CreatePbxComponent(ds);

            // DefaultView is one shared instance per table, so the filter and sort set here stay
            // on that view after this method returns.
            System.Data.DataView dView = VpbxStart.dsIPManager.Tables["LCR"].DefaultView;
            // The extension is concatenated as a number, so 200 gives the filter "Extension =
            // 200".
            dView.RowFilter = "Extension = " + Extension;
            dView.Sort = "OrderBy";
            if (dView.Count > 0)
            {
                // Only the first DK Mobile row keeps its button; later ones are created and then
                // removed. For three mobile rows, one button remains, carrying the first row's
                // TrunkName.
                bool mobileAdded = false;
                foreach (System.Data.DataRowView row1 in dView)
                {
                    DLLUctlNew.PBXButtonNAS bDD = AddBtnToUctl(pbxComponentNAS, "LCRMember");
                    bDD.AccessibleDescription = row1["TrunkName"].ToString();
                    bDD.IsVisible = true;

                    // Upper-casing lets a lower-case stored filter such as "_x." match the "_X."
                    // case.
                    switch (row1["Filter"].ToString().ToUpper())
                    {
                        case "_X.":
                            bDD.Text = Tr("Other");
                            break;
                        case "_*X.":
                            bDD.Text = Tr("*Number");
                            break;
                        case "_00.":
                            bDD.Text = Tr("International");
                            break;
                        case "_XXXXXXXX":
                        case "_ZXXXXXXX":
                            bDD.Text = Tr("DK Phone");
                            break;
                        case "_08[35-9].":
                            bDD.Text = Tr("IRL Mobile");
                            break;
                        case "_NZNN.":
                            bDD.Text = Tr("IRL Phone");
                            break;
                        case "_2.":
                        case "_[3-6][01].":
                        case "_[45]2.":
                        case "_53.":
                        case "_[78]1.":
                        case "_00452.":
                        case "_0045[3-6][01].":
                        case "_0045[45]2.":
                        case "_004553.":
                        case "_0045[78]1.":
                            bDD.Text = Tr("DK Mobile");

                            if (mobileAdded)
                            {
                                pbxComponentNAS.Buttons.Remove(bDD);
                            }
                            else
                            {
                                mobileAdded = true;
                            }

                            break;
                        default:
                            // Any filter not listed is shown with every underscore stripped, e.g.
                            // "_123." becomes "123.".
                            bDD.Text = row1["Filter"].ToString().Replace("_", "");
                            break;
                    }
                }
            }
            else
            {
                //DK Mobile
                DLLUctlNew.PBXButtonNAS bDD = AddBtnToUctl(pbxComponentNAS, "LCRMember");
                bDD.Text = Tr("DK Mobile");
                //DK Phone
                bDD = AddBtnToUctl(pbxComponentNAS, "LCRMember");
                bDD.Text = Tr("DK Phone");
                //IRL Mobile
                bDD = AddBtnToUctl(pbxComponentNAS, "LCRMember");
                bDD.Text = Tr("IRL Mobile");
                //IRL Phone
                bDD = AddBtnToUctl(pbxComponentNAS, "LCRMember");
                bDD.Text = Tr("IRL Phone");
                //International
                bDD = AddBtnToUctl(pbxComponentNAS, "LCRMember");
                bDD.Text = Tr("International");
                //*Number
                bDD = AddBtnToUctl(pbxComponentNAS, "LCRMember");
                bDD.Text = Tr("*Number");
                //Other
                bDD = AddBtnToUctl(pbxComponentNAS, "LCRMember");
                bDD.Text = Tr("Other");
                // Only this last default button is set visible here; none of the defaults gets a
                // trunk in AccessibleDescription.
                bDD.IsVisible = true;
            }

            System.Windows.Forms.ContextMenu cm = new System.Windows.Forms.ContextMenu();

            System.Windows.Forms.MenuItem menuAdd = new System.Windows.Forms.MenuItem(Tr("New Filter"), Event_LCRFilterBtnAdd)
            {
                Tag = pbxComponentNAS,
                Visible = true
            };

            cm.MenuItems.Add(menuAdd);
            pbxComponentNAS.CntxMenu = cm;
            return pbxComponentNAS;
        }

        /// <summary>
        /// Opens frmYealink modally for the component held in the menu item's Tag, passing the
        /// company, the extension, the menu item's Name, the company language and the IPNumber
        /// parameter as the phone model. Pressing OK sets HasChanges, the flag SaveNow uses to pick
        /// components to save.
        /// </summary>
        internal void Event_FunctionKeys_Yealink(object sender, System.EventArgs e)
        {
            System.Windows.Forms.MenuItem menu = (System.Windows.Forms.MenuItem)sender;
            DLLUctlNew.PBXComponentNAS btnClicked = (DLLUctlNew.PBXComponentNAS)menu.Tag;

            if (btnClicked != null)
            {
                foreach (System.Data.DataRow row in dsIPManager.Tables["Companies"].Rows)
                {
                    // Every Companies row whose ID equals ActiveCompany overwrites language, so
                    // the last match wins; with no match language keeps its earlier value.
                    if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(row["ID"], ActiveCompany, false)))
                    {
                        this.language = Conversions.ToString(row["Language"]);
                    }
                }

                System.Data.DataSet ds = btnClicked.PropertyDataset;

                //Get PhoneType
                string phoneModel = string.Empty;
                // phoneModel stays empty when the IPNumber parameter row is missing or its Value
                // is null.
                System.Data.DataRow[] codecRow = ds.Tables["Parameters"].Select("Name = 'IPNumber'");
                if (codecRow != null && codecRow.Length > 0 && !codecRow[0].IsNull("Value"))
                {
                    phoneModel = Conversions.ToString(codecRow[0]["Value"]);
                }

                frmYealink frm = new frmYealink(VpbxStart.dsIPManager, ActiveCompany.ToString(), btnClicked.Extension, menu.Name, language, phoneModel);

                //Translate
                frm.tabKeys.Text = Tr("Function Keys");
                frm.btnOK.Text = Tr("OK");
                frm.btnCancel.Text = Tr("Cancel");
                frm.Icon = this.Icon;

                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    btnClicked.HasChanges = true;
                }
            }
        }

        /// <summary>
        /// Components are saved into dsIPManager first; the database is written only when
        /// GetChanges returns something. When reload is true and changes were saved, the control
        /// lists are cleared and the company view is rebuilt.
        /// </summary>
        public void SaveNow(bool reload)
        {
            //Check for controls with changes in them
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            System.Collections.Generic.List<DLLUctlNew.PBXComponentNAS> IVRs = new System.Collections.Generic.List<DLLUctlNew.PBXComponentNAS>();

            if (CreatedPbxControls != null)
            {
                for (int i = 0; i <= CreatedPbxControls.Count - 1; i++)
                {
                    if (!CreatedPbxControls[i].HasChanges)
                        continue;

                    System.Data.DataSet ds = CreatedPbxControls[i].PropertyDataset;

                    // The table name comes from Type: Message maps to IVR, SpeedDial to
                    // SpeedDials, and any other type is used as it stands.
                    string table = CreatedPbxControls[i].Type;
                    if (table == "Message")
                        table = "IVR";
                    if (table == "SpeedDial")
                        table = "SpeedDials";

                    if (CreatedPbxControls[i].Type == "IVR")
                        IVRs.Add(CreatedPbxControls[i]);

                    //Convert DDI, Remove Space, Comma, ;
                    if (CreatedPbxControls[i].Type == "DDI")
                    {
                        // A MultiDDI component holds one dataset per entry in PropertList, and
                        // each one gets its DDI cleaned; "12 34,56;78" becomes "12345678".
                        if (CreatedPbxControls[i].ComponentType == DLLUctlNew.ComponentType.MultiDDI)
                        {
                            foreach (System.Collections.Generic.KeyValuePair<string, System.Data.DataSet> KeyValuePair in CreatedPbxControls[i].PropertList)
                            {
                                System.Data.DataRow[] DDI = KeyValuePair.Value.Tables["Parameters"].Select("Name = 'DDI'");
                                if (!DDI[0]["Value"].Equals(System.DBNull.Value))
                                {
                                    DDI[0]["Value"] = DDI[0]["Value"].ToString().Replace(" ", "").Replace(",", "").Replace(";", "");
                                }
                            }
                        }
                        else
                        {
                            System.Data.DataRow[] DDI = ds.Tables["Parameters"].Select("Name = 'DDI'");
                            if (!DDI[0]["Value"].Equals(System.DBNull.Value))
                            {
                                DDI[0]["Value"] = DDI[0]["Value"].ToString().Replace(" ", "").Replace(",", "").Replace(";", "");
                            }
                        }
                    }

                    //Check if LCR
                    if (table == "LCR")
                    {
                        // The checks run in order, so Dates, OpeningHours, Decisions and ICR reach
                        // saveMultiComponents with the column that holds their fallback extension.
                        // SwitchBox is tested by Type, and only other types fall through to
                        // saveOtherUctl.
                        saveLCRUctl(CreatedPbxControls[i]);
                    }
                    else if (table == "Dates")
                    {
                        saveMultiComponents(CreatedPbxControls[i], "OutsideDatesExtension");
                    }
                    else if (table == "OpeningHours")
                    {
                        saveMultiComponents(CreatedPbxControls[i], "OutsideHoursExtension");
                    }
                    else if (table == "Decisions" | table == "ICR")
                    {
                        saveMultiComponents(CreatedPbxControls[i], "FailExtension");
                    }
                    else if (CreatedPbxControls[i].Type == "SwitchBox")
                    {
                        saveSwitchBox(CreatedPbxControls[i]);
                    }
                    else if (CreatedPbxControls[i].ComponentType == DLLUctlNew.ComponentType.MultiDDI && CreatedPbxControls[i].Type == "DDI")
                    {
                        // saveOtherUctl runs once per dataset in PropertList, always with the same
                        // component.
                        foreach (System.Collections.Generic.KeyValuePair<string, System.Data.DataSet> KeyValuePair in CreatedPbxControls[i].PropertList)
                            saveOtherUctl(table, KeyValuePair.Value, CreatedPbxControls[i]);
                    }
                    else
                    {
                        saveOtherUctl(table, ds, CreatedPbxControls[i]);
                    }
                }
            }

            try
            {
                // The panel flag is cleared before saving, so it stays cleared even if the save
                // below throws.
                panelHasChanges = false;

                //Update LastEdit Users
                UpdateLastUser();
                // UpdateLastUser must run before GetChanges so the stamps are part of the change
                // set. GetChanges returns null when nothing changed, and then nothing is saved and
                // no reload happens.
                System.Data.DataSet changes = dsIPManager.GetChanges();

                if (changes != null)
                {
                    // These Delete calls act on the change set copy, not on dsIPManager; a first
                    // DDI or CompanyLocations row without a Company is not sent as it stands.
                    if (changes.Tables["DDI"].Rows[0]["Company"].Equals(System.DBNull.Value))
                    {
                        changes.Tables["DDI"].Rows[0].Delete();
                    }
                    if (changes.Tables["CompanyLocations"].Rows[0]["Company"].Equals(System.DBNull.Value))
                    {
                        changes.Tables["CompanyLocations"].Rows[0].Delete();
                    }
                    if (changes.Tables.Contains("MobileNumbers"))
                    {
                        // Because we don't need to save this data anymore
                        // Only inform the backend about what's been updated by API
                        changes.Tables["MobileNumbers"].RejectChanges();
                    }

                    // Strategy descriptions are turned back into key names only in the change set;
                    // dsIPManager keeps the descriptions.
                    ConvertQueueStrategyDescToName(changes);

                    // Pending switch-box deletions are handled before the database save and the
                    // list is emptied.
                    HandleDeleteAllExtensions();
                    Common.GetDB().SaveData(changes);
                    if (reload)
                    {
                        // Both lists are emptied before the refresh so the rebuilt view starts
                        // without the old components.
                        CreatedPbxControls.Clear();
                        CreatedUnusedPbxControls.Clear();
                        CompanyChange(ActionType.Refresh);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions raised in this block are logged and shown, not rethrown, so the
                // cursor reset below still runs.
                jalvoTra.Logger.Log.Error(ex, ex.Message);
                jalvoTra.Helper.ShowException(ex);
            }

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// deletedExtensions maps an extension to its component type; only SwitchBox entries lead
        /// to a removal, other types are dropped, and the map is cleared every time.
        /// </summary>
        private void HandleDeleteAllExtensions()
        {
            foreach (System.Collections.Generic.KeyValuePair<string, string> deletedExt in deletedExtensions)
            {
                switch (deletedExt.Value)
                {
                    case "SwitchBox":
                        DeleteSwitchBox(deletedExt.Key);
                        break;
                }
            }

            deletedExtensions.Clear();
        }

        /// <summary>
        /// A non-numeric extension returns without removing anything. The lookup blocks until it
        /// finishes, while Remove is started on the thread pool and the method returns without
        /// waiting for it.
        /// </summary>
        private void DeleteSwitchBox(string extension)
        {
            if (!decimal.TryParse(extension, out decimal decExt)) { return; } // If panel supports char extensions this has to changed
            var switchBox = System.Threading.Tasks.Task.Run(async () => await switchBoxService.GetSwitchBox(ActiveCompany, decExt)).GetAwaiter().GetResult();
            if (switchBox == null) { return; }
            System.Threading.Tasks.Task.Run(async () => await switchBoxService.Remove(switchBox));
        }

        /// <summary>
        /// Deleted rows are filtered out because reading a field of a deleted DataRow throws
        /// DeletedRowInaccessibleException.
        /// </summary>
        private void ConvertQueueStrategyDescToName(System.Data.DataSet ds)
        {
            if (ds.Tables.Contains("Queues"))
            {
                System.Collections.Generic.IEnumerable<System.Data.DataRow> qRows = from p in ds.Tables["Queues"].Rows.OfType<System.Data.DataRow>()
                                                                                    where p.RowState != System.Data.DataRowState.Deleted
                                                                                    select p;

                foreach (System.Data.DataRow qRow in qRows)
                {
                    if ((qRow["Strategy"] != null) && !(qRow["Strategy"] is System.DBNull))
                    {
                        qRow["Strategy"] = GetQueueStrategyNameFromDesc(Conversions.ToString(qRow["Strategy"]));
                    }
                }
            }
        }

        /// <summary>
        /// Finds the position of the first value equal to the description, with null treated as "",
        /// and returns the key at the same position; if the third value matches, the third key is
        /// returned. This relies on Keys and Values being enumerated in the same order. With no
        /// match FindIndex gives -1 and ElementAtOrDefault returns null.
        /// </summary>
        public string GetQueueStrategyNameFromDesc(string strategyDesc)
        {
            int keyIndex = queueStrategiesWithDesc.Values.ToList().FindIndex(p => (p ?? "") == (strategyDesc ?? ""));

            return queueStrategiesWithDesc.Keys.ElementAtOrDefault(keyIndex);
        }

        /// <summary>
        /// Tables listed in IgnoreToSaveComps skip the row copy but still get the External and
        /// MobileNumbers handling at the end.
        /// </summary>
        private void saveOtherUctl(string table, System.Data.DataSet ds, DLLUctlNew.PBXComponentNAS uctl)
        {
            string[] ignorToSaveComps = IgnoreToSaveComps;
            if (!ignorToSaveComps.Any(m => (m ?? "") == (table ?? "")))
            {
                //Parameters
                foreach (System.Data.DataRow dr in ds.Tables["Parameters"].Rows)
                {
                    System.Data.DataRow[] Workrow = dsIPManager.Tables[table].Select("ID = " + dr["ID"]);
                    // A DBNull value leaves the column unchanged, while an empty string clears it
                    // to DBNull.
                    if (Workrow.Count() > 0 && !dr["Value"].Equals(System.DBNull.Value))
                    {
                        if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(dr["Value"], "", false)))
                        {
                            Workrow[0][dr["Name"].ToString()] = System.DBNull.Value;
                        }
                        else
                        {
                            setDataRowValue(Workrow[0], Conversions.ToString(dr["Name"]), dr["Value"]);
                        }
                    }
                }

                //Buttons
                foreach (System.Data.DataRow dr in ds.Tables["Buttons"].Rows)
                {
                    System.Data.DataRow[] Workrow = dsIPManager.Tables[table].Select("ID = " + dr["ID"]);

                    // Each Buttons row is compared with every button of the component, so one row
                    // may be written by several buttons.
                    foreach (DLLUctlNew.PBXButtonNAS btn in uctl.Buttons)
                    {
                        //Special Btns Special Treatment
                        //LCR - Add extra 00001 at the end on saving
                        if ((uctl.Type == "SIPExtensions" | uctl.Type == "CallBack" | uctl.Type == "DISA" | uctl.Type == "Queues" | uctl.Type == "PageGroups") & btn.Name == "LCREntry" & !string.IsNullOrEmpty(btn.AccessibleDescription))
                        {
                            // For LCREntry buttons on these types the stored value is the trunk
                            // text with "00001" appended, e.g. "abc" becomes "abc00001".
                            Workrow[0][dr["ColumnName"].ToString()] = btn.AccessibleDescription + "00001";
                        }
                        else if ((System.Linq.Enumerable.Count(Workrow) > 0) && Conversions.ToBoolean(Operators.OrObject(Operators.ConditionalCompareObjectEqual(dr["ColumnName"], btn.Name, false), btn.Name.Equals("BUD"))))
                        {
                            if (uctl.Type == "DDI" && uctl.ComponentType == DLLUctlNew.ComponentType.MultiDDI)
                            {
                                // For MultiDDI the value goes into every row of the component's
                                // dropdown instead of into Workrow.
                                MultiComboDDISave(uctl, Conversions.ToString(dr["ColumnName"]), btn.AccessibleDescription, true);
                            }
                            else if (string.IsNullOrEmpty(btn.AccessibleDescription))
                            {
                                Workrow[0][dr["ColumnName"].ToString()] = System.DBNull.Value;
                            }
                            else
                            {
                                Workrow[0][dr["ColumnName"].ToString()] = btn.AccessibleDescription;
                            }
                        }
                    }
                }
            }

            // Runs for every table, including those in IgnoreToSaveComps.
            HandleExternalCompForSwitchBox(table, uctl);

            if (table == "MobileNumbers")
            {
                SaveMobileOverAPI(table, ds);
            }
        }

        /// <summary>
        /// When an External component was opened from a switch-box button, finds the extension that
        /// the button's leg pointed to. Every leg and fail extension in the company's switch boxes
        /// that referenced that old extension is then repointed to this component's Extension, and
        /// the changed switch boxes are saved.
        /// </summary>
        private void HandleExternalCompForSwitchBox(string table, DLLUctlNew.PBXComponentNAS uctl)
        {
            // Handle special request about external components that exists in switchbox
            if (table == "External")
            {
                var externalButton = ((DLLUctlNew.PBXButtonNAS)uctl?.Tag);
                DLLUctlNew.PBXComponentNAS switchParent = externalButton?.Parent;

                if (switchParent != null && switchParent.Type == "SwitchBox")
                {
                    string switchboxExtension = switchParent.Extension;
                    DLLUctlNew.PBXButtonNAS externalBtn = (DLLUctlNew.PBXButtonNAS)uctl.Tag;
                    string legNum = externalBtn.SwitchBoxLeg;

                    var switchBoxes = System.Threading.Tasks.Task.Run(async () => await switchBoxService.GetSwitchBoxes(ActiveCompany)).GetAwaiter().GetResult();

                    // SwitchBoxLeg is converted to a double and matched against leg Number across
                    // all the company's switch boxes; the first match wins.
                    string oldExternalExtension = switchBoxes.SelectMany(s => s.SwitchBoxExtensions)
                                                             .FirstOrDefault(p => p.Number == Conversions.ToDouble(legNum))
                                                            ?.GoToExtension;


                    if (oldExternalExtension == null)
                    {
                        // We are looking for the external ext that is connected to leg number
                        // How ever we couldn't find any - It might not be setup yet in switch box for example.
                        // Instead we try to find the external extension from the switch box header
                        // aka when an call doesnt get an anwser on any extensions

                        oldExternalExtension = switchBoxes.FirstOrDefault(s => (s.Extension ?? "") == (switchboxExtension ?? "")).FailExtension;
                    }

                    // The search covers every switch box of the company, not only the parent, so
                    // other switch boxes sharing the old extension are repointed too.
                    var switchBoxWeFound = switchBoxes.Where(p => p.SwitchBoxExtensions.Any(s => (s.GoToExtension ?? "") == (oldExternalExtension ?? "")) || (p.FailExtension ?? "") == (oldExternalExtension ?? "")).ToList();

                    if (switchBoxWeFound != null && switchBoxWeFound.Count > 0)
                    {
                        foreach (var sw in switchBoxWeFound)
                        {
                            foreach (var swExt in sw.SwitchBoxExtensions.Where(s => (s.GoToExtension ?? "") == (oldExternalExtension ?? "")).ToList())
                            {
                                swExt.GoToExtension = uctl.Extension;
                            }

                            if ((sw.FailExtension ?? "") == (oldExternalExtension ?? ""))
                            {
                                sw.FailExtension = uctl.Extension;
                            }
                        }

                        // Select is lazy, so the Save calls start when WhenAll enumerates them.
                        // GetResult blocks until all have finished and rethrows the first
                        // exception directly.
                        var tasks = switchBoxWeFound.Select(s => switchBoxService.Save(s));
                        System.Threading.Tasks.Task.Run(async () => await System.Threading.Tasks.Task.WhenAll(tasks)).GetAwaiter().GetResult(); ;


                    }
                }
            }
        }

        /// <summary>
        /// Takes the ID from the first Parameters row, fetches the mobile for the current company
        /// and that ID, and updates it when found; with no match nothing is sent.
        /// </summary>
        private void SaveMobileOverAPI(string table, System.Data.DataSet ds)
        {
            System.Data.DataRow[] workRows;
            workRows = dsIPManager.Tables[table].Select("ID = " + ds.Tables["Parameters"].Rows[0]["ID"]);

            var mobileWillBeUpdated = System.Threading.Tasks.Task.Run(async () => await mobileRepository.GetMobile(jalvoTra.Helper.company.Id, Conversions.ToInteger(workRows[0]["ID"]))).Result.FirstOrDefault();

            if (mobileWillBeUpdated != null)
            {
                SafeMobileUpdate(ds, mobileWillBeUpdated);
            }
        }

        /// <summary>
        /// Parameters are applied before Buttons, so a name set by both ends with the Buttons
        /// value. A failed update only shows a message and dsIPManager is left as it is.
        /// </summary>
        private void SafeMobileUpdate(System.Data.DataSet ds, Mobiles.Contracts.DTOs.MobileDTO mobileWillBeUpdated)
        {
            SaveMobileParameters(ds, mobileWillBeUpdated);
            SaveMobileButtons(ds, mobileWillBeUpdated);
            var result = System.Threading.Tasks.Task.Run(async () => await mobileRepository.UpdateMobile(mobileWillBeUpdated)).Result;
            if (!result.Success)
            {
                Telerik.WinControls.RadMessageBox.Show(Tr("Mobile component could not be updated, please try again"));
            }
        }

        private void SaveMobileParameters(System.Data.DataSet ds, Mobiles.Contracts.DTOs.MobileDTO mobileWillBeUpdated)
        {
            foreach (System.Data.DataRow dr in ds.Tables["Parameters"].Rows)
            {
                // A DBNull value is passed as null, which clears the matching property.
                if (!dr["Value"].Equals(System.DBNull.Value))
                {
                    CheckAndSetNestedProperties(mobileWillBeUpdated, dr["Name"], dr["Value"]);
                }
                else
                {
                    CheckAndSetNestedProperties(mobileWillBeUpdated, dr["Name"], null);
                }
            }
        }

        private void SaveMobileButtons(System.Data.DataSet ds, Mobiles.Contracts.DTOs.MobileDTO mobileWillBeUpdated)
        {
            foreach (System.Data.DataRow dr in ds.Tables["Buttons"].Rows)
            {
                // Values come from the MobileNumbers row already updated by saveOtherUctl, not
                // from the buttons themselves.
                System.Data.DataRow[] Workrow = dsIPManager.Tables["MobileNumbers"].Select("ID = " + dr["ID"]);

                if (!Workrow[0][dr["ColumnName"].ToString()].Equals(System.DBNull.Value))
                {
                    CheckAndSetNestedProperties(mobileWillBeUpdated, dr["ColumnName"], Workrow[0][dr["ColumnName"].ToString()]);
                }
                else
                {
                    CheckAndSetNestedProperties(mobileWillBeUpdated, dr["ColumnName"], null);
                }
            }
        }

        /// <summary>
        /// Uses reflection over the object's public properties. At this level the first property
        /// whose name equals parameterName is set and the loop stops. Otherwise it descends into
        /// class-typed properties outside the System namespace, so a matching property in several
        /// nested objects is set in each. A null object returns at once, and the value must be
        /// assignable to the property type or SetValue throws.
        /// </summary>
        private void CheckAndSetNestedProperties(object obj, object parameterName, object objectWillBeSet)
        {
            if (obj == null) { return; }

            System.Type objType = obj.GetType();

            foreach (System.Reflection.PropertyInfo prop in objType.GetProperties())
            {
                object propValue = prop.GetValue(obj, null);
                // string.Equals(object) is true only when parameterName is a string with the same
                // text, so names read from DataRow fields must be strings to match.
                if (prop.Name.Equals(parameterName))
                {
                    prop.SetValue(obj, objectWillBeSet);
                    break;
                }
                else if (prop.PropertyType.IsClass & !prop.PropertyType.FullName.StartsWith("System."))
                {
                    CheckAndSetNestedProperties(prop.GetValue(obj), parameterName, objectWillBeSet);
                }
            }
        }

        /// <summary>
        /// Writes the value into every live row behind the MultiDDI dropdown items, looked up by
        /// the item's Value as an integer. Missing or deleted rows are skipped, and the DDI column
        /// is never written. An empty string clears the column; other values are written only when
        /// IsButton is true.
        /// </summary>
        private void MultiComboDDISave(DLLUctlNew.PBXComponentNAS uctl, string columnName, object value, bool IsButton)
        {
            elbeLix.iRadDropDownList b = uctl.MultiDDI.ComboBox;
            if (b != null)
            {
                foreach (Telerik.WinControls.UI.RadListDataItem item in ((Telerik.WinControls.UI.RadDropDownList)b).Items)
                {
                    System.Data.DataRow row = uctl.MultiDDI.GetSelectedRow(Conversions.ToInteger(item.Value));
                    if (row != null && !(row.RowState == System.Data.DataRowState.Deleted))
                    {
                        if (columnName == "DDI")
                            continue;

                        if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(value, "", false)))
                        {
                            row[columnName] = System.DBNull.Value;
                        }
                        else if (IsButton)
                        {
                            row[columnName] = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only Modified or Added rows in tables with a LastEdit column are stamped, so unchanged
        /// rows do not become changes. Such tables are also expected to have a LastEditUser column.
        /// SaveNow calls this just before GetChanges.
        /// </summary>
        internal void UpdateLastUser()
        {
            //Go through each Table
            foreach (System.Data.DataTable dt in dsIPManager.Tables)
            {
                if (dt.Columns.Contains("LastEdit"))
                {
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        if (dr.RowState == System.Data.DataRowState.Modified | dr.RowState == System.Data.DataRowState.Added)
                        {
                            dr["LastEdit"] = DateTime.Now;
                            dr["LastEditUser"] = jalvoTra.Helper.loginResult.UserLogin.Login;
                        }
                    }
                }
            }
        }
    }
}

#pragma warning restore 1591
