/*
 * Handles the ribbon's validatetoken command for the selected row. It asks the Economic API
 * client, resolved from the DI container when the class is built, to validate the token for the
 * current operator and the row's ID and AppID, then shows a translated valid or invalid message.
 * The command is only visible while the selected row has a non-blank Token.
 */
using ApiClients.EconomicAPI;
using Autofac;
using CommonDTO;
using System.Windows.Forms;
using WebOrderModel;

namespace jalvoTra.RibbonClasses
{
    class Economic : RibbonClass
    {
        #region Fields
        IEconomicClient economicClient;
        #endregion

        #region Constructors
        public Economic()
        {
            economicClient = IOC.diContainer.Resolve<IEconomicClient>();
        }
        #endregion

        #region Public Methods
        public override void OnCommand(MyjalvoTraRibbon command)
        {
            // Lower-casing and trimming makes the match case-insensitive, so "ValidateToken "
            // still reaches ValidateToken.
            var sCommand = command.Command.ToLower().Trim();

            switch (sCommand)
            {
                case "validatetoken":
                    ValidateToken();
                    break;
                default:
                    break;
            }

        }

        public override void OnSelectedRowChanged()
        {
            SetCommandVisibility("validatetoken", !string.IsNullOrWhiteSpace(SelectedRow.GetText("Token")));
        }

        #endregion

        private async void ValidateToken()
        {
            // ValidateToken is async void, so OnCommand returns before the API answers and never
            // sees its result.
            CommonDTO.ResponseDTO<bool> result = await economicClient.ValidateTokenBySystem(Helper.WLOperatorID, SelectedRow.GetInt("ID"), SelectedRow.GetInt("AppID"));

            var msg = result.Success ? "Token is valid" : "Token is invalid";

            // Form.ActiveForm is null when the app has no active window; the title is then empty.
            string title = Form.ActiveForm?.Text ?? string.Empty;
            Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation(msg), title);
        }
    }
}
