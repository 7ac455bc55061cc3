/*
 * Builds the visual PBX components for VpbxStart out of DataSets, and also tears them down.
 * MakeLabel, ControlCaptionColorChange and setToolTipPbx turn a component's "Properties" and
 * "parameters" tables into its caption, colors and tooltip. The three Create…ControlPbx methods
 * walk a chain of date, decision or ICR rows through NextComponent into "Buttons" rows, then pass
 * that set to CreatePbxComponent. ISolateMultiComponents, ISoLateButton_Click and
 * GroupDDI_ItemRemoved split buttons or DDI entries into components of their own, using
 * CreatedPbxControls, TargetExtensionList and activePanel. MakeClean unhooks menu handlers and
 * empties the panels and lists before a rebuild.
 */
using DLLUctlNew;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace VirtualPBXNew
{
    public abstract partial class VpbxStart
    {
        #region translation

        /// <summary>
        /// Reads Type and Extension from the first "Properties" row, so that table needs at least
        /// one row. For most types it then takes rows[0] of a "Parameters" Select, which throws
        /// IndexOutOfRangeException when no parameter with that Name exists. Where the Value cell
        /// is DBNull, "" is written back into the caller's DataSet, so this method changes its
        /// input as well as reading it.
        /// </summary>
        internal string MakeLabel(DataSet ds)
        {
            string ctype = Conversions.ToString(ds.Tables["Properties"].Rows[0]["Type"]);
            string extension = Conversions.ToString(ds.Tables["Properties"].Rows[0]["Extension"]);
            string label = "";
            DataRow[] rows;

            // A null Type is turned into "" so the switch does not throw, and it falls through to
            // the default branch.
            switch (ctype ?? "")
            {
                // OpeningHours, Dates, Decisions and ICR all get an empty caption, because their
                // multi-entry buttons carry the visible text instead.
                case "OpeningHours":
                    {
                        return string.Empty;
                    }

                case "Queues":
                case "IVR":
                case "Message":
                case "PageGroups":
                case "ReadNumbers":
                case "SayNumbers":
                case "URLcalls":
                case "SetVariables":
                case "Switches":
                case "Calendars":
                case "Moh":
                case "QueueCallBack":
                case "SwitchBox":
                    {
                        // These named-entry types all use the "Name" parameter as the caption.
                        rows = ds.Tables["Parameters"].Select("Name = 'Name'");
                        // Replacing DBNull with "" in the row itself means later readers of this
                        // DataSet see an empty string rather than DBNull.
                        if (rows[0]["Value"].Equals(DBNull.Value))
                        {
                            rows[0]["Value"] = "";
                        }

                        label = Conversions.ToString(rows[0]["Value"]);
                        break;
                    }

                // Faxes, GetPhone and Voicemails are captioned by their e-mail address parameter.
                case "Faxes":
                case "GetPhone":
                case "Voicemails":
                    {
                        rows = ds.Tables["Parameters"].Select("Name = 'EmailAddress'");
                        if (rows[0]["Value"].Equals(DBNull.Value))
                        {
                            rows[0]["Value"] = "";
                        }

                        label = Conversions.ToString(rows[0]["Value"]);
                        break;
                    }

                case "Dates":
                    {
                        return string.Empty;
                    }

                case "Decisions":
                    {
                        return string.Empty;
                    }

                case "ICR":
                    {
                        return string.Empty;
                    }

                case "SIPExtensions":
                    {
                        label = "";
                        rows = ds.Tables["Parameters"].Select("Name = 'Name'");
                        if (rows[0]["Value"].Equals(DBNull.Value))
                        {
                            rows[0]["Value"] = "";
                        }

                        // ConcatenateObject puts a leading space on the caption, so a Name of
                        // "Reception" becomes " Reception".
                        label += Operators.ConcatenateObject(" ", rows[0]["Value"]);
                        break;
                    }

                case "External":
                    {
                        rows = ds.Tables["Parameters"].Select("Name = 'Extension'");
                        if (rows[0]["Value"].Equals(DBNull.Value))
                        {
                            rows[0]["Value"] = "";
                        }

                        label = Conversions.ToString(rows[0]["Value"]);
                        break;
                    }

                case "MobileNumbers":
                    {
                        rows = ds.Tables["Parameters"].Select("Name = 'Mobile'");
                        if (rows[0]["Value"].Equals(DBNull.Value))
                        {
                            rows[0]["Value"] = "";
                        }

                        label = Conversions.ToString(rows[0]["Value"]);
                        break;
                    }

                case "DDI":
                    {
                        rows = ds.Tables["Parameters"].Select("Name = 'DDI'");
                        // The DDI value is read without a DBNull check; DBNull.ToString() returns
                        // "", so a missing number gives an empty caption and no exception.
                        label = rows[0]["Value"].ToString();
                        rows = ds.Tables["Parameters"].Select("Name = 'isDefaultTrunk'");
                        // A null isDefaultTrunk is stored as false so that ToBoolean below does
                        // not fail on DBNull.
                        if (rows[0]["Value"].Equals(DBNull.Value))
                            rows[0]["Value"] = false;
                        if (Conversions.ToBoolean(rows[0]["Value"]))
                        {
                            // The default trunk is marked with a leading asterisk, so DDI "0123"
                            // with isDefaultTrunk true becomes "*0123".
                            label = "*" + label;
                        }

                        break;
                    }

                case "LCR":
                    {
                        if (Conversions.ToDouble(extension) == 0d)
                            return Tr("Default");
                        return extension;
                    }

                case "Voicemail":
                    {
                        // All asterisks are removed from the extension, so "*201" is shown as the
                        // translated "Ext." followed by " 201".
                        label = Tr("Ext.") + " " + extension.Replace("*", "");
                        break;
                    }

                case "Announcements":
                    {
                        rows = ds.Tables["Parameters"].Select("Name = 'Comment'");
                        if (rows[0]["Value"].Equals(DBNull.Value))
                        {
                            rows[0]["Value"] = "";
                        }

                        label = Conversions.ToString(rows[0]["Value"]);
                        break;
                    }

                default:
                    {
                        // Any type not listed above is captioned with its raw extension.
                        label = extension;
                        break;
                    }
            }

            return label;
        }

        /// <summary>
        /// Reports whether the component is linked or tagged anywhere: it checks the CFWD tag, the
        /// DUAL tag, then each button's Tag, and stops at the first one that is set. Buttons must
        /// not be null, because the loop enumerates it directly.
        /// </summary>
        internal bool hasTags(PBXComponentNAS uctl)
        {
            if (uctl.CFWDtag != null)
                return true;
            if (uctl.DUALtag != null)
                return true;
            foreach (PBXButtonNAS ctrl in uctl.Buttons)
            {
                if (ctrl.Tag != null)
                    return true;
            }

            return false;
        }

        #endregion

        #region Date Controls


        /// <summary>
        /// Produces a single Multi component covering a whole chain of date rows. The chain's rows
        /// each become one button that routes through "GoToExtension", captioned by GetDateText.
        /// One "Outside" button, bound to outsitecolumn, is added after the last row only. For
        /// example, a chain of three rows yields four buttons, with Outside last.
        /// </summary>
        public PBXComponentNAS CreateDatesControlPbx(MultiDateComponent multiComp, string table, string outsitecolumn)
        {
            DataRow row = multiComp.Row;
            DataSet set = this.makeDataset();
            DataRow tempRow = set.Tables["Buttons"].NewRow();

            // ID and MultiExtension keep each button tied to its source row and that row's own
            // extension, so later edits can find it again.
            tempRow["ID"] = row["ID"];
            tempRow["Name"] = GetDateText(row);
            tempRow["ColumnName"] = "GoToExtension";
            tempRow["Extension"] = row["GoToExtension"];
            tempRow["MultiExtension"] = row["Extension"];
            set.Tables["Buttons"].Rows.Add(tempRow);
            // When the head has no successor, the Outside button reads outsitecolumn from the head
            // row itself.
            if (multiComp.NextComponent == null)
            {
                tempRow = set.Tables["Buttons"].NewRow();
                tempRow["ID"] = row["ID"];
                tempRow["Name"] = Tr("Outside");
                tempRow["ColumnName"] = outsitecolumn;
                tempRow["Extension"] = row[outsitecolumn];
                set.Tables["Buttons"].Rows.Add(tempRow);
            }
            else
            {
                MultiDateComponent component = multiComp.NextComponent;

                // Successors are appended in chain order. The Outside button is added only when
                // the tail is reached, so it is always the final button and takes its target from
                // the tail row.
                while (component != null)
                {
                    tempRow = set.Tables["Buttons"].NewRow();
                    tempRow["ID"] = component.Row["ID"];
                    tempRow["Name"] = GetDateText(component.Row);
                    tempRow["ColumnName"] = "GoToExtension";
                    tempRow["Extension"] = component.Row["GoToExtension"];
                    tempRow["MultiExtension"] = component.Row["Extension"];
                    set.Tables["Buttons"].Rows.Add(tempRow);
                    if (component.NextComponent == null)
                    {
                        tempRow = set.Tables["Buttons"].NewRow();
                        tempRow["ID"] = component.Row["ID"];
                        tempRow["Name"] = Tr("Outside");
                        tempRow["ColumnName"] = outsitecolumn;
                        tempRow["Extension"] = component.Row[outsitecolumn];
                        set.Tables["Buttons"].Rows.Add(tempRow);
                    }

                    component = component.NextComponent;
                }
            }

            // This Properties row is what MakeLabel and the color lookup read. Its Type is the
            // table name and its Extension comes from the head row.
            tempRow = set.Tables["Properties"].NewRow();
            tempRow["Type"] = table;
            tempRow["Extension"] = row["Extension"];
            set.Tables["Properties"].Rows.Add(tempRow);
            var createdPbxControl = this.CreatePbxComponent(set);
            createdPbxControl.ComponentType = ComponentType.Multi;
            // A hidden, unchecked "Edit" item named "AddDate" is added to the context menu. Its
            // Tag points back at the new control so that Event_AddDate can find the component it
            // belongs to.
            var item = new MenuItem(Tr("Edit"), this.Event_AddDate) { Tag = createdPbxControl, Name = "AddDate", Checked = false, Visible = false };
            createdPbxControl.CntxMenu.MenuItems.Add(item);

            return createdPbxControl;
        }
        /// <summary>
        /// Follows the same chain-to-buttons layout as the date version, but each button is
        /// captioned by the row's Name and also carries the row's Comment. The Outside button is
        /// again appended once, after the last row.
        /// </summary>
        public PBXComponentNAS CreateDecisionControlPbx(MultiDecisionComponent multiComp, string table, string outsitecolumn)
        {
            DataRow row = multiComp.Row;
            DataSet set = this.makeDataset();
            DataRow tempRow = set.Tables["Buttons"].NewRow();
            tempRow["ID"] = row["ID"];
            // DBNull.ToString() returns "", so a row with no Name gives a blank button caption
            // rather than an exception.
            tempRow["Name"] = row["Name"].ToString();
            tempRow["ColumnName"] = "GoToExtension";
            tempRow["Extension"] = row["GoToExtension"];
            tempRow["MultiExtension"] = row["Extension"];
            tempRow["Comment"] = row["Comment"];
            set.Tables["Buttons"].Rows.Add(tempRow);
            if (multiComp.NextComponent == null)
            {
                tempRow = set.Tables["Buttons"].NewRow();
                tempRow["ID"] = row["ID"];
                tempRow["Name"] = Tr("Outside");
                tempRow["ColumnName"] = outsitecolumn;
                tempRow["Extension"] = row[outsitecolumn];
                set.Tables["Buttons"].Rows.Add(tempRow);
            }
            else
            {
                MultiDecisionComponent component = multiComp.NextComponent;

                while (component != null)
                {
                    tempRow = set.Tables["Buttons"].NewRow();
                    tempRow["ID"] = component.Row["ID"];
                    tempRow["Name"] = component.Row["Name"].ToString();
                    tempRow["ColumnName"] = "GoToExtension";
                    tempRow["Extension"] = component.Row["GoToExtension"];
                    tempRow["MultiExtension"] = component.Row["Extension"];
                    tempRow["Comment"] = component.Row["Comment"];
                    set.Tables["Buttons"].Rows.Add(tempRow);
                    if (component.NextComponent == null)
                    {
                        tempRow = set.Tables["Buttons"].NewRow();
                        tempRow["ID"] = component.Row["ID"];
                        tempRow["Name"] = Tr("Outside");
                        tempRow["ColumnName"] = outsitecolumn;
                        tempRow["Extension"] = component.Row[outsitecolumn];
                        set.Tables["Buttons"].Rows.Add(tempRow);
                    }

                    component = component.NextComponent;
                }
            }

            tempRow = set.Tables["Properties"].NewRow();
            tempRow["Type"] = table;
            tempRow["Extension"] = row["Extension"];
            set.Tables["Properties"].Rows.Add(tempRow);
            var createdPbxControl = this.CreatePbxComponent(set);
            createdPbxControl.ComponentType = ComponentType.Multi;
            // The item is named "AddDecision", yet it uses the same Event_AddDate handler as the
            // date component.
            var item = new MenuItem(Tr("Edit"), this.Event_AddDate) { Tag = createdPbxControl, Name = "AddDecision", Checked = false, Visible = false };
            createdPbxControl.CntxMenu.MenuItems.Add(item);

            return createdPbxControl;
        }
        /// <summary>
        /// Follows the same chain-to-buttons layout for ICR rows, with each button captioned by the
        /// row's Filter value and a final Outside button after the tail row.
        /// </summary>
        public PBXComponentNAS CreateICRControlPbx(MultiICRComponent multiComp, string table, string outsitecolumn)
        {
            DataRow row = multiComp.Row;
            DataSet set = this.makeDataset();
            DataRow tempRow = set.Tables["Buttons"].NewRow();

            tempRow["ID"] = row["ID"];
            tempRow["Name"] = row["Filter"].ToString();
            tempRow["ColumnName"] = "GoToExtension";
            tempRow["Extension"] = row["GoToExtension"];
            tempRow["MultiExtension"] = row["Extension"];
            set.Tables["Buttons"].Rows.Add(tempRow);
            if (multiComp.NextComponent == null)
            {
                tempRow = set.Tables["Buttons"].NewRow();
                tempRow["ID"] = row["ID"];
                tempRow["Name"] = Tr("Outside");
                tempRow["ColumnName"] = outsitecolumn;
                tempRow["Extension"] = row[outsitecolumn];
                set.Tables["Buttons"].Rows.Add(tempRow);
            }
            else
            {
                MultiICRComponent component = multiComp.NextComponent;

                while (component != null)
                {
                    tempRow = set.Tables["Buttons"].NewRow();
                    tempRow["ID"] = component.Row["ID"];
                    tempRow["Name"] = component.Row["Filter"].ToString();
                    tempRow["ColumnName"] = "GoToExtension";
                    tempRow["Extension"] = component.Row["GoToExtension"];
                    tempRow["MultiExtension"] = component.Row["Extension"];
                    set.Tables["Buttons"].Rows.Add(tempRow);
                    if (component.NextComponent == null)
                    {
                        tempRow = set.Tables["Buttons"].NewRow();
                        tempRow["ID"] = component.Row["ID"];
                        tempRow["Name"] = Tr("Outside");
                        tempRow["ColumnName"] = outsitecolumn;
                        tempRow["Extension"] = component.Row[outsitecolumn];
                        set.Tables["Buttons"].Rows.Add(tempRow);
                    }

                    component = component.NextComponent;
                }
            }

            tempRow = set.Tables["Properties"].NewRow();
            tempRow["Type"] = table;
            tempRow["Extension"] = row["Extension"];
            set.Tables["Properties"].Rows.Add(tempRow);
            var createdPbxControl = this.CreatePbxComponent(set);
            createdPbxControl.ComponentType = ComponentType.Multi;
            // Named "AddICR" and hidden, this item again relies on the shared Event_AddDate
            // handler and its Tag to reach the control.
            var item = new MenuItem(Tr("Edit"), this.Event_AddDate) { Tag = createdPbxControl, Name = "AddICR", Checked = false, Visible = false };
            createdPbxControl.CntxMenu.MenuItems.Add(item);

            return createdPbxControl;
        }
        #endregion

        #region Colors

        /// <summary>
        /// Maps a component Type to the background and text colors of its caption. Some types share
        /// colors: IVR and MobileNumbers both use Khaki, and CallBack and URLcalls both use
        /// Gainsboro. Any unmatched Type, null included, gets BlueViolet on White, the same as
        /// PageGroups.
        /// </summary>
        private ColorObject ControlCaptionColorChange(string Type)
        {
            ColorObject colorObj = new ColorObject();

            if (Type == "External")
            {
                colorObj.BackColor = Color.LightGreen;
                colorObj.ForColor = Color.Black;
            }
            else if (Type == "DDI")
            {
                colorObj.BackColor = Color.Indigo;
                colorObj.ForColor = Color.White;
            }
            else if (Type == "Queues")
            {
                colorObj.BackColor = Color.Green;
                colorObj.ForColor = Color.White;
            }
            else if (Type == "IVR")
            {
                colorObj.BackColor = Color.Khaki;
                colorObj.ForColor = Color.Black;
            }
            else if (Type == "OpeningHours")
            {
                colorObj.BackColor = Color.Gold;
                colorObj.ForColor = Color.Black;
            }
            else if (Type == "LCR")
            {
                colorObj.BackColor = Color.Brown;
                colorObj.ForColor = Color.White;
            }
            else if (Type == "SIPExtensions")
            {
                colorObj.BackColor = Color.LightGray;
                colorObj.ForColor = Color.Black;
            }
            else if (Type == "MobileNumbers")
            {
                colorObj.BackColor = Color.Khaki;
                colorObj.ForColor = Color.Black;
            }
            else if (Type == "Message")
            {
                colorObj.BackColor = Color.Black;
                colorObj.ForColor = Color.White;
            }
            else if (Type == "Faxes")
            {
                colorObj.BackColor = Color.Gray;
                colorObj.ForColor = Color.White;
            }
            else if (Type == "MeetMe")
            {
                colorObj.BackColor = Color.LightSeaGreen;
                colorObj.ForColor = Color.White;
            }
            else if (Type == "DISA")
            {
                colorObj.BackColor = Color.Magenta;
                colorObj.ForColor = Color.White;
            }
            else if (Type == "Voicemails")
            {
                colorObj.BackColor = Color.Red;
                colorObj.ForColor = Color.White;
            }
            else if (Type == "ICR")
            {
                colorObj.BackColor = Color.HotPink;
                colorObj.ForColor = Color.White;
            }
            else if (Type == "Dates")
            {
                colorObj.BackColor = Color.IndianRed;
                colorObj.ForColor = Color.White;
            }
            else if (Type == "CallBack")
            {
                colorObj.BackColor = Color.Gainsboro;
                colorObj.ForColor = Color.Black;
            }
            else if (Type == "GetPhone")
            {
                colorObj.BackColor = Color.LawnGreen;
                colorObj.ForColor = Color.Black;
            }
            else if (Type == "QueueCallBack")
            {
                colorObj.BackColor = Color.Honeydew;
                colorObj.ForColor = Color.Black;
            }
            else if (Type == "PageGroups")
            {
                colorObj.BackColor = Color.BlueViolet;
                colorObj.ForColor = Color.White;
            }
            else if (Type == "SayNumbers")
            {
                colorObj.BackColor = Color.Goldenrod;
                colorObj.ForColor = Color.White;
            }
            else if (Type == "Announcements")
            {
                colorObj.BackColor = Color.Blue;
                colorObj.ForColor = Color.White;
            }
            else if (Type == "ReadNumbers")
            {
                colorObj.BackColor = Color.Fuchsia;
                colorObj.ForColor = Color.White;
            }
            else if (Type == "URLcalls")
            {
                colorObj.BackColor = Color.Gainsboro;
                colorObj.ForColor = Color.Black;
            }
            else if (Type == "Decisions")
            {
                colorObj.BackColor = Color.LavenderBlush;
                colorObj.ForColor = Color.Black;
            }
            else if (Type == "SetVariables")
            {
                colorObj.BackColor = Color.GreenYellow;
                colorObj.ForColor = Color.Black;
            }
            else if (Type == "Switches")
            {
                colorObj.BackColor = Color.Orange;
                colorObj.ForColor = Color.Black;
            }
            else if (Type == "Calendars")
            {
                colorObj.BackColor = Color.LightPink;
                colorObj.ForColor = Color.Black;
            }
            else if (Type == "SwitchBox")
            {
                // SwitchBox is the only type whose color is parsed from an HTML hex string through
                // ColorTranslator rather than taken from a named color.
                colorObj.BackColor = ColorTranslator.FromHtml("#69e1ff");
                colorObj.ForColor = Color.Black;
            }
            else
            {
                colorObj.BackColor = Color.BlueViolet;
                colorObj.ForColor = Color.White;
            }

            return colorObj;
        }
        #endregion

        #region Soundfiles

        /// <summary>
        /// For each live Soundfiles row in dsIPManager whose Extension equals the component's
        /// extension, adds one "SoundFile" button. That button gets its caption, its tooltip and a
        /// dictionary holding the row's Extension, Language and SubID.
        /// </summary>
        internal void SoundfilesControl(PBXComponentNAS uctl)
        {
            foreach (DataRow soundRow in dsIPManager.Tables["Soundfiles"].Rows)
            {
                // Rows marked Deleted are skipped, because reading their fields throws
                // DeletedRowInaccessibleException.
                if (soundRow.RowState == DataRowState.Deleted)
                    continue;
                if (!soundRow["Extension"].Equals(DBNull.Value))
                {
                    // The comparison works on objects with binary text comparison (TextCompare
                    // false), so the case of the extension must match.
                    if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(soundRow["Extension"], uctl.Extension, false)))
                    {
                        var btn = this.AddBtnToUctl(uctl, "SoundFile");
                        btn.SubID = soundRow["SubID"];
                        ((Dictionary<string, object>)btn.SoundFiles).Add("Extension", soundRow["Extension"]);
                        ((Dictionary<string, object>)btn.SoundFiles).Add("Language", soundRow["Language"]);
                        ((Dictionary<string, object>)btn.SoundFiles).Add("SubID", soundRow["SubID"]);
                        // A SubID that is DBNull or "" both give the caption "Sound File
                        // <Language>". Any other SubID is inserted after a hyphen, so SubID "2"
                        // with Language "en" gives "Sound File-2 en".
                        if (!soundRow["SubID"].Equals(DBNull.Value))
                        {
                            if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(soundRow["SubID"], "", false)))
                            {
                                btn.Text = Tr("Sound File") + " " + soundRow["Language"].ToString();
                            }
                            else
                            {
                                btn.Text = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Tr("Sound File") + "-", soundRow["SubID"]), " "), soundRow["Language"].ToString()));
                            }
                        }
                        else
                        {
                            btn.Text = Tr("Sound File") + " " + soundRow["Language"].ToString();
                        }

                        // The tooltip is the Extension, then " - SubID" when SubID is not DBNull,
                        // then " - Language" when Language is not DBNull. For example, extension
                        // 300 with SubID 2 and Language en reads "300 - 2 - en".
                        btn.ToolTipText = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(soundRow["Extension"], Interaction.IIf(soundRow["SubID"].Equals(DBNull.Value), "", Operators.ConcatenateObject(" - ", soundRow["SubID"]))), Interaction.IIf(soundRow["Language"].Equals(DBNull.Value), "", Operators.ConcatenateObject(" - ", soundRow["Language"]))));
                    }
                }
            }
        }

        /// <summary>
        /// Marks every Soundfiles row for the component's extension for deletion rather than
        /// removing it. Each row's FileContent is replaced with the Unicode bytes of a placeholder
        /// text and ToBeDeleted is set to true.
        /// </summary>
        internal void DeleteSoundFiles(PBXComponentNAS PbxCtrl)
        {
            // Single quotes are doubled so an extension containing an apostrophe stays a valid
            // filter literal. A null extension becomes '' and matches only rows with an empty
            // extension.
            DataRow[] findSoundfiles = dsIPManager.Tables["Soundfiles"].Select("Extension = '" + (PbxCtrl.Extension ?? "").Replace("'", "''") + "'");
            if (findSoundfiles != null && findSoundfiles.Count() > 0)
            {
                foreach (DataRow soundRow in findSoundfiles)
                {
                    soundRow["FileContent"] = System.Text.Encoding.Unicode.GetBytes("Remove this sound file");
                    soundRow["ToBeDeleted"] = true;
                }
            }
        }
        #endregion

        #region ToolTip
        /// <summary>
        /// Rebuilds the standard tooltip first, then appends the codec order and internal IP
        /// reported in the event. If setToolTipPbx leaves the text as it was (the scheduled-CFWD
        /// case), these lines are added to whatever tooltip is already there.
        /// </summary>
        internal void setToolTip(PBXComponentNAS uctl, ExtensionInfoEventArgs e)
        {

            this.setToolTipPbx(uctl);

            string origin = uctl.ToolTipText;
            origin += Environment.NewLine;
            origin += Tr("Codecs: ") + e.CodecOrder;
            origin += Environment.NewLine;
            origin += Tr("Int. IP Address: ") + e.IntIPaddress;

            uctl.ToolTipText = origin;

        }
        /// <summary>
        /// Same pattern for a DDI: it rebuilds the base tooltip and then appends the reported state
        /// on a new line.
        /// </summary>
        internal void setToolTip(PBXComponentNAS uctl, DdiInfoEventArgs e)
        {

            this.setToolTipPbx(uctl);

            string origin = uctl.ToolTipText;
            origin += Environment.NewLine;
            origin += Tr("State: ") + e.State;

            uctl.ToolTipText = origin;

        }
        /// <summary>
        /// Chooses one of three tooltip layouts. A SIP extension gets its reachability, a username
        /// and every parameter except the password. A grouped DDI gets one block per DDI held in
        /// PropertList. Every other component gets its type, extension and parameters. Each
        /// parameter name and value is passed through Tr.
        /// </summary>
        internal void setToolTipPbx(PBXComponentNAS uctl)
        {

            DataSet tempDs = uctl.PropertyDataset;
            // The non-short-circuit & evaluates both sides. When a scheduled action and a CFWD tag
            // are both present, the tooltip is left unchanged, which keeps the scheduled-CFWD text
            // in place.
            if (uctl.HasScheduledAction == true & uctl.CFWDtag != null)
            {
                return;
                // Only the scheduled CFWD
            }
            else if (uctl.Type == "SIPExtensions")
            {
                string txtTips = Tr(uctl.Type) + " " + uctl.Extension;
                // A LightGoldenrodYellow background is what this code takes as the sign that the
                // extension is unreachable, so the warning depends on that exact color being set
                // elsewhere.
                if (uctl.BackColor == Color.LightGoldenrodYellow)
                {
                    txtTips += Environment.NewLine;
                    txtTips += Environment.NewLine;
                    txtTips += Tr("This extension is UNREACHABLE");
                }

                txtTips += Environment.NewLine;
                txtTips += Environment.NewLine;
                // The username is the extension and the active company joined by an underscore,
                // for example "201_5".
                txtTips = txtTips + "Username: " + uctl.Extension + "_" + ActiveCompany.ToString();
                txtTips += Environment.NewLine;

                // The table is looked up as "parameters"; DataSet table lookup ignores case when
                // only one table matches, so this finds "Parameters".
                foreach (DataRow variablesRow in tempDs.Tables["parameters"].Rows)
                {
                    // The skip compares the translated name, so the password row is left out only
                    // when Tr returns exactly "Password" for it.
                    if (Tr(Conversions.ToString(variablesRow["Name"])) == "Password") continue;
                    txtTips += Environment.NewLine;
                    txtTips = txtTips + Tr(Conversions.ToString(variablesRow["Name"])) + ": " + Tr(variablesRow["Value"].ToString());
                }

                uctl.ToolTipText = txtTips;
            }
            else if (uctl.ComponentType == ComponentType.DDI && uctl.Type == "DDI")
            {
                string txtTips = "";

                // Each PropertList key is one DDI number. Its parameters are listed under a "DDI
                // <key>" heading, and blocks are separated by a blank line.
                foreach (KeyValuePair<string, DataSet> temp in uctl.PropertList)
                {
                    string txttmsTips = Tr(uctl.Type) + " " + temp.Key;
                    txttmsTips += Environment.NewLine;

                    foreach (DataRow variablesRow in temp.Value.Tables["parameters"].Rows)
                    {

                        txttmsTips += Environment.NewLine;
                        txttmsTips = txttmsTips + Tr(Conversions.ToString(variablesRow["Name"])) + ": " + Tr(variablesRow["Value"].ToString());
                    }
                    txtTips = txtTips + txttmsTips + Environment.NewLine + Environment.NewLine;
                }

                uctl.ToolTipText = txtTips;
            }
            else
            {
                string txtTips = Tr(uctl.Type) + " " + uctl.Extension;
                txtTips += Environment.NewLine;

                foreach (DataRow variablesRow in tempDs.Tables["parameters"].Rows)
                {

                    txtTips += Environment.NewLine;
                    txtTips = txtTips + Tr(Conversions.ToString(variablesRow["Name"])) + ": " + Tr(variablesRow["Value"].ToString());
                }
                uctl.ToolTipText = txtTips;
            }
        }
        #endregion

        #region Control Helper
        /// <summary>
        /// Clears AccessibleName on the control and then, recursively and depth-first, on every
        /// descendant control.
        /// </summary>
        internal void ClearAccName(Control ctl)
        {
            ctl.AccessibleName = null;
            foreach (Control t in ctl.Controls)
                ClearAccName(t);
        }
        /// <summary>
        /// Splits long Decisions, Dates, OpeningHours and ICR components. Each button after the
        /// first whose target extension is in TargetExtensionList starts a new component made by
        /// CreateNextUctlPbx. The parent keeps the buttons before it plus its last button, which is
        /// then linked to the new component. Buttons are collected first and handled afterwards, so
        /// no Buttons list is changed while it is being enumerated.
        /// </summary>
        internal void ISolateMultiComponents()
        {
            if (CreatedPbxControls.Count > 0)
            {
                List<PBXButtonNAS> list = new List<PBXButtonNAS>();
                // Only components with more than two buttons qualify, meaning at least two entries
                // plus the trailing Outside button.
                List<PBXComponentNAS> controlsToIsolate = CreatedPbxControls.Where(m => m != null && m.Buttons != null && (m.Type == "Decisions" | m.Type == "Dates" | m.Type == "OpeningHours" | m.Type == "ICR") && m.Buttons.Count > 2).ToList();
                foreach (var uCtl in controlsToIsolate)
                {
                    int index = 0;
                    foreach (PBXButtonNAS button in uCtl.Buttons)
                    {
                        // Index 0 is skipped so the first entry always stays on its original
                        // component.
                        if (index > 0 & TargetExtensionList.IndexOf(button.MultiCompExtension) > -1)
                        {
                            list.Add(button);
                        }

                        index++;
                    }
                }

                foreach (PBXButtonNAS button in list)
                {
                    var parent = button.Parent;
                    // An earlier split of the same parent may already have removed this button;
                    // IndexOf then returns -1 and the button is skipped.
                    if (parent.Buttons.IndexOf(button) < 0)
                        continue;
                    PBXComponentNAS newUctl = CreateNextUctlPbx(new DataRow[] { button.Row });
                    int startIndex = parent.Buttons.IndexOf(button);
                    // Everything from the button up to, but not including, the last button is
                    // removed. With buttons A, B, C, D, Outside and C at index 2, the count to
                    // remove is 5-1-2=2, indexes 2 and 3 are nulled, and A, B, Outside remain.
                    int amountToRemove = parent.Buttons.Count - 1 - startIndex;

                    for (int i = startIndex, loopTo = amountToRemove + startIndex - 1; i <= loopTo; i++)
                        parent.Buttons[i] = null;
                    // The slots are nulled inside the loop and removed in one pass afterwards, so
                    // indexes do not shift while the loop is still running.
                    parent.Buttons.RemoveAll(p => p == null);
                    var last = parent.Buttons.Last();
                    // The surviving last button now points to the new component through Tag and
                    // records its extension in AccessibleDescription.
                    last.Tag = newUctl;
                    last.AccessibleDescription = newUctl != null ? newUctl.Extension : null;
                }
            }
        }

        /// <summary>
        /// Moves the DDI selected in a grouped DDI component's dropdown into a component of its
        /// own. isISoLate stays true for the whole operation and is reset on both exits;
        /// insertIndex is reset to 0. The sender's parent must be a MultiDDINAS, otherwise the cast
        /// throws.
        /// </summary>
        internal void ISoLateButton_Click(object sender, EventArgs e)
        {
            insertIndex = 0;
            isISoLate = true;
            MultiDDINAS multiDDI = (MultiDDINAS)((Control)sender).Parent;
            PBXComponentNAS parentUctl = multiDDI.ParentContainer;
            if (parentUctl.MultiDDI.SelectedItem() == null)
            {
                isISoLate = false;
                return;
            }
            // The selected item's Value is converted to an integer and used to fetch the
            // underlying row.
            DataRow row = parentUctl.MultiDDI.GetSelectedRow(Conversions.ToInteger(parentUctl.MultiDDI.SelectedItem().Value));

            // When the DDI being removed is the one the parent shows as its extension, the
            // parent's label and extension are cleared so it no longer displays it.
            if ((parentUctl.MultiDDI.SelectedItem().Text ?? "") == (parentUctl.Extension ?? ""))
            {
                parentUctl.LblText = string.Empty;
                parentUctl.Extension = string.Empty;
            }
            PBXComponentNAS tempUctl = CreateDDIcontrolPbx(row);
            // The entry is removed from PropertList before GroupDDI_ItemRemoved runs, so that
            // method's count check sees the reduced group.
            parentUctl.PropertList.Remove(parentUctl.MultiDDI.SelectedItem().Text);
            // If at least one parent button has a Tag, meaning the group is linked, the new
            // component is linked too. Otherwise its buttons are cleared of tags and shown.
            if (parentUctl.Buttons.Where(p => p.Tag == null).Count() != parentUctl.Buttons.Count)
            {
                linkUctl(tempUctl);
            }
            else
            {
                foreach (PBXButtonNAS tempButton in tempUctl.Buttons)
                {
                    tempButton.Tag = null;
                    tempButton.IsVisible = true;
                }
            }

            SetComponentHeight(tempUctl);
            // The new component is placed 150 pixels in from the right edge of the active panel
            // and 50 pixels below the current scroll value.
            tempUctl.Location.X = activePanel.Width - 150;
            tempUctl.Location.Y = VscrlVal + 50;
            parentUctl.MultiDDI.Remove(parentUctl.MultiDDI.SelectedItem());
            ((RadDropDownList)parentUctl.MultiDDI.ComboBox).SelectedIndex = 0;
            this.GroupDDI_ItemRemoved(parentUctl);
            tempUctl.HasChanges = false;
            isISoLate = false;
            this.Focus();
            PanelRad.Invalidate();
        }

        /// <summary>
        /// When a grouped DDI is down to one entry, replaces it with a plain DDI component built
        /// from the one remaining dataset and placed at the same location. The old group is taken
        /// out of CreatedPbxControls, and its first child control is removed from the active panel
        /// before its children are cleared. With more than one entry left, nothing changes.
        /// </summary>
        internal void GroupDDI_ItemRemoved(PBXComponentNAS parentUctl)
        {
            if (parentUctl.PropertList.Count == 1)
            {
                var firstProperty = parentUctl.PropertList.First();
                DataSet reserveProperties = firstProperty.Value;

                CreatedPbxControls.Remove(parentUctl);
                activePanel.Controls.Remove(parentUctl.Controls[0]);
                parentUctl.Controls.Clear();
                PBXComponentNAS tempUctl = CreateDDIcontrolPbx(reserveProperties);
                // This uses the same linked-or-unlinked test as the isolate handler, applied to
                // the old group's buttons.
                if (parentUctl.Buttons.Where(p => p.Tag == null).Count() != parentUctl.Buttons.Count)
                {
                    linkUctl(tempUctl);
                }
                else
                {
                    foreach (PBXButtonNAS tempButton in tempUctl.Buttons)
                    {
                        tempButton.Tag = null;
                        tempButton.IsVisible = true;
                    }
                }

                SetComponentHeight(tempUctl);
                SetComponentHeight(parentUctl);
                tempUctl.Location = parentUctl.Location;
            }
        }
        /// <summary>
        /// Only DDI components have the isolate button wired, so only they have that click handler
        /// removed.
        /// </summary>
        internal void removeHandlersToUserControl(PBXComponentNAS uCtl)
        {
            if (uCtl.ComponentType == ComponentType.DDI)
            {
                uCtl.MultiDDI.ISoLateButton.Click -= ISoLateButton_Click;
            }
        }
        /// <summary>
        /// Empties the nested FilterItems of each group item, then each group's Items, then
        /// GroupList itself.
        /// </summary>
        internal void CleanGroupList()
        {
            foreach (Group item in GroupList)
            {
                foreach (GroupItem filterItem in item.Items)
                    filterItem.FilterItems.Clear();
                item.Items.Clear();
            }
            GroupList.Clear();
        }
        /// <summary>
        /// Resets the designer before a rebuild. It clears search results and groups, detaches the
        /// listed handlers from every context-menu item of each created control and clears those
        /// items' Tags, then removes panel handlers and empties both panels. Removing a handler
        /// that was never attached does nothing, so one loop serves every component type.
        /// </summary>
        public void MakeClean()
        {
            lstFoundInTreeItems.Clear();
            CleanGroupList();
            if (CreatedPbxControls != null)
            {
                for (int n = 0, loopTo = CreatedPbxControls.Count - 1; n <= loopTo; n++)
                {
                    if (CreatedPbxControls[n].CntxMenu != null && CreatedPbxControls[n].CntxMenu.MenuItems != null)
                    {
                        foreach (MenuItem item in CreatedPbxControls[n].CntxMenu.MenuItems)
                        {
                            item.Click -= Event_DND;
                            item.Click -= Event_Pause;
                            item.Click -= Event_dual;
                            item.Click -= Event_ConnectIP;
                            item.Click -= Event_FunctionKeys;
                            item.Click -= Event_FunctionKeys_Yealink;
                            item.Click -= Event_InboundLinks;
                            // Clearing Tag drops the item's reference to its component.
                            item.Tag = null;
                            item.Click -= Event_QueueMemberBtnAdd;
                        }
                    }

                    removeHandlersToUserControl(CreatedPbxControls[n]);
                }
            }

            lstMultiDDIGetOnlyOne.Clear();
            createdControls.Clear();

            // Handlers are removed before Controls.Clear so that the cleared controls are no
            // longer attached to this form's event methods.
            RemoveHandlers(PanelRad);
            RemoveHandlers(pnlUnused);
            PanelRad.Controls.Clear();
            pnlUnused.Controls.Clear();
            PanelRad.PerformLayout();
            pnlUnused.PerformLayout();
        }
        #endregion
    }
}
