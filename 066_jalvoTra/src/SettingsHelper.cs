/*
 * Exposes version strings, the logged-in user, the current system, the current company and
 * per-program settings through an injectable interface. It does this by reading static Helper
 * fields and the RadMain instance, so the values reflect whatever state those hold at call time.
 */
using DependencyInjection;
using System.Linq;
using Telerik.WinControls;

namespace jalvoTra
{
    public class SettingsHelper : ISettingsHelper
    {
        public string GetRunningVersionStr()
        {
            return RadMain.GetRunningVersionStr();
        }

        public string GetBuildVersion()
        {
            return Helper.GetWindowsBuild();
        }

        public string GetWhitelabelName()
        {
            // Requires a completed login, since loginResult and its System are dereferenced
            // directly.
            return Helper.loginResult.System.Name;
        }

        public int GetWhitelabelId()
        {
            return Helper.loginResult.System.WLOperatorId;
        }

        public string GetCurrentCompanyName()
        {
            // This getter returns null when no company is set.
            return Helper.company?.name;
        }

        public int GetCurrentCompanyId()
        {
            return Helper.CurrentCompany;
        }

        public int GetLoggedInId()
        {
            return Helper.loginResult.UserLogin.ID;
        }

        public string GetLoggedInName()
        {
            return Helper.loginResult.UserLogin.Name;
        }

        public string GetLoggedInEmail()
        {
            return Helper.loginResult.UserLogin.EmailAddress;
        }

        public int GetSelectTop(int programId)
        {
            // Looks up an open program by id and reads its SelectTop column. A missing program, a
            // null cell or non-numeric text each give 0; for example, "50" gives 50 and "abc"
            // gives 0.
            var program = RadMain.Instance.hOpenPrograms.Where(x => x.program.ID == programId).FirstOrDefault();
            if (program == null)
            {
                return 0;
            }

            string value = program.program.Row["SelectTop"]?.ToString();
            if (!int.TryParse(value, out int selectTop))
            {
                return 0;
            }

            return selectTop;
        }

        public string GetCurrentProgramName()
        {
            return RadMain.Instance.Currentprogram?.program.MenuName;
        }
    }
}
