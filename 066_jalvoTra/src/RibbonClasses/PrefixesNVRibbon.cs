/*
 * Handles the ImportFile ribbon command. It shows a prefix import dialog, turns its choices
 * (header, separator, remove existing, column order) into an upload configuration, and sends the
 * chosen file for the current company through the prefixes client. Errors returned by the service
 * are shown through the dialog handler. On success, open windows of program id 1198 are refreshed.
 */
using ApiClients.PrefixesAPI;
using CommonDTO;
using jalvoTra.Dialogs;
using PrefixNVImporter.Contracts.DTOs;
using System.Windows.Forms;
using System.Threading.Tasks;
using WPFDialogs.Interfaces;
using WebOrderModel;
using Telerik.WinControls;

namespace jalvoTra.RibbonClasses
{
    public class PrefixesNVRibbon : RibbonClass
    {
        private readonly IPrefixesClient prefixesClient;
        private readonly IDialogHandler dialogHandler;
        public PrefixesNVRibbon(IPrefixesClient prefixesClient, IDialogHandler dialogHandler)
        {
            this.prefixesClient = prefixesClient;
            this.dialogHandler = dialogHandler;
        }
        public override async void OnCommand(MyjalvoTraRibbon command)
        {
            // Commands are ignored while DisableEvent is set.
            if (DisableEvent) return;
            // The command is trimmed only, so it is matched case-sensitively.
            string sCommand = command.Command.Trim();

            switch (sCommand)
            {
                case "ImportFile":
                    // OnCommand is async void, so the ribbon does not wait for the upload to
                    // finish.
                    await UploadFile();
                    break;
                default:
                    break;
            }
        }

        public override void OnSelectedRowChanged()
        {
        }

        #region File Methods
        public async System.Threading.Tasks.Task UploadFile()
        {
            var dialog = new frmPrefixNVImportDialog();
            dialog.ShowDialog();
            if (dialog == null || dialog.Result != DialogResult.OK)
            {
                return;
            }

            PrefixUploadConfigurationDTO configuration = new PrefixUploadConfigurationDTO()
            {
                HasHeader = dialog.HasHeader,
                CSVSeperator = dialog.CSVSeperator,
                RemoveExisting = dialog.RemoveExisting,
                ColumnOrder = dialog.GetColumnOrder()
            };

            CommonDTO.ResponseDTO response = await prefixesClient.UploadPrefixes(Helper.CurrentCompany, dialog.SelectedFile, configuration);

            // On failure the errors are shown and no window is refreshed.
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Import Prefixes", response.Errors);
                return;
            }

            RadMain.Instance.RefreshAllWindowsByProgramId(1198, ipoRefreshReason.ByProgram);
        }

        #endregion
    }
}
