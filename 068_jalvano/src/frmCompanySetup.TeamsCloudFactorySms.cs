/*
 * Backs the company setup form's integration settings: a Graph tenant id with invite and request
 * emails, the Teams synchronization direction, anonymous inbound calls, a Cloud Factory customer
 * mapping and a per-company SMS daily quota. Most areas pair a Load method with a Save method. The
 * Load method is gated by an employee function and caches the service record in a form field
 * (companyTenant, teamsConfiguration, cfCompanyMapping, companyQuota). The Save method reads that
 * cache to choose between create and update. A save therefore relies on its load having run for
 * the same company, because a missing cache is treated as nothing stored yet.
 */
using CloudFactorySystem.Contracts.DTOs;
using CommonDTO;
using CompanyService.Contracts.DTOs;
using CompanyService.Contracts.Enums;
using jalvoTra;
using jalvoTra.Dialogs;
using SMSGateway.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using TeamsPresence.Contracts.DTOs;

namespace jalvano
{
	public partial class frmCompanySetup : mdiChild
	{
		/// <summary>
		/// Shows the stored tenant id. Only a non-blank id is cached in companyTenant and relabels
		/// the request button, and radBtnGraphRequest_Click uses that cache to choose between
		/// removing and requesting.
		/// </summary>
		private async Task LoadGraphTenant(int companyId)
		{
			if (!Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanySetup_GraphTenant)) { return; }

			var response = await companyTenantClient.GetTenant(companyId);
			// On failure the text box, cache and button label keep whatever they held before.
			if (!response.Success) { return; }

			this.radTextGraphTenant.Text = response.Data.TenantId;
			if (!String.IsNullOrWhiteSpace(response.Data.TenantId))
			{
				this.companyTenant = response.Data;
				this.radBtnGraphRequest.Text = Translations.Translation.GetTranslation("Remove Tenant Id");
			}
		}

		/// <summary>
		/// Saves the tenant id typed for the company when it is not the one loaded; a blank one is
		/// removed through the request button, not here.
		/// </summary>
		private async Task saveGraphTenant()
		{
			if (!Helper.ValidateEmployeeFunction(EmployeeFunctions.EditGraphAccess)) { return; }

			string tenantId = this.radTextGraphTenant.Text.Trim();
			// An unchanged id is not posted again. With no tenant loaded, companyTenant is null
			// and any non-blank text is saved.
			if (String.IsNullOrEmpty(tenantId) || tenantId == companyTenant?.TenantId) { return; }

			var response = await companyTenantClient.SaveTenant(new CompanyTenantDTO { CompanyId = this.SelectedRowId, TenantId = tenantId });
			// The returned DTO replaces the cache, so saving the same text again is skipped.
			if (response.Success) { this.companyTenant = response.Data; }
		}

		/// <summary>
		/// Caches the configuration for SetupTeamsCompanyConfiguration and SaveTeamsConfiguration.
		/// On failure teamsConfiguration keeps its previous value, and if that is null the next
		/// save creates a record.
		/// </summary>
		private async Task LoadTeamsCompanyConfiguration(int companyId)
		{
			if (!Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanySetup_TeamsSyncType)) { return; }

			var response = await teamsCompanyConfigurationService.GetTeamsCompanyConfiguration(companyId);
			if (!response.Success) { return; }

			this.teamsConfiguration = response.Data;
		}

		/// <summary>
		/// Generates an authentication URL for the current company and the typed tenant, then mails
		/// it to the typed address using the invite template.
		/// </summary>
		private async void radBtnGraphInvite_Click(object sender, EventArgs e)
		{
			if (!Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanySetup_GraphInvite_BT)) return;

			string tenantId = this.radTextGraphTenant.Text;
			if (String.IsNullOrEmpty(tenantId)) { return; }
			string inviteEmail = this.radTextTenantInviteEmail.Text;
			if (String.IsNullOrEmpty(inviteEmail)) { return; }

			try
			{
				// The button stays disabled across the awaits so repeated clicks cannot send
				// twice. The finally block re-enables it on every exit, including the
				// missing-template return.
				this.radBtnGraphInvite.Enabled = false;
				var urlResposne = await this.companyTenantClient.GenerateAuthenticationUrl(Helper.CurrentCompany, tenantId);
				if (!urlResposne.Success) { radBtnGraphInvite.Enabled = true; return; }

				// send email
				DataRow erpTemplate = Helper.GetErpDocument(EnumERPDocument.TeamsAdminInvite);
				if (erpTemplate == null)
				{
					RadMessageBox.Show("No document template found, unable to generate email", "ERPDoc", MessageBoxButtons.OK, RadMessageIcon.Error);
					return;
				}
				// The template row supplies sender, subject and body, and the sender address is
				// lowercased.
				string emailFrom = Helper.GetText(erpTemplate, "EmailFrom").ToLower();
				string emailSubject = Helper.GetText(erpTemplate, "EmailSubject");
				string emailBody = Helper.GetText(erpTemplate, "EmailBody");
				emailBody = emailBody.ReplaceTagsToContent("<%CompanyName%>", CompanyRow.Field<string>("Name"));
				// The generated URL is written into the InviteURL placeholder, so the mail carries
				// the link the recipient follows.
				emailBody = emailBody.ReplaceTagsToContent("<%InviteURL%>", urlResposne.Data);
				// The HTML flag is derived from the filled body rather than stored in the
				// template.
				Helper.ZalmenixData.SendQMail(Helper.CurrentCompany, "ipoffice.TeamsPresenceInvite", (int)EnumERPDocument.TeamsAdminInvite, emailSubject, emailBody, emailFrom, inviteEmail, "", "", Helper.IsHtml(emailBody), null, null);

				RadMessageBox.Show(Translations.Translation.GetTranslation("Invite have been sent!"), this.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
			}
			finally
			{
				this.radBtnGraphInvite.Enabled = true;
			}
		}

		/// <summary>
		/// Also works as the remove button. When a tenant is cached, the click removes it and
		/// stops. Otherwise it mails the own-request template to the typed address without
		/// generating a URL.
		/// </summary>
		private async void radBtnGraphRequest_Click(object sender, EventArgs e)
		{
			if (companyTenant != null) { await RemoveTenant(this.SelectedRowId); return; }

			if (!Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanySetup_GraphInvite_BT)) return;

			string inviteEmail = this.radTextTenantInviteEmail.Text;
			if (String.IsNullOrEmpty(inviteEmail)) { return; }

			try
			{
				this.radBtnGraphRequest.Enabled = false;

				// send email
				DataRow erpTemplate = Helper.GetErpDocument(EnumERPDocument.TeamsAdminOwnRequest);
				if (erpTemplate == null)
				{
					RadMessageBox.Show("No document template found, unable to generate email", "ERPDoc", MessageBoxButtons.OK, RadMessageIcon.Error);
					return;
				}
				string emailFrom = Helper.GetText(erpTemplate, "EmailFrom").ToLower();
				string emailSubject = Helper.GetText(erpTemplate, "EmailSubject");
				string emailBody = Helper.GetText(erpTemplate, "EmailBody");
				emailBody = emailBody.ReplaceTagsToContent("<%CompanyName%>", CompanyRow.Field<string>("Name"));
				Helper.ZalmenixData.SendQMail(Helper.CurrentCompany, "ipoffice.TeamsPresenceInvite", (int)EnumERPDocument.TeamsAdminInvite, emailSubject, emailBody, emailFrom, inviteEmail, "", "", Helper.IsHtml(emailBody), null, null);

				RadMessageBox.Show(Translations.Translation.GetTranslation("Request have been sent!"), this.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
			}
			finally
			{
				this.radBtnGraphRequest.Enabled = true;
			}
		}

		private void SetupTeamsCompanyConfiguration()
		{

			// The list position is the enum value, because SelectedIndex is cast to and from
			// SynchronizationType here and in SaveTeamsConfiguration. For example, index 1 is
			// saved as the value 1, so reordering these entries changes what gets stored.
			this.radDropTeamsSyncType.DataSource = new List<string>{
				"PBX -> Teams",
				"Teams -> PBX",
				Translations.Translation.GetTranslation("Both way") + " (Beta)"
			};
			// With no cached configuration, the dropdown keeps its default selection.
			if (teamsConfiguration != null)
			{
				radDropTeamsSyncType.SelectedIndex = (int)teamsConfiguration.SynchronizationType;
			}
		}

		/// <summary>
		/// Example: a loaded record with Id 5 and type 0, with index 1 selected, is updated in
		/// place and sent through UpdateTeamsCompanyConfiguration. With nothing loaded, a record
		/// with Id 0 is built and sent through CreateTeamsCompanyConfiguration.
		/// </summary>
		public async Task SaveTeamsConfiguration()
		{
			if (!Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanySetup_TeamsSyncTypeUpdate))
			{
				return;
			}

			var syncType = (TeamsPresence.Contracts.Enums.SynchronizationType)this.radDropTeamsSyncType.SelectedIndex;
			bool update = false;

			if (teamsConfiguration == null)
			{
				update = true;
				teamsConfiguration = new TeamsCompanyConfigurationDTO
				{
					Id = 0,
					CompanyId = this.SelectedRowId,
					SynchronizationType = syncType
				};
			} else if (teamsConfiguration != null && teamsConfiguration.SynchronizationType != syncType)
			{
				update = true;
				teamsConfiguration.SynchronizationType = syncType;
			}

			// An unchanged selection sends nothing.
			if (!update) { return; }

			CommonDTO.ResponseDTO<TeamsCompanyConfigurationDTO> response;
			if (teamsConfiguration.Id == 0)
			{
				response = await teamsCompanyConfigurationService.CreateTeamsCompanyConfiguration(teamsConfiguration);
			}
			else
			{
				response = await teamsCompanyConfigurationService.UpdateTeamsCompanyConfiguration(teamsConfiguration);
			}

			if (!response.Success) { return; }

			// Storing the returned record keeps the Id assigned on create, so the next save takes
			// the update path.
			teamsConfiguration = response.Data;
		}

		/// <summary>
		/// Checked already holds the new state when this runs, so each cancelled or failed path
		/// flips it back. The change is only sent after a successful re-login.
		/// </summary>
		private async void radCheckBoxAnonymous_Clicked(object sender, EventArgs args)
		{
			RadLoginForm loginForm = new RadLoginForm
			{
				Language = Translations.Translation.CurrentLanguage,
				companyID = Helper.company.Id
			};

			if (loginForm.ShowDialog() != DialogResult.OK)
			{
				radCheckBoxAnonymous.Checked = !radCheckBoxAnonymous.Checked;
				return;
			}

			if (!loginForm.loginSuccess)
			{
				radCheckBoxAnonymous.Checked = !radCheckBoxAnonymous.Checked;
				return;
			}
            
            // Turning the option off first calls ShowHiddenNumbersOff. If that call fails, the
            // method stops without updating the stored setting.
            if(!radCheckBoxAnonymous.Checked)
            {
                var ddi = await dDIClient.ShowHiddenNumbersOff(Helper.company.Id);
                if (!ddi.Success)
                    return;
            }

            var anonymousInboudCalls = await companyAnonymousCallsClient.GetCompanyAnonymousCalls(Helper.company.Id);
            // When no record is stored, a new DTO for the current company is built so the update
            // call has something to send.
            if (anonymousInboudCalls.Data == null)
            {
                anonymousInboudCalls.Data = new CompanyAnonymousInboundCallsDTO()
                {
                    Company = Helper.CurrentCompany
                };
            }

            anonymousInboudCalls.Data.AnonymousInboundCalls = radCheckBoxAnonymous.Checked;

            CommonDTO.ResponseDTO<CompanyAnonymousInboundCallsDTO> response = await companyAnonymousCallsClient.UpdateCompanyAnonymousCalls(anonymousInboudCalls.Data);
            // A failed update reverts the checkbox so it matches the stored setting.
            if (!response.Success)
            {
                radCheckBoxAnonymous.Checked = !radCheckBoxAnonymous.Checked;
            }
        }

		private async void radHistoryButton_click(object sender, EventArgs e)
		{
            // The history response's data is bound straight to the dialog's grid, and the dialog
            // is shown modally.
            var response = await companyAnonymousCallsClient.GetCompanyAnonymousCallsHistory(Helper.company.Id);
            CompanyAnonymousInboundCallsHistory test = new CompanyAnonymousInboundCallsHistory();
            test.radGridView1.AllowAutoSizeColumns = true;
            test.radGridView1.AllowColumnResize = true;
            test.radGridView1.DataSource = response.Data;
            test.ShowDialog();
        }

		private async Task LoadCloudFactoryMapping(int companyId)
		{
			// Visibility is set by ValidateCloudFactoryFunctions, so that method has to run before
			// this load does anything.
			if (radPageViewCloudFactory.Item.Visibility != Telerik.WinControls.ElementVisibility.Visible) { return; }

			// Load customer data
			var customerResponse = await cfCustomerClient.GetCustomers(Helper.WLOperatorID);
			if (!customerResponse.Success) { return; }
			// Mapping company
			var response = await companyCloudFactoryMappingClient.GetCompanyMapping(Helper.WLOperatorID, companyId);
			if (response.Success) { this.cfCompanyMapping = response.Data; }

			// The customer dropdown is hidden when the company has no mapping reference, even if
			// the add permission made it visible.
			if (this.radDropDownCFCustomers.Visible && String.IsNullOrEmpty(this.cfCompanyMapping?.ReferenceId))
			{
				this.radDropDownCFCustomers.Visible = false;
			}
			// Create dropdown
			foreach (var customer in customerResponse.Data)
			{
				// Each item shows the customer name and holds the customer id, which
				// SaveCloudFactoryMapping reads back as the mapping's ReferenceId. The item whose
				// id matches the cached mapping is preselected.
				RadListDataItem item = new RadListDataItem(customer.Name, customer.Id);
				if (customer.Id == this.cfCompanyMapping?.ReferenceId) { item.Selected = true; }
				this.radDropDownCFCustomers.Items.Add(item);
			}
		}

		private void ValidateCloudFactoryFunctions()
		{
			// The tab is shown only with both the tab and customer functions and a saved company
			// (SelectedRowId > 0). An unsaved company has no id to map.
			this.radPageViewCloudFactory.Item.Visibility = Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanySetup_CF_CFTAB) && Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanySetup_CF_CUSTOMER) && this.SelectedRowId > 0 ? Telerik.WinControls.ElementVisibility.Visible : Telerik.WinControls.ElementVisibility.Hidden;

			this.radBtnRemoveCFCompany.Visible = Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanySetup_CF_CFTAB_DEL);
			this.radDropDownCFCustomers.Visible = Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanySetup_CF_CUSTOMER_ADD);
		}

		private async void radBtnRemoveCFCompany_Click(object sender, EventArgs e)
		{
			if (this.SelectedRowId <= 0) { return; }

			try
			{
				this.radBtnRemoveCFCompany.Enabled = false;
				var response = await companyCloudFactoryMappingClient.DeleteCompanyMapping(Helper.WLOperatorID, this.SelectedRowId);
				if (!response.Success)
				{
					dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Remove Company Mapping"), response.Errors);
					return;
				}

				// After a successful delete, the selection is cleared so the form no longer shows
				// the removed customer.
				this.radDropDownCFCustomers.SelectedItem = null;
			}
			finally
			{
				this.radBtnRemoveCFCompany.Enabled = true;
			}
		}

		private async Task SaveCloudFactoryMapping()
		{
			// Nothing is saved when the tab is hidden, the company is unsaved or no customer is
			// selected.
			if ((radPageViewCloudFactory.Item.Visibility != Telerik.WinControls.ElementVisibility.Visible || this.SelectedRowId <= 0) || radDropDownCFCustomers.SelectedItem == null) { return; }

			bool create = false;

			// No cached mapping means nothing is stored yet, so a record is built for this
			// operator and company and then created instead of updated.
			if (cfCompanyMapping == null)
			{
				create = true;
				cfCompanyMapping = new CompanyCloudFactoryMappingDTO()
				{
					WLOperatorId = Helper.WLOperatorID,
					CompanyId = this.SelectedRowId,
				};
			}

			cfCompanyMapping.ReferenceId = radDropDownCFCustomers.SelectedItem.Value.ToString();

			CommonDTO.ResponseDTO<CompanyCloudFactoryMappingDTO> response;
			if (create)
			{
				response = await companyCloudFactoryMappingClient.CreateCompanyMapping(Helper.WLOperatorID, cfCompanyMapping);
			}
			else
			{
				response = await companyCloudFactoryMappingClient.UpdateCompanyMapping(Helper.WLOperatorID, cfCompanyMapping);
			}

			if (!response.Success)
			{
				dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Save Cloud Factory Mapping"), response.Errors);
				return;
			}
		}

		private async Task LoadWhiteLabelSMSQuota()
		{
			// Example: a successful lookup with quota 500 appends " system default: 500"
			// (translated) to the label. On failure only the base text remains.
			this.lblSMSQuota.Text = Translations.Translation.GetTranslation("SMSGatewayeDailyQuota");
			var response = await whitelabelQuotaClient.GetWhitelabelQuota(Helper.WLOperatorID);
			if (response.Success)
			{
				this.lblSMSQuota.Text += $" {Translations.Translation.GetTranslation("system default")}: {response.Data.Quota}";
			}
		}

		private async Task LoadSMSQuota()
		{
			if (!Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanySetup_RLD_SMSTAB))
			{
				return;
			}
			if (this.SelectedRowId <= 0) { return; }
			var response = await companyQuotaClient.GetCompanyQuota(Helper.WLOperatorID, this.SelectedRowId);
			// A not-found error means the company has no quota yet. The load then marks it new and
			// prepares an empty DTO, so an empty box is ignored on save and a typed value is
			// created. Other errors are shown to the user.
			if (!response.Success && response.Errors.Any(x => x.ErrorCode == (int)ErrorCode.ObjectNotFound))
			{
				this.smsQuotaIsNew = true;
				companyQuota = new CompanyQuotaDTO()
				{
					CompanyId = this.SelectedRowId
				};
				return;
			}

			if (!response.Success)
			{
				this.dialogHandler.ShowErrors(this.Text, response.Errors);
				return;
			}
			companyQuota = response.Data;
		}

		private async Task SaveSMSQuota()
		{
			if (!Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanySetup_RLD_SMSTAB_ADD)) { return; }
			// SetSMSData parses the box into companyQuota, and non-numeric text aborts the save
			// without a message.
			bool valid = SetSMSData();
			if (!valid) {
				return;
			}
			// Ignore empty on new company setting
			if (this.smsQuotaIsNew && string.IsNullOrEmpty(this.txtSMSQuota.Text)) { return; }
			// Delete quota
			if (string.IsNullOrEmpty(this.txtSMSQuota.Text))
			{
				// Reached only when a quota already existed, since the new case returned above.
				var deleteResponse = await companyQuotaClient.DeleteCompanyQuota(Helper.WLOperatorID, this.SelectedRowId);
				if (!deleteResponse.Success)
				{
					this.dialogHandler.ShowErrors(this.Text, deleteResponse.Errors);
				}
				return;
			}

			CommonDTO.ResponseDTO<CompanyQuotaDTO> response;
			// smsQuotaIsNew comes from LoadSMSQuota. Example: the load reports not found and the
			// user types 100, so SetSMSData sets Quota to 100 and the record is created.
			if (smsQuotaIsNew)
			{
				response = await companyQuotaClient.CreateCompanyQuota(Helper.WLOperatorID, this.companyQuota);
			} else
			{
				response = await companyQuotaClient.UpdateCompanyQuota(Helper.WLOperatorID, this.companyQuota);
			}

			if (!response.Success)
			{
				this.dialogHandler.ShowErrors(this.Text, response.Errors);
				return;
			}
		}

		private bool SetSMSData()
		{
			// An empty box counts as valid, because SaveSMSQuota treats it as "ignore" or
			// "delete". Text like "12a" returns false.
			if (string.IsNullOrEmpty(this.txtSMSQuota.Text)) { return true; }
			int quota;
			if(!int.TryParse(this.txtSMSQuota.Text, out quota))
			{
				return false;
			}

			// companyQuota must already be set by LoadSMSQuota, because the parsed value is
			// written into it.
			companyQuota.Quota = quota;

			return true;
		}

		private void FillSMSData()
		{
			// A new quota shows an empty box. A null companyQuota also yields null text.
			this.txtSMSQuota.Text = smsQuotaIsNew ? null : this.companyQuota?.Quota.ToString();
		}


		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on explicit disposal, then the base form
			// releases its own resources.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
