/*
 * Loads the whitelabel quota record for the current operator when the form loads and shows it in
 * the text boxes. It writes the record back through the quota client when the host calls OnSave.
 * Error code 17 on load counts as "no record yet", so a blank DTO is shown and the next save
 * creates the record instead of updating it. The hasLoadedData flag keeps programmatic text fills
 * from marking the form as changed.
 */
using ApiClients.SMSGatewayAPI.Interfaces;
using Autofac;
using CommonDTO;
using SMSGateway.Contracts.DTOs;
using System;
using System.Linq;
using System.Threading.Tasks;
using Translations;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;

namespace jalvoTra
{
    public partial class frmWhitelabelSMSQuotaSetup : mdiChild
    {
        private readonly IWhitelabelQuotaClient client;
        private readonly IDialogHandler dialogHandler;
        private WhitelabelQuotaDTO whitelabelQuota;
        private bool isNew = false;
        /// <summary>
        /// Set by FillData and cleared before a save request, so txtQuota_TextChanged flags
        /// HasChanges only for edits made after data is shown.
        /// </summary>
        private bool hasLoadedData = false;

        public frmWhitelabelSMSQuotaSetup()
        {
            InitializeComponent();
            client = IOC.diContainer.Resolve<IWhitelabelQuotaClient>();
            dialogHandler = IOC.diContainer.Resolve<IDialogHandler>();
        }

        private async void frmWhitelabelSMSQuotaSetup_Load(object sender, EventArgs e)
        {
            var response = await client.GetWhitelabelQuota(Helper.WLOperatorID);
            // Error code 17 selects the create path. Any other failure shows the errors and leaves
            // whitelabelQuota null, which later makes SaveData return false.
            if (!response.Success && response.Errors.Any(x => x.ErrorCode == 17))
            {
                isNew = true;
                whitelabelQuota = new WhitelabelQuotaDTO()
                {
                    WLOperatorId = Helper.WLOperatorID,
                };
                FillData();
                return;
            }
            else if (!response.Success)
            {
                dialogHandler.ShowErrors(this.Text, response.Errors);
                return;
            }

            isNew = false;
            whitelabelQuota = response.Data;
            FillData();
        }

        public override bool OnSave()
        {
            // OnSave is synchronous, so RunSync blocks on the async save. The fields are refilled
            // from the record returned by the server only when the save succeeds.
            bool success = AsyncHelper.RunSync(async () => await SaveData());
            if (success)
            {
                FillData();
                HasChanges = false;
            }
            return success;
        }

        private async Task<bool> SaveData()
        {
            if (whitelabelQuota == null)
            {
                return false;
            }

            bool validData = SetData();
            if (!validData)
            {
                return false;
            }

            hasLoadedData = false;
            CommonDTO.ResponseDTO<WhitelabelQuotaDTO> response;
            if (isNew)
            {
                response = await client.CreateWhitelabelQuota(whitelabelQuota);
            }
            else
            {
                response = await client.UpdateWhitelabelQuota(whitelabelQuota);
            }

            if (!response.Success)
            {
                dialogHandler.ShowErrors(this.Text, response.Errors);
                return false;
            }

            // After a successful create the record exists, so later saves take the update path.
            isNew = false;
            whitelabelQuota = response.Data;
            return true;
        }

        private void FillData()
        {
            txtQuota.Text = whitelabelQuota.Quota.ToString();
            txtCreatedUser.Text = whitelabelQuota.CreatedUser;
            txtLastEditUser.Text = whitelabelQuota.LastEditUser;
            // Dates are formatted as day-month-year with a 24-hour time.
            txtCreated.Text = whitelabelQuota.Created.ToString("dd-MM-yyyy HH:mm");
            txtLastEdit.Text = whitelabelQuota.LastEdit.ToString("dd-MM-yyyy HH:mm");
            hasLoadedData = true;
        }

        private bool SetData()
        {
            // Non-numeric or out-of-range input, such as "12a" or an empty box, shows an error and
            // stops the save before any request is sent.
            if (!int.TryParse(txtQuota.Text, out int quota))
            {
                dialogHandler.ShowErrors(this.Text, new Error("NOT_VALID", "Quota can only be numbers".GetTranslation()));
                return false;
            }

            whitelabelQuota.Quota = quota;
            return true;
        }

        private void txtQuota_TextChanged(object sender, EventArgs e)
        {
            if (!hasLoadedData)
            {
                return;
            }

            HasChanges = true;
        }
    }
}
