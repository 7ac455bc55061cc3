/*
 * Ribbon handler that starts an LDAP sync for the selected company's token through the injected
 * API client, and reports the outcome in a message box. HTTP request failures are retried once
 * before the error is shown.
 */
using ApiClients.LDAPSyncAPI;
using Autofac;
using jalvoTra;
using jalvoTra.RibbonClasses;
using System;
using System.Net.Http;
using System.Windows.Forms;
using Telerik.WinControls;
using WebOrderModel;

namespace jalvano.RibbonClasses
{
    public class LdapSync : RibbonClass
    {
        private readonly ILdapAPIClient ldapService;
        public LdapSync()
        {
            ldapService = IOC.diContainer.Resolve<ILdapAPIClient>();
        }
        public override void OnCommand(MyjalvoTraRibbon command)
        {
            switch (command.Command)
            {
                case "SyncLDAPforCompany":
                    {
                        if (SelectedRow == null)
                            return;

                        // RunLdapSync returns at its first await, so this notice appears while the
                        // request is still running, and the result box follows later.
                        SyncLDAPforCompany(1);
                        var caption = $"LDAP sync : {Helper.GetText(SelectedRow, "Company_combo")}";
                        var message = "Kaldet kan tage op til 30 sek. Undlad at lukke denne fane imens.";
                        RadMessageBox.Show(message, caption, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    }
                    break;
            }
        }
        private void SyncLDAPforCompany(int retrycount)
        {
            // Token and company name are read here as strings, so retries keep using them even if
            // the selection changes.
            RunLdapSync(retrycount, Helper.GetText(SelectedRow, "Token"), Helper.GetText(SelectedRow, "Company_combo"));
        }
        private async void RunLdapSync(int retrycount, string token, string company)
        {
            try
            {
                var res = await ldapService.SyncLDAPforCompany(token);

                var caption = $"LDAP sync : {company}";
                var response = Translations.Translation.GetTranslation("Success");
                // A false result is reported as Failed; only exceptions reach the handlers below.
                if (!res)
                    response = Translations.Translation.GetTranslation("Failed");
                string message = $"{Translations.Translation.GetTranslation("Request")}: {response}";
                RadMessageBox.Show(message, caption, MessageBoxButtons.OK, RadMessageIcon.Info);
            }
            catch (HttpRequestException e)
            {
                Logger.Log.Warning(e.InnerException.Message);
                // Attempts are counted from 1. The first failure raises the count to 2 and
                // retries; the second raises it to 3 and shows the error, so at most two requests
                // are made.
                retrycount++;
                if (retrycount > 2)
                {
                    Helper.ShowException(e);
                }
                else
                {
                    RunLdapSync(retrycount, token, company);
                }
            }
            catch (Exception ex)
            {
                // Any other exception is shown without retrying.
                Helper.ShowException(ex);
            }
        }

        public override void OnSelectedRowChanged()
        {
            if (SelectedRow == null)
            {
                SetCommandVisibility("SyncLDAPforCompany", false);
            }
            else
            {
                // The command is offered only for rows with a non-blank Token.
                SetCommandVisibility("SyncLDAPforCompany", !string.IsNullOrWhiteSpace(Helper.GetText(SelectedRow, "Token")));
            }
        }
    }
}
