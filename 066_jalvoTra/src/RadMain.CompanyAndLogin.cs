/*
 * Partial RadMain logic that reacts when the user picks another company, keeps the status bar and
 * the server-status tooltip current, and handles login, logout and closing the main form. A
 * company change updates the shared Helper.company first, because SetStatusBar and SetOpstartLabel
 * read it, and then tells each open program to refresh now or marks it to refresh later.
 * SetStatusBar creates a 20-minute timer on its first call, and each later call rebuilds the
 * tooltip from GetServerInfo. Logout and form closing both go through CloseAllDocuments, which
 * raises IsLayoutLoading while windows close so that RadDock1_ActiveWindowChanged ignores those
 * activations. RadMain_KeyDown maps keyboard shortcuts to these actions, and any unmatched key
 * with modifiers goes to the current program's command buttons.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using TaldeFen.Enums;
using jalvoTra.Helpers;
using elbeLix;
using jalvoTra.Properties;
using jalvoTra.Tasks;
using ApiClients;
using ContractRating.Contracts;
using CompanyService.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.ServiceModel;
using System.Runtime.Remoting.Messaging;
using Serilog;
using WCFOrderServiceApi.WCF;
using Autofac;
using CommonDTO;
using CompanyService.Contracts;
using EmployeeService.Contracts;
using ErpService.Contracts;
using ErpService.Contracts.DTO;
using Mobiles.DTO;
using RoleSystem;
using TaskService.Contracts.DTOs;
using TaskSystem;
using Telerik.WinControls.UI.ConversationalUI;
using Translations;

namespace jalvoTra
{
	public partial class RadMain
	{
		/// <summary>
		/// Does nothing unless the selected item differs from Helper.company. When it differs, it
		/// clears the search, updates the shared company and its details and status bar, assigns
		/// the company id to RegEdit, recalculates the opstart label for operator 1, and then
		/// notifies the open programs.
		/// </summary>
		private void RadCompanyButton_SelectedValueChanged(object sender, OldNewEventArgs<object> e)
		{
			if (Helper.company != (Company)radCompanyButton.SelectedItem)
			{
                /// <summary>
                /// removes the search keyword from text
                /// </summary>
                radSearchBox.Text = string.Empty;
				// Helper.company is set before the following calls because SetStatusBar and
				// SetOpstartLabel read the company from it rather than from a parameter.
				Helper.company = ((Company)radCompanyButton.SelectedItem);

                FillCompanyDetail(Helper.company.Id);
				// SetStatusBar is async void, so this handler carries on past its first await
				// without waiting for the anonymous-calls lookup to finish.
				SetStatusBar();

				// The using block disposes the RegEdit right after the company id is assigned to
				// it.
				using (RegEdit pbx = new RegEdit())
				{
					pbx.Company = Helper.company.Id;
				}
				// For any other operator the opstart label keeps whatever text it already had.
				if (Helper.loginResult.System.WLOperatorId == 1)
				{
					radLabelOpstart.Text = SetOpstartLabel();
				}

				// ToArray iterates over a copy, so changes to hOpenPrograms made during
				// OnCompanyChanged do not disturb this loop.
				foreach (Rad3Program a in hOpenPrograms.ToArray())
				{
					// In this mode only the program the user is likely looking at refreshes at
					// once. Example: the current program and one other share a tab strip, so the
					// current one gets OnCompanyChanged and the other only gets NeedRefresh =
					// true.
					if (ReloadActiveWindowsOnly)
					{
						// A tab strip is null when there is no current program or a program is not
						// hosted in a DocumentWindow.
						DocumentTabStrip caller = (Currentprogram?.MdiChild?.Parent as DocumentWindow)?.DockTabStrip as DocumentTabStrip;
						DocumentTabStrip collection = (a?.MdiChild?.Parent as DocumentWindow)?.DockTabStrip as DocumentTabStrip;

						if (a != null)
						{
							// Each program's stored search is cleared to match the search box that
							// was emptied above.
							a.Search = string.Empty;
						}
						if (a != null && a.MdiChild != null)
						{
							// caller is non-null only when Currentprogram is non-null, so the
							// Equals call below cannot run on a null Currentprogram. With no
							// current program, control goes to the different-tabstrip branch.
							if (caller != null && caller.Equals(collection)) // same tabstrip
							{
								if (Currentprogram.Equals(a))
								{
									a.MdiChild.OnCompanyChanged();
								}
								else //not the selected menu, but in same tabstrip (so we know it will not have focus)
								{
									// NeedRefresh is set when NoCompanyFilter is null or false. A
									// program with NoCompanyFilter true is left untouched.
									if (!a.program.NoCompanyFilter.HasValue || !a.program.NoCompanyFilter.Value)
									{
										a.MdiChild.NeedRefresh = true;
									}
								}
							}
							else //different tabstrips
							{
								//will have focus
								if (collection == null || collection.ActiveWindow.Equals((DocumentWindow)a.MdiChild.Parent))
								{
									a.MdiChild.OnCompanyChanged();
								}
								else
								{
									if (!a.program.NoCompanyFilter.HasValue || !a.program.NoCompanyFilter.Value)
									{
										a.MdiChild.NeedRefresh = true;
										//expensive programs should not refresh.
									}
									else
									{
										//not the selected program
										//does not need to refresh
									}
								}
							}
						}
					}
					else
					{
						// Without ReloadActiveWindowsOnly, every program that has a child
						// refreshes immediately, whether or not it is visible.
						if (a != null && a.MdiChild != null)
						{
							a.MdiChild.OnCompanyChanged();
						}
					}
				}

				// Runs after all programs have been notified of the new company.
				CompanyPopupcommentNotification(Helper.company.Id, Helper.company.name);
			}
		}

		/// <summary>
		/// Builds the opstart text from one grouped row of company, DDI and mobile porting dates.
		/// An inactive company with an OpstartEndDate shows today plus 90 days. An active company
		/// with an OpstartEndDate and at least one DDI or mobile date shows the end date while it
		/// is not in the past. Every other case gives an empty string.
		/// </summary>
		private string SetOpstartLabel()
		{
			// The MIN aggregates together with the GROUP BY on the company columns collapse all
			// DDI and mobile rows into a single row for the company id.
			DataTable dt = MDIMain.GetDataTable(
				@"select top 1 c.isActive, min(d.PortDate) as [DDI Portdate], min(d.Startdate) as [DDI Startdate], min(mp.PortDate) as [Mobile Portdate], c.OpstartEndDate 
                                                        from pbxData.dbo.Companies c
                                                        left join pbxData.dbo.DDI d on c.Id = d.Company
                                                        left join pbxData.dbo.Mobile m on c.id = m.Company
                                                        left join pbxdata.dbo.Mobile_Porting mp on mp.MobileId = m.Id
                                                        where  c.id = " + Helper.company.Id.ToString() + " group by c.isActive, c.OpstartEndDate");
			if (dt.Rows.Count > 0 && (bool)dt.Rows[0]["isActive"] == false && dt.Rows[0]["OpstartEndDate"] != DBNull.Value)
			{
				return "Opstart kunde til " + DateTime.Now.AddDays(90).ToShortDateString();
			}
			else if (dt.Rows.Count > 0 && (dt.Rows[0]["DDI Portdate"] != DBNull.Value || dt.Rows[0]["DDI Startdate"] != DBNull.Value || dt.Rows[0]["Mobile Portdate"] != DBNull.Value) && (bool)dt.Rows[0]["isActive"] == true && dt.Rows[0]["OpstartEndDate"] != DBNull.Value)
			{
				DateTime oss = (DateTime)dt.Rows[0]["OpstartEndDate"];
				// The comparison is against today's date at midnight, so an end date equal to
				// today still shows. Example: an end date of yesterday falls through and returns
				// "".
				if (oss >= DateTime.Now.Date)
				{
					return "Opstart kunde til " + oss.ToShortDateString();
				}
			}

			return "";
		}

		/// <summary>
		/// Refreshes the status-bar labels: the login name, the layout file name if it exists, the
		/// anonymous-calls notice and the server name. It then either sets up the periodic timer or
		/// rebuilds the server tooltip.
		/// </summary>
		private async void SetStatusBar()
		{
			radServerLabel.Text= $"{Helper.loginResult.UserLogin.Login}";
			// The layout name is appended only when a path is set and the file still exists on
			// disk.
			if(!string.IsNullOrWhiteSpace(lastOpenedGridLayoutFile) && File.Exists(lastOpenedGridLayoutFile))
			    radServerLabel.Text += " - " + Translation.GetTranslation("Layout") + " : " + Path.GetFileName(lastOpenedGridLayoutFile) + "  "; //We need to add space there so the layout text wont stick up next to the text

			// Update visibility of anonymous call icon
			var anonymousInboundCalls = await companyAnonymousCallsClient.GetCompanyAnonymousCalls(Helper.company.Id);
			// The label is cleared when the call fails, when it returns no data, or when
			// anonymisation is off.
			if(anonymousInboundCalls.Success && anonymousInboundCalls.Data != null)
            {
				if (anonymousInboundCalls.Data.AnonymousInboundCalls)
				{
					radAnonymousInboundCallslabel.Text = "Anonymisering af indgående opkald aktiveret";
				}
				else
				{
					radAnonymousInboundCallslabel.Text = "";
				}
			}
			else
			{
				radAnonymousInboundCallslabel.Text = "";
			}
		
			if (Helper.company != null)
			{
				this.lblElementServerName.Text=Helper.company.servername;
			}

			// The first call only creates the timer (1,200,000 ms = 20 minutes) and hooks up the
			// tooltip's owner drawing, without building the tooltip text. Every later call,
			// including each timer tick, rebuilds that text through SetServerInfoToolTip.
			if (servertLastTimeGeneratedTimer == null)
			{
				servertLastTimeGeneratedTimer = new System.Windows.Forms.Timer
				{
					// interval of 20 mins timer instant for getting the last time generated and config change events from the server.
					Interval = 1200000
				};
				servertLastTimeGeneratedTimer.Tick += new EventHandler(ServertLastTimeGeneratedTimer_Tick);
				servertLastTimeGeneratedTimer.Enabled = true;

                // These handlers are attached only inside the one-time branch, so they are never
                // added twice. An AutoPopDelay of int.MaxValue keeps the tooltip open as long as
                // the pointer stays on the button.
                var toolTip = this.btnElementServerStatus.ElementTree.ComponentTreeHandler.Behavior.ToolTip;
                toolTip.OwnerDraw = true;
                toolTip.ShowAlways = true;
                toolTip.AutoPopDelay = int.MaxValue;
                toolTip.Popup += ToolTip_Popup;
                toolTip.Draw += ToolTip_Draw;
            }
            else
            {
                SetServerInfoToolTip();
            }
            TogglePopupCommentButton();
        }

        /// <summary>
        /// Paints the tooltip in fixed-width Courier New, so the labels padded to 20 characters in
        /// SetServerInfoToolTip line up in one column. The text is drawn 2 pixels inside the
        /// border.
        /// </summary>
        private void ToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            using (e.Graphics)
            {
                Font drawFont = new Font("Courier New", 8.25f);

                e.DrawBackground();
                e.DrawBorder();
                e.Graphics.DrawString(e.ToolTipText, drawFont, Brushes.Black, new Point(2, 2));
            }
        }

        /// <summary>
        /// Sizes the tooltip by measuring its text in the same font that ToolTip_Draw uses, so the
        /// drawn text fits.
        /// </summary>
        private void ToolTip_Popup(object sender, PopupEventArgs e)
        {
            e.ToolTipSize = TextRenderer.MeasureText(btnElementServerStatus.ToolTipText, new Font("Courier New", 8.25f));
        }

        /// <summary>
        /// Disables the button and shows a wait cursor while the server info is reloaded on the UI
        /// thread. The finally block restores both even if the reload throws.
        /// </summary>
        private void BtnElementServerStatus_Click(object sender, EventArgs e)
        {
            try
            {
                btnElementServerStatus.Enabled = false;
                UseWaitCursor = true;
                Cursor = Cursors.WaitCursor;

                SetServerInfoToolTip();
            }
            finally
            {
                Cursor = Cursors.Default;
                UseWaitCursor = false;
                btnElementServerStatus.Enabled = true;
            }
        }

        /// <summary>
        /// Builds a four-line tooltip (generation time, config file time, last config change,
        /// status) followed by a refresh hint. The button is hidden when there is no info or when
        /// UpToDate is null, which GetServerInfo returns when the status is unknown.
        /// </summary>
        public void SetServerInfoToolTip()
        {
            // Prep values
            var info = GetServerInfo(Helper.company);
            string text;

            if (info == null || !info.UpToDate.HasValue)
            {
                this.btnElementServerStatus.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;

                return;
            }

            int pad = 20;
            // Combines the current culture's short date and short time patterns. For example,
            // "dd-MM-yyyy" and "HH:mm" give "dd-MM-yyyy HH:mm".
            DateTimeFormatInfo ci = CultureInfo.CurrentCulture.DateTimeFormat;
            var dateformat = ci.ShortDatePattern + " " + ci.ShortTimePattern;

            text = Translation.GetTranslation("LastTimeGenerated").PadRight(pad) + " : ";
            // A missing timestamp leaves the value after the colon blank, but the line is still
            // written.
            if (info.LastTimeGenerated.HasValue)
            {
                text += info.LastTimeGenerated.Value.ToString(dateformat);
            }
            text += Environment.NewLine;
            text += Translation.GetTranslation("ServerConfigfileTime").PadRight(pad) + " : ";
            if (info.ServerConfigfileDate.HasValue)
            {
                text += info.ServerConfigfileDate.Value.ToString(dateformat);
            }
            text += Environment.NewLine;
            text += Translation.GetTranslation("LastConfigChangeTime").PadRight(pad) + " : ";
            if (info.LastConfigChange.HasValue)
            {
                text += info.LastConfigChange.Value.ToString(dateformat);
            }
            text += Environment.NewLine;

            // Update image and translation
            string status;

            // The status key passes through Translation, so "OK" and "The configuration changed"
            // are looked up rather than shown literally.
            if (info.UpToDate.Value)
            {
                status = "OK";
                this.btnElementServerStatus.Image = Resources.Tick_16;
            }
            else
            {
                status = "The configuration changed";
                this.btnElementServerStatus.Image = Resources.RedCircle_16x16;
            }

            text += Translation.GetTranslation("Status").PadRight(pad) + " : " + Translation.GetTranslation(status);
            text += Environment.NewLine + Environment.NewLine;

            text += Translation.GetTranslation("Click the icon to refresh");
            this.btnElementServerStatus.ToolTipText = text;
            this.btnElementServerStatus.Visibility = Telerik.WinControls.ElementVisibility.Visible;
        }

        /// <summary>
        /// Every 20 minutes this re-runs the whole status-bar refresh. Because the timer already
        /// exists by then, that refresh also rebuilds the server tooltip.
        /// </summary>
        private void ServertLastTimeGeneratedTimer_Tick(object sender, EventArgs e)
		{
			SetStatusBar();
		}

		/// <summary>
		/// Reads the company's last config change and the server's generation and config-file times
		/// in one batched query. It returns null for a null company, when the DataSet does not hold
		/// exactly two tables, or when an exception is thrown. UpToDate is true only when both
		/// dates exist and the config file is not older than the change. Example: change at 10:00
		/// and file at 09:30 gives false and a red icon.
		/// </summary>
		private ServerInfo GetServerInfo(Company company)
		{
			try
			{
				if (company == null)
				{
					return null;
				}
				string sqlcompanies = "SELECT LastConfigChange,[isActive]" +
									  $" FROM Companies WITH(NOLOCK) WHERE Id = {company.Id}";
				string sqlservers = "SELECT LastTimeGenerated,[isActive],ServerConfigfileDate" +
									$" FROM Servers WITH(NOLOCK) WHERE Id = {company.server.ToString()}";
				DataSet ds = MDIMain.GetDataset(new string[] { "Companies", "Servers" }, new string[] { sqlcompanies, sqlservers });
				if (ds != null && ds.Tables.Count == 2)
				{
					DataTable dbCompany = ds.Tables["Companies"];
					DataTable dbServers = ds.Tables["Servers"];
					if (dbCompany.Rows.Count > 0 || dbServers.Rows.Count > 0)
					{
						ServerInfo info = new ServerInfo
						{
							LastTimeGenerated = dbServers.Rows[0].IsNull("LastTimeGenerated") ? null : (DateTime?)dbServers.Rows[0]["LastTimeGenerated"],
							ServerConfigfileDate = dbServers.Rows[0].IsNull("ServerConfigfileDate") ? null : (DateTime?)dbServers.Rows[0]["ServerConfigfileDate"],
							LastConfigChange = dbCompany.Rows[0].IsNull("LastConfigChange") ? null : (DateTime?)dbCompany.Rows[0]["LastConfigChange"]
						};

						bool serverIsActive = dbServers.Rows[0].Field<bool>("isActive");
						bool companyIsActive = dbCompany.Rows[0].Field<bool>("isActive");
						// UpToDate starts as false, so a missing LastConfigChange or
						// ServerConfigfileDate counts as not up to date.
						info.UpToDate = false;
						if (info.LastConfigChange.HasValue && info.ServerConfigfileDate.HasValue)
						{
							info.UpToDate = info.ServerConfigfileDate.Value >= info.LastConfigChange.Value;
						}
						// An inactive server or company overrides the comparison with null, and
						// SetServerInfoToolTip then hides the button.
						if (!serverIsActive || !companyIsActive)
						{
							// Status not known (info from DB may not be current)
							info.UpToDate = null;
						}
						return info;
					}
				}
			}
			catch
			{
				return null;
			}
			return null;
		}

		/// <summary>
		/// Closing is cancelled if any document refuses to close. Otherwise the window geometry and
		/// toggle states are saved, shortcuts are disposed, OnExit is raised and the cli connection
		/// is closed.
		/// </summary>
		private void RadMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			elbeLix.TextSearchThread.Stop();
			if (!CloseAllDocuments())
			{
				e.Cancel = true;
			}
			else
			{
				using (RegEdit prov = new RegEdit())
				{
					prov.PbxLocation = elbeLix.WindowGeometry.GeometryToString(this);
					// These two settings are stored as the strings "True" and "False", while the
					// later toggles are assigned as bool values.
					prov.CallInfoDetailsVisible = toggleBtnShowCallInfo.ToggleState == ToggleState.On ? true.ToString() : false.ToString();
					prov.ExportVisible = toggleBtnShowExport.ToggleState == ToggleState.On ? true.ToString() : false.ToString();
					prov.IntelligentSearch = toggleBtnIntelligentSearch.ToggleState == ToggleState.On;
					prov.ReloadActiveWindowsOnly = toggleBtnReloadActiveWindows.ToggleState == ToggleState.On;
					prov.ShowCallCompany = toggleBtnShowCallCompany.ToggleState == ToggleState.On;
					prov.ShowMakeCall = toggleBtnShowMakeCall.ToggleState == ToggleState.On;
					prov.ShowOnlyActiveCompanies = toggleBtnOnlyActiveCompanies.ToggleState == ToggleState.On;
				}
				shortcutProvider.Dispose();

				OnExit?.Invoke(this);

				// Close connection to Service communication app
				try
				{
					// Any exception from closing cli is swallowed, so the form still closes.
					cli.Close(true);
				}
				catch (Exception)
				{
					// nothing happens
				}
				e.Cancel = false;
			}
		}

		/// <summary>
		/// The same button logs out after a Yes/No confirmation when a user is logged in. Otherwise
		/// it shows the login form for the current company and rebuilds the UI only when that login
		/// succeeds.
		/// </summary>
		public async void RadLoginButton_Click(object sender, EventArgs e)
		{
			if (isLoginSucceded)
			{
				if (RadMessageBox.Show(this, Translation.GetTranslation("Logout") + "?", this.Text, MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
				{
					await LogOut();
				}
			}
			else
			{
				/// <summary>
				/// on login if isloginsucesseded bool is false, we show the login form,
				/// and try to login. if login succeeds, rebuilds offcourse
				/// </summary>
				if(loginHandler.HandleLoginForm(false, Helper.company.Id))
				{
					await BuildUI();
					HandleShowingExportRibbonButton();
				}
			}
		}

		/// <summary>
		/// OnUserLoggedOut is raised before CloseAllDocuments. If a document then cancels its
		/// close, nothing else is reset, but subscribers have already been told the user logged
		/// out.
		/// </summary>
		internal async Task LogOut()
		{
			OnUserLoggedOut?.Invoke(this);

			if (CloseAllDocuments())
			{
				// Unsubscribed before the dropdown is reset, so the changes below do not run the
				// company-change logic.
				radCompanyButton.SelectedValueChanged -= RadCompanyButton_SelectedValueChanged;

				var cscempty = new CompanySearchControl() { BorderStyle = System.Windows.Forms.BorderStyle.None, customcombo = radCompanyButton };
				radCompanyButton.DropDownControl = cscempty;
				radCompanyButton.Text = "No Company";

				// Shortcuts and the Item_Click handler are removed from every menu item, recursing
				// into children, before RadMenu1 and menudic are cleared.
				foreach (RadMenuItem menuitem in menudic.Values)
				{
					if (menuitem.Shortcuts.Count > 0)
					{
						menuitem.Shortcuts.Clear();
					}
					menuitem.Click -= this.Item_Click;
					if (menuitem.Children.Count > 0)
					{
						ChildMenuItemDispose(menuitem.Items);
					}
				}
				if (toolWindow1 != null) { toolWindow1.AutoHide(); }
				if (toolWindow2 != null) { toolWindow2.AutoHide(); }
				if (toolAttachmentWindow != null) { toolAttachmentWindow.AutoHide(); }
				if (toolWindowERPNote != null) { toolWindowERPNote.AutoHide(); }
				if (twCompanyDetail != null) { twCompanyDetail.AutoHide(); }
				Helper.CurrentEmployeeFunctions?.Clear();
				this.RadMenu1.Items.Clear();
				menudic.Clear();
				radDock1.CleanUp();
				radDock1.Visible = false;
				// Set only after all windows are closed and menus torn down, so the login button
				// shows the login path from here on.
				isLoginSucceded = false;

				UnregisterRemoteActions();

				mnItemLogout.Text = Translation.GetTranslation("Log-in");
				radServerLabel.Text = Translation.GetTranslation("Logout successful!");
				loginHandler.RemoveSavedLoginInformation();

				// The login form is shown again straight away, and the UI is rebuilt only if that
				// login succeeds.
				if (loginHandler.HandleLoginForm(false, Helper.company.Id))
				{
					await BuildUI();
					HandleShowingExportRibbonButton();
				}
			}
		}

		/// <summary>
		/// Recursively removes shortcuts and the Item_Click handler from a menu subtree. Elements
		/// that are not RadMenuItem are skipped.
		/// </summary>
		private void ChildMenuItemDispose(RadItemOwnerCollection radElementCollection)
		{
			for (int i = 0; i < radElementCollection.Count; i++)
			{
				if (!(radElementCollection[i] is RadMenuItem)) { continue; }

				RadMenuItem childitem = (RadMenuItem)radElementCollection[i];
				if (childitem.Shortcuts.Count > 0)
				{
					childitem.Shortcuts.Clear();
				}
				childitem.Click -= this.Item_Click;
				if (childitem.Children.Count > 0)
				{
					ChildMenuItemDispose(childitem.Items);
				}
			}
		}

		/// <summary>
		/// Closes every dock window with IsLayoutLoading set to true, so
		/// RadDock1_ActiveWindowChanged returns early during the closes, and the finally block
		/// restores the flag's previous value. _isClosingAppCanceled is reset before closing and
		/// read afterwards to detect a refused close.
		/// </summary>
		private bool CloseAllDocuments()
		{
			bool tempisloading = IsLayoutLoading;
			try
			{
				IsLayoutLoading = true;
				_isClosingAppCanceled = false;
				this.radDock1.CloseAllWindows();
				if (_isClosingAppCanceled)
				{
					return false;
				}
				// Programs are disposed and the list cleared only when no documents remain. If
				// some remain without a cancel, the method still returns true with the programs
				// kept.
				if (radDock1.DocumentManager.DocumentArray.Length == 0)
				{
					foreach (Rad3Program p in hOpenPrograms)
					{
						p.Dispose();
					}
					hOpenPrograms.Clear();
				}
				Currentprogram = null;
				return true;
			}
			finally
			{
				IsLayoutLoading = tempisloading;
			}
		}

		public void ClearSearchInCompaniesTextBox()
		{
			radSearchInCompanies.Text = string.Empty;
		}

		public string SearchText
		{
			get
			{
				return radSearchBox.Text;
			}
			set
			{
				radSearchBox.Text = value;
			}
		}

		//Used //Text_Changed handler is not connected to the Searchbox anymore. It is used after added to the new RadTextbox for Telerik fix.
		private void RadSearchBox_TextChanged(object sender, EventArgs e)
		{
			if (Currentprogram != null && radSearchBox.TextBoxItem.IsFocused)
			{
				Currentprogram.Search = radSearchBox.Text;
			}
		}

		//Used
		private void RadSearchButton_Click(object sender, EventArgs e)
		{
			if (Currentprogram != null)
			{
				Currentprogram.MdiChild.OnRefreshBySearchBox(radSearchBox.Text);
			}
		}

		//Used
		private void RadBtnRefresh_Click(object sender, EventArgs e)
		{
			if (Currentprogram != null)
			{
				Currentprogram.MdiChild.OnRefresh(ipoRefreshReason.ByRefreshClick);
			}
		}

		/// <summary>
		/// Branches are tested in order and only the first match runs. Ctrl+Shift+S is checked
		/// before Ctrl+S, and any other key pressed with modifiers falls through to the current
		/// program's command buttons at the end.
		/// </summary>
		private async void RadMain_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F5)
			{
				// F5 ignores modifiers, so Shift+F5 and Ctrl+F5 also refresh.
				RadBtnRefresh_Click(null, null);
				e.Handled = true;
			}
			else if ((e.KeyCode == Keys.S && e.Shift == true) && e.Control == true)
			{
				SaveAndClose();
			}
			else if (e.KeyCode == Keys.S && e.Modifiers == Keys.Control)
			{
				RadBtnSave_Click(null, null);
			}
			else if (e.KeyCode == Keys.F && e.Modifiers == Keys.Control)
			{
				// Ctrl+F focuses the company search, except when there is no program or the
				// program is one of the two call-list forms, where it focuses the main search box
				// instead.
				if (Currentprogram != null && Currentprogram.program.FormName != "VirtualPBX.frmIncomingCalls" &&
					Currentprogram.program.FormName != "VirtualPBX.frmOutgoingCalls")
					this.radSearchInCompanies.Focus();
				else
					this.radSearchBox.Focus();
			}
			else if (e.KeyCode == Keys.F && e.Modifiers == (Keys.Shift | Keys.Control))
			{
				this.radSearchBox.Focus();
			}
			else if (e.KeyCode == Keys.N && e.Modifiers == Keys.Control)
			{
				RadBtnNew_Click(null, null);
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.F1 && e.Modifiers == Keys.Control)
			{
				e.Handled = true;
				// Non-numeric or empty input is ignored. Otherwise every company with a matching
				// Id is selected through the dropdown.
				string CompanyID = frmInputBox.ShowInputForm("Find by company number", "Company Number : ", "", false, null);
				if (!string.IsNullOrEmpty(CompanyID) && int.TryParse(CompanyID, out int companyNumber))
				{
					foreach (Company comp in Helper.companies)
					{
						if (companyNumber == comp.Id)
							radCompanyButton.SetSelectedItem(comp);
					}
				}
			}
			else if (e.KeyCode == Keys.P && e.Modifiers == Keys.Control)
			{
				RadBtnPrint_Click(null, null);
			}
			else if (e.KeyCode == Keys.H && e.Modifiers == (Keys.Shift | Keys.Control))
			{
				// Ctrl+Shift+H reports how many threads the process currently has.
				int directThreadsCount = Process.GetCurrentProcess().Threads.Count;
				System.Windows.Forms.MessageBox.Show(String.Format("{0} threads in use", directThreadsCount));
			}
			else if (e.KeyCode == Keys.F1 && e.Modifiers == Keys.Alt)
			{
				radCompanyButton.ShowDropDown();
			}
			else if (toolWindow2.Controls.Count > 0 && e.KeyCode == Keys.D && e.Modifiers == Keys.Alt)
			{
				if (toolWindow2.DockState == DockState.Docked) { toolWindow2.DockState = DockState.AutoHide; }
				else { toolWindow2.DockState = DockState.Docked; }
			}
			/// <summary>
			/// Update Table
			/// </summary>
			else if (Currentprogram != null && e.KeyCode == Keys.U && e.Modifiers == Keys.Control)
			{
				RadTableEdit.TableEditEvents.ShowUpdateTableForm(Currentprogram);
			}
			
			/// <summary>
			/// Normal task key shortcut
			/// </summary>
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F11)
			{
				// Ctrl+F11 opens a task for the company owning the last phone number. It does this
				// only when exactly one company row matches; zero or several matches do nothing.
				if (!string.IsNullOrWhiteSpace(lastphonenumber))
				{
					DataTable dt = GetCompanyPhone(lastphonenumber);
					if (dt != null && dt.Rows.Count == 1)
					{
						var task = new frmRadTaskDetail() { ChangeCompany = false, CompanyId = Helper.GetInt(dt.Rows[0], "ID"), Program = Helper.GetTaskProgram() };
						Instance.OpenForm(task.Program, task);
					}
				}
			}
			/// <summary>
			/// Task shortcut
			/// </summary>
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F12)
			{
				// switchCompany is set before CheckHasNewCall is awaited.
				switchCompany = true;
				await CheckHasNewCall();
			}
			else if (Currentprogram != null && e.Modifiers != 0x0)
			{
				/// <summary>
				/// When a program is open we could have buttons with shortcuts defined
				/// </summary>
				foreach (Telerik.WinControls.UI.RadButtonElement radBtnEle in Currentprogram.commandList)
				{
					// Only enabled buttons with at least one shortcut are considered, and only
					// their first shortcut and its first key mapping are compared. The first
					// button that matches is clicked and the search stops.
					if (!radBtnEle.Enabled || radBtnEle.Shortcuts.Count <= 0)
						continue;

					if (radBtnEle.Shortcuts[0].Modifiers == e.Modifiers)
					{
						//Assumt the buttons only has 1 associate key.
						if (radBtnEle.Shortcuts[0].KeyMappings.FirstOrDefault() == e.KeyCode)
						{
							radBtnEle.PerformClick();
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes a program's home-tab groups, its own ribbon tabs and its A-Z and Z-A sort items
		/// from the main ribbon. The Contains checks let it run again without error on items that
		/// are already gone.
		/// </summary>
		private void RemoveRibbonGroups(Rad3Program program)
		{
			foreach (Rad3RibbonTab tab in program.RibbonTabs)
			{
				if (tab.IsDefaultHomeTab)
				{
					foreach (RadRibbonBarGroup rpbg2 in tab.RibbonGroups)
					{
						if (this.RibbonHomeTab.Items.Contains(rpbg2))
						{
							this.RibbonHomeTab.Items.Remove(rpbg2);
						}
					}
				}
				else
				{
					if (this.RadRibbonBar1.CommandTabs.Contains(tab.RibbonTab))
					{
						this.RadRibbonBar1.CommandTabs.Remove(tab.RibbonTab);
					}
				}
			}
			foreach (RadMenuItem menutem in program.RadMenuItemAZs)
			{
				if (this.radSortingAZ.DropDownMenu.Items.Contains(menutem))
				{
					this.radSortingAZ.DropDownMenu.Items.Remove(menutem);
				}
			}
			foreach (RadMenuItem menutem in program.RadMenuItemZAs)
			{
				if (this.radSortingZA.DropDownMenu.Items.Contains(menutem))
				{
					this.radSortingZA.DropDownMenu.Items.Remove(menutem);
				}
			}
		}

		/// <summary>
		/// Ribbon only includes items of the selected program.
		/// </summary>
		private void RadDock1_ActiveWindowChanged(object sender, DockWindowEventArgs e)
		{
			// Ignored while a layout loads or CloseAllDocuments is running, so closing windows
			// does not reopen programs.
			if (IsLayoutLoading) { return; }
			/// <summary>
			/// if selecting empty tab windows exit
			/// </summary>

			DockWindow dw = e.DockWindow;
			if (dw != null && dw.Controls.Count > 0)
			{
				try
				{
					// The program is found through the Tag of the dock window's first control and
					// re-opened with its existing child and parameter. Errors are shown to the
					// user instead of being thrown.
					Rad3Program prog = dw.Controls[0].Tag as Rad3Program;
					if (prog != null)
					{
						OpenProgram(prog.program, prog.MdiChild, null, null, prog.Parameter);
					}
				}
				catch (Exception ex)
				{
					Helper.ShowException(ex);
				}
			}
			// With no current program the custom-search and pivot groups are collapsed. The export
			// button and the details group are updated on every activation.
			if (Currentprogram == null)
			{
				this.radRibbonBarCustomSearch.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
				this.radPivotTableBarGroup.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			}
			HandleShowingExportRibbonButton();
			HandleDetailsGroup();
		}
	}
}
