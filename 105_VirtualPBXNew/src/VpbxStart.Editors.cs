using jalvoTra;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using ThreadSafeHandler;
using Translations;
using VirtualPBXNew.Views;

namespace VirtualPBXNew
	{
	public abstract partial class VpbxStart : jalvoTra.mdiChild
	{
        internal void EditDateCtl(DLLUctlNew.PBXComponentNAS Uctl)
		{
			var wpfEditDate = new frmEditDate(ReadOnlyAccessControl.IsReadOnlyAccess())
			{
				TranslationDateTimeFrom = Tr("DateTimeFrom"),
				TranslationDateTimeTo = Tr("DateTimeTo"),
				TranslationComment = Tr("Comment"),
				TranslationOK = Tr("OK"),
				TranslationCancel = Tr("Cancel")
			};
			ElementHost.EnableModelessKeyboardInterop(wpfEditDate);
			wpfEditDate.Title = Tr("Date") + " " + Uctl.Extension;

			var buttons = Uctl.GetButtons();

			for (int i = 0, loopTo = buttons.Count - 2; i <= loopTo; i++)
                wpfEditDate.Rows.Add(buttons[i].Row);

            if ((bool)wpfEditDate.ShowDialog())
			{
				if (wpfEditDate.dt.DefaultView.Count == 0)
				{
                    RadMessageBox.Show(Tr("You cannot delete all dates"), wpfEditDate.Title, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
					return;
				}

				ReflectChangesFromEditTableToSaveTable(Uctl, buttons, wpfEditDate.dt);
                pnlUnused.Invalidate();
            }
		}

		internal void EditDecisions(DLLUctlNew.PBXComponentNAS PbxCmp)
		{
			var wpfEditDecision = new frmEditDecisions()
			{
				TranslationOK = Tr("OK"),
				TranslationCancel = Tr("Cancel")
			};
			ElementHost.EnableModelessKeyboardInterop(wpfEditDecision);
			wpfEditDecision.Title = Tr("Decision") + " " + PbxCmp.Extension;
			var buttons = PbxCmp.GetButtons();
            for (int i = 0, loopTo = buttons.Count - 2; i <= loopTo; i++)
                wpfEditDecision.Rows.Add(buttons[i].Row);

            if ((bool)wpfEditDecision.ShowDialog())
			{
				if (wpfEditDecision.dt.DefaultView.Count == 0)
				{
                    RadMessageBox.Show(Tr("You cannot delete all decisions"), wpfEditDecision.Title, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
					return;
				}

				ReflectChangesFromEditTableToSaveTable(PbxCmp, buttons, wpfEditDecision.dt);
                pnlUnused.Invalidate();
            }
		}

		internal void Event_AddDate(object sender, EventArgs e)
		{
			var Uctl = (DLLUctlNew.PBXComponentNAS)((MenuItem)sender).Tag;
			if (Uctl.Type == "OpeningHours")
			{
				EditOpeningHours(Uctl);
				return;
			}

			if (Uctl.Type == "Decisions")
			{
				EditDecisions(Uctl);
				return;
			}

            if (Uctl.Type == "ICR")
            {
				EditICR(Uctl);
				return;
            }

            EditDateCtl(Uctl);
		}

        private void EditICR(DLLUctlNew.PBXComponentNAS PbxCmp)
        {
            var wpfEditDecision = new frmEditICR()
            {
                TranslationOK = Tr("OK"),
                TranslationCancel = Tr("Cancel")
            };
            ElementHost.EnableModelessKeyboardInterop(wpfEditDecision);
            wpfEditDecision.Title = Tr("ICR") + " " + PbxCmp.Extension;
            var buttons = PbxCmp.GetButtons();
            for (int i = 0, loopTo = buttons.Count - 2; i <= loopTo; i++)
                wpfEditDecision.Rows.Add(buttons[i].Row);

            if ((bool)wpfEditDecision.ShowDialog())
            {
                if (wpfEditDecision.dt.DefaultView.Count == 0)
                {
                    RadMessageBox.Show(Tr("You cannot delete all filter"), wpfEditDecision.Title, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }

                ReflectChangesFromEditTableToSaveTable(PbxCmp, buttons, wpfEditDecision.dt);
                pnlUnused.Invalidate();
            }
        }

        private void EditSetVariables(DLLUctlNew.PBXComponentNAS PbxCmp)
		{
			var dlgState = new frmSetVariables();
            foreach (DataRow r in PbxCmp.PropertyDataset.Tables["Parameters"].Rows)
            {
                switch (r["name"])
                {
                    case "Name":
                        {
                            dlgState.name = r["Value"]?.ToString();
                            break;
                        }

                    case "Value":
                        {
                            dlgState.value = r["Value"]?.ToString();
                            break;
                        }

                    case "ContentHolder":
                        {
                            dlgState.content = r["Value"]?.ToString();
                            break;
                        }
                }
            }

			if (dlgState.ShowDialog() == DialogResult.OK)
			{
                foreach (DataRow r in PbxCmp.PropertyDataset.Tables["Parameters"].Rows)
				{
					switch (r["name"])
					{
						case "Name":
							{
								r["Value"] = dlgState.name;
								break;
							}

						case "Value":
							{
								r["Value"] = dlgState.value;
								break;
							}

						case "ContentHolder":
							{
								r["Value"] = dlgState.content;
								break;
							}
					}
				}

                pnlUnused.Invalidate();
            }
		}

        private void EditSwitchBox(DLLUctlNew.PBXComponentNAS PbxCmp)
        {
            var switchBox = GetSwitchBox(PbxCmp);
            if (switchBox == null) return;
            var isEdit = (switchBox.Id > 0);

            var dialog = switchBoxDialog.ShowSwitchBoxDetailDialog(switchBox, Translation.GetTranslation("Edit SwitchBox"), isEdit);

            if (dialog == null || (dialog != null && dialog.Response != DialogResult.OK)) return;

            PbxCmp.LblText = dialog.Data.Name;
            PbxCmp.Extension = dialog.Data.Extension;

            // Parameters
            DataSet ds = PbxCmp.PropertyDataset;
            foreach (DataRow r in ds.Tables["parameters"].Rows)
            {
                if (r["Type"].ToString() != "txt") continue;
                switch (r["Name"].ToString())
                {
                    case "Name": r["Value"] = dialog.Data.Name; break;
                    case "FailExtension": r["Value"] = dialog.Data.FailExtension; break;
                    case "SwitchBoxComment": r["Value"] = dialog.Data.Comment; break;
                }
            }

            setToolTipPbx(PbxCmp);
            PbxCmp.Buttons.Where(x => x.Name == "FailExtension").First().AccessibleDescription = dialog.Data.FailExtension;

            List<int> legsRemoved = new List<int>();

            foreach (var button in PbxCmp.Buttons)
            {
                if (button.Name == "FailExtension") continue;

                var extension = dialog.Data.SwitchBoxExtensions.Where(x => x.Number == Int32.Parse(button.SwitchBoxLeg)).FirstOrDefault();
                if (extension == null)
                {
                    legsRemoved.Add(Int32.Parse(button.SwitchBoxLeg));
                    continue;
                }
                button.Text = extension.Name;
                button.SwitchBoxComment = extension.Comment;
                button.AccessibleDescription = extension.GoToExtension;
            }

            // remove from list
            PbxCmp.Buttons.RemoveAll(x => x.Name != "FailExtension" && legsRemoved.Contains(Int32.Parse(x.SwitchBoxLeg)));

            // create new buttons + items
            foreach (var extension in dialog.Data.SwitchBoxExtensions)
            {
                if (PbxCmp.Buttons.Any(x => x.IsSwitchBox && x.Name != "FailExtension" && Int32.Parse(x.SwitchBoxLeg) == extension.Number)) continue;

                var button = CreateSwitchBoxButton(extension, PbxCmp);
                PbxCmp.Buttons.Add(button);
            }
            activePanel.Invalidate();
        }

        private DLLUctlNew.PBXButtonNAS CreateSwitchBoxButton(SwitchBox.Presentation.SwitchBoxExtensionModel switchBoxExtension, DLLUctlNew.PBXComponentNAS pbx)
        {
            int IncLoc = 17; // save incremental location value for next button
            int LocY = 32 + IncLoc * pbx.Buttons.Count();
            var button = new DLLUctlNew.PBXButtonNAS();
            button.Name = "SwitchBox";
            button.Text = switchBoxExtension.Name;
            button.AccessibleDescription = switchBoxExtension.GoToExtension;
            button.Location = new Point(pbx.Location.X + 2, LocY + 2);
            button.BackColor = SystemColors.ButtonFace;
            button.ForeColor = SystemColors.ControlText;
            button.Parent = pbx;
            button.IsSwitchBox = true;
            button.SwitchBoxLeg = switchBoxExtension.Number.ToString();
            button.SwitchBoxComment = switchBoxExtension.Comment;
            return button;
        }

        private SwitchBox.Presentation.SwitchBoxModel GetSwitchBox(DLLUctlNew.PBXComponentNAS pbxCmp)
        {
            decimal.TryParse(pbxCmp.Extension, out var decExt);
            var switchBox = Task.Run(async () => await switchBoxService.GetSwitchBox(ActiveCompany, decExt)).GetAwaiter().GetResult();
            if (switchBox == null)
            {
                switchBox = new SwitchBox.Presentation.SwitchBoxModel
                {
                    Id = 0,
                    Company = ActiveCompany,
                    ObjectState = WpfControls.Layout.ObjectState.Added,
                    SwitchBoxExtensions = new List<SwitchBox.Presentation.SwitchBoxExtensionModel>(),
                    Created = DateTime.UtcNow,
                    CreatedUser = jalvoTra.Helper.Username
                };
            }

            // Main Parameters
            switchBox.Name = pbxCmp.LblText;
            switchBox.Extension = pbxCmp.Extension;

            // Parameters
            DataSet ds = pbxCmp.PropertyDataset;
            foreach (DataRow r in ds.Tables["parameters"].Rows)
            {
                if (r["Type"].ToString() != "txt") continue;
                switch (r["Name"].ToString())
                {
                    case "Name": switchBox.Name = r["Value"]?.ToString(); break;
                    case "FailExtension": switchBox.FailExtension = r["Value"]?.ToString(); break;
                    case "SwitchBoxComment": switchBox.Comment = r["Value"]?.ToString(); break;
                }
            }

            // Asterisk active leg
            double activeSwitchboxLeg = 0;
            if (asteriskEventHandler.SwitchBoxLegs.ContainsKey(switchBox.Extension))
            {
                activeSwitchboxLeg = asteriskEventHandler.SwitchBoxLegs[switchBox.Extension];
            }

            List<int> legs = new List<int>();
            // Get and set Extensions, create new extensions if needed
            foreach (var button in pbxCmp.Buttons)
            {
                if (button.Name == "FailExtension") continue;

                Int32.TryParse(button.SwitchBoxLeg, out var leg);

                var extension = switchBox.SwitchBoxExtensions.Where(x => x.Number == leg).FirstOrDefault();
                legs.Add(leg);

                if (extension == null)
                {
                    extension = new SwitchBox.Presentation.SwitchBoxExtensionModel
                    {
                        Id = 0,
                        Number = leg,
                        GoToExtension = button.AccessibleDescription,
                        Name = button.Text,
                        Comment = button.SwitchBoxComment,
                        Created = DateTime.UtcNow,
                        CreatedUser = jalvoTra.Helper.Username
                    };
                    switchBox.SwitchBoxExtensions.Add(extension);
                }

                extension.IsActiveLeg = activeSwitchboxLeg == leg;
                extension.GoToExtension = button.AccessibleDescription;
                extension.Name = button.Text;
                extension.Comment = button.SwitchBoxComment;
                extension.LastEdit = DateTime.UtcNow;
                extension.LastEditUser = jalvoTra.Helper.Username;
            }
            // remove unused
            switchBox.SwitchBoxExtensions.RemoveAll(x => !legs.Contains(x.Number));


            return switchBox;
        }

        internal void saveSwitchBox(DLLUctlNew.PBXComponentNAS Uctl)
        {
            // Main Parameters
            var switchbox = GetSwitchBox(Uctl);
            if (switchbox == null) return; // nothing to save

            // save async
            Task.Run(async () => await switchBoxService.Save(switchbox));
        }

        internal void saveMultiComponents(DLLUctlNew.PBXComponentNAS Uctl, string outsidecolumn)
        {
            var buttons = Uctl.GetButtons();
            if (buttons[0].Row.RowState == DataRowState.Deleted)
                // all deleted

                return;
            buttons[0].Row["Extension"] = Uctl.Extension;
            for (int i = 0, loopTo = buttons.Count - 2; i <= loopTo; i++)
            {
                if (buttons[i].Row.RowState == DataRowState.Deleted)
                    continue;
                buttons[i].Row["GoToExtension"] = buttons[i].AccessibleDescription;

                string nextext;
                if (i == buttons.Count - 2)
                {
                    nextext = buttons[i + 1].AccessibleDescription;
                }
                else
                {
                    nextext = Conversions.ToString(buttons[i + 1].Row["Extension"]);
                }

                if (string.IsNullOrWhiteSpace(nextext))
                {
                    buttons[i].Row[outsidecolumn] = DBNull.Value;
                }
                else
                {
                    buttons[i].Row[outsidecolumn] = nextext;
                }
            }
        }

        internal void ReflectChangesFromEditTableToSaveTable(DLLUctlNew.PBXComponentNAS Uctl, ThreadSafeList<DLLUctlNew.PBXButtonNAS> buttons, DataTable dt)
		{
			string sTooltip = "";
			Uctl.HasChanges = true;
			var buttDummy = buttons[buttons.Count - 1];

			var buttonsToarray = new List<DLLUctlNew.PBXButtonNAS>();
            foreach (var butt in buttons)
			{
				if (buttDummy == butt)
					continue;

				var selected = dt.Select("Id = " + butt.Row["Id"]);
                if (selected.Count() == 0 || selected[0].RowState == DataRowState.Deleted)
                {
                    buttonsToarray.Add(butt);
                }
			}

			foreach (var butt in buttonsToarray)
			{
				int iLoc = butt.Location.Y;
				Uctl.Buttons.Remove(butt);
                foreach (var b in Uctl.GetButtons())
                {
                    if (b.Location.Y > iLoc)
                        b.Location.Y -= 17;
                }
                Uctl.Height -= 17;
                butt.Row.Delete();
            }	

			foreach (DataRow r in dt.Rows)
			{
				if (r.RowState == DataRowState.Deleted)
                    continue;
				if (IsValidNewRow(r))
				{
					var newrow = CreateNewRow(Uctl.Type);
					UpdateRowFromRow(newrow, r);
					int tempY = buttDummy.Location.Y;
					var butt = AddBtnToUctl(Uctl, Uctl.Type);

					buttDummy.Location.Y = butt.Location.Y;
					butt.Location.Y = tempY;
					butt.Row = newrow;

					if (butt.IsDecisionButton)
						butt.Text = butt.Row["Name"].ToString();
                    else if (butt.IsICRButton)
                        butt.Text = butt.Row["Filter"].ToString();
                    else
						butt.Text = Conversions.ToString(GetDateText(newrow));

                    if (butt.IsOpeningHoursButton)
                        sTooltip += Interaction.IIf(butt.IsDecisionButton, butt.Row["Name"].ToString(), GetDateText(butt.Row))?.ToString();
                    else if (butt.IsICRButton)
                    {
                        sTooltip += butt.Row["Filter"].ToString() + Environment.NewLine +
                            butt.Row["Language"].ToString() + Environment.NewLine +
                            butt.Row["ShowName"].ToString();
                    }
                    else if (butt.IsDateButton)
                    {
                        sTooltip += Tr("DateTimeFrom") + " :  " + butt.Row["DateTimeFrom"].ToString() + Environment.NewLine;
                        sTooltip += Tr("DateTimeTo") + " : " + butt.Row["DateTimeTo"].ToString() + Environment.NewLine;
                    }
                    else if (butt.IsDecisionButton)
                    {
                        sTooltip += butt.Row["Value"].ToString() + Environment.NewLine + butt.Row["ContentHolder"].ToString();

                        var idVal = newrow.Table.Select("Extension IS NOT NULL AND FailExtension IS NULL")[0]["ID"];
                        var extVal = newrow["Extension"].ToString();

                        var failEx = dsIPManager.Tables["Decisions"].Select("ID = " + idVal.ToString());
                        failEx[0]["FailExtension"] = extVal;
                    }

                    butt.ToolTipText = Conversions.ToString(sTooltip);
                }
				else if (r.RowState == DataRowState.Modified)
				{
					foreach (var butt in buttons)
					{
						if (butt == buttDummy)
							continue;
						if (butt.Row.RowState == DataRowState.Deleted)
							continue;
						if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(butt.Row["Id"], r["Id"], false)))
						{
							UpdateRowFromRow(butt.Row, r);
							if (butt.IsDecisionButton)
								butt.Text = butt.Row["Name"].ToString();
                            else if (butt.IsICRButton)
                                butt.Text = butt.Row["Filter"].ToString();
                            else
								butt.Text = Conversions.ToString(GetDateText(butt.Row));
                            
                            if (butt.IsOpeningHoursButton)
                                sTooltip += GetDateText(butt.Row)?.ToString();
                            else if (butt.IsICRButton)
                            {
                                sTooltip += butt.Row["Filter"].ToString() + Environment.NewLine +
                                    butt.Row["Language"].ToString() + Environment.NewLine +
                                    butt.Row["ShowName"].ToString();
                            }
                            else if (butt.IsDateButton)
                            {
                                sTooltip += Tr("DateTimeFrom") + " : " + butt.Row["DateTimeFrom"].ToString() + Environment.NewLine;
                                sTooltip += Tr("DateTimeTo") + " : " + butt.Row["DateTimeTo"].ToString() + Environment.NewLine;
                            }
                            else if (butt.IsDecisionButton)
                                sTooltip += butt.Row["Value"].ToString() + Environment.NewLine + butt.Row["ContentHolder"].ToString();
							
							butt.ToolTipText = Conversions.ToString(sTooltip);
							break;
						}
					}
				}
			}

			var bslNew = Uctl.GetButtons();
			buttDummy.Row = bslNew[bslNew.Count - 2].Row;
            panelHasChanges = true;
            PanelRad.Invalidate();
			Focus();
		}

		internal bool IsValidNewRow(DataRow r)
		{
			if (r.Table.TableName == "Dates")
			{
				if (r.IsNull("Company") && !r.IsNull("DateTimeFrom") && !r.IsNull("DateTimeTo"))
					return true;
			}
			else
			{
				if (r.Table.TableName == "OpeningHours")
				{
					if (r.IsNull("IsNew") && !r.IsNull("From") && !r.IsNull("To"))
						return true;
				}
				else
				{
					if (r.Table.TableName == "Decisions")
					{
                        if (r.IsNull("Company") && !r.IsNull("Name") && !r.IsNull("Value") && !r.IsNull("ContentHolder"))
                            return true;
					}
                    else
                    {
                        if (r.Table.TableName == "ICR")
                        {
                            if (r.IsNull("Company") && !r.IsNull("Filter"))
                                return true;
                        }
                    }
                }
			}
			return false;
		}

		internal DataRow UpdateRowFromRow(DataRow rownew, DataRow r)
		{
			if (rownew.Table.TableName == "Dates")
			{
				rownew["DateTimeFrom"] = r["DateTimeFrom"];
				rownew["DateTimeTo"] = r["DateTimeTo"];
				rownew["Comment"] = r["Comment"];
			}
			else if (rownew.Table.TableName == "OpeningHours")
			{
				rownew["Comment"] = r["Comment"];
				rownew["FromDay"] = r["FromDay"];
				rownew["ToDay"] = r["ToDay"];
				rownew["FromHour"] = ((DateTime)r["From"]).Hour;
				rownew["FromMinute"] = ((DateTime)r["From"]).Minute;
				rownew["ToHour"] = ((DateTime)r["To"]).Hour;
				rownew["ToMinute"] = ((DateTime)r["To"]).Minute;
				rownew["Id"] = r["Id"];
			}
			else if (rownew.Table.TableName == "Decisions")
            {
                rownew["Name"] = r["Name"];
                rownew["Value"] = r["Value"];
                rownew["ContentHolder"] = r["ContentHolder"];
                rownew["Comment"] = r["Comment"];
            }
            else if (rownew.Table.TableName == "ICR")
            {
                rownew["Filter"] = r["Filter"];
                rownew["Language"] = r["Language"];
                rownew["ShowName"] = r["ShowName"];
            }
            return rownew;
		}

		internal void rBtnExtPrint_Click(object sender, EventArgs e)
		{
			var Erptemplate = jalvoTra.Helper.GetErpDocument(jalvoTra.EnumERPDocument.PBX_ExtensionsTemplate);
			if (Erptemplate == null)
				return;
			string FromEmail;
			var dt = jalvoTra.MDIMain.GetDataTable("SELECT Email FROM Departments WITH(NOLOCK) WHERE ID = (SELECT DepartmentID FROM Employees WITH(NOLOCK) WHERE ID = @EmployeeID)", "@EmployeeID", jalvoTra.Helper.loginResult.UserLogin.ID);
			if (dt.Rows.Count > 0 && !dt.Rows[0].IsNull("Email"))
			{
				FromEmail = Conversions.ToString(dt.Rows[0]["Email"]);
			}
			else
			{
				FromEmail = jalvoTra.ExtensionMethods.GetTaskSenderEmail(jalvoTra.Helper.loginResult.UserLogin);
				if (string.IsNullOrWhiteSpace(FromEmail))
					FromEmail = jalvoTra.Helper.loginResult.UserLogin.Login;
			}
			string subjectText = Erptemplate["EmailSubject"].ToString();
			string EmailFrom = Erptemplate["EmailFrom"].ToString().ReplaceTagsToContent("<%EmailFrom%>", FromEmail);
			string EmailTo = Erptemplate["EmailTo"].ToString().ReplaceTagsToContent("<%EmailTo%>", Common.GetDB().GetCompanyEmail(ActiveCompany));
			string emailBody = Erptemplate["EmailBody"].ToString().ReplaceTagsToContent("<%UserName%>", jalvoTra.Helper.loginResult.UserLogin.Name);

			var frm = new jalvoTra.frmRadSendMail(){Icon = Icon, From = EmailFrom, To = EmailTo, Subject = subjectText, FilesList = new List<string>()};

            foreach (DataRow row1 in dsIPManager.Tables["SIPExtensions"].Rows)
			{
				string Extension = Conversions.ToString(row1["Extension"]);

				var PhoneType = row1["PhoneType"].ToString();

				if (!string.IsNullOrWhiteSpace(PhoneType))
				{
					string _DestinationFile = FunctionKeys_AutoPrint(Extension, PhoneType);
					if (!string.IsNullOrEmpty(_DestinationFile))
						frm.FilesList.Add(_DestinationFile);
				}
			}

			frm.bodyHtml = emailBody;
			frm.ShowDialog();
		}

		internal string FunctionKeys_AutoPrint(object tag, string PhoneType)
		{
			string result = "";
			if (tag != null)
			{
				string extref = Conversions.ToString(dsIPManager.Tables["Companies"].Rows.OfType<DataRow>().Where(p => Operators.ConditionalCompareObjectEqual(p["ID"], ActiveCompany, false)).ElementAtOrDefault(0)["Language"]);
				int nPhoneFunctionKeyCount = GetPhoneFunctionKeyCount(PhoneType);
				var extPrint = new ClsSNOMPrintExtension(dsIPManager, ActiveCompany.ToString(), Conversions.ToString(tag), PhoneType, language, GetPhoneFunctionKeyCount(PhoneType));
                result = extPrint.PrintExtensionKeys(nPhoneFunctionKeyCount, Path.GetTempPath());
			}

			return result;
		}

        internal void BtnCaptureScreenshot_Click(object sender, EventArgs e)
        {
            string filePath = string.Empty;
            Bitmap screenshot = TakeScreenShot(PanelRad);
            if (screenshot != null)
                filePath = SaveScreenShot(screenshot);

            if (!string.IsNullOrWhiteSpace(filePath))
                RadMessageBox.Show(Tr($"Screenshot saved successfully to : '{filePath}'"), Tr("Result"), MessageBoxButtons.OK, RadMessageIcon.Info);
        }
    }
}
