/*
 * Loads connection credentials for one EconomicSystems row into public fields, then fetches the
 * secret token of the linked app from EconomicApps. The parameterless constructor picks the lowest
 * Id with an AppId for the current operator, and the other constructor takes an explicit Id; both
 * rely on Init.
 */
using System.Data;
using WebOrderModel.WCFServiceClasses;



namespace jalvoTra
{
    public class EconomicLogin
    {
        public int Agreement = 0;
        public string user = null;
        public string password = null;
        public int AppID = 0;
        public string AppToken = null;
        public string Token = null;

        public EconomicLogin()
        {
            string str = "select Id from EconomicSystems with (nolock) Where AppId is not null AND WLOperatorID = " + Helper.loginResult.System.WLOperatorId.ToString() + " Order By Id ";
            DataTable dt = MDIMain.GetDataTable(str);

            // With no matching row Init is not run, and every field keeps its default of zero or
            // null.
            if(dt.Rows.Count > 0)
            Init((int)dt.Rows[0][0]);
        }

        public EconomicLogin(int economicSystemId)
        {
            Init(economicSystemId);
            
        }

        private void Init(int economicSystemId)
        {
           
            string strSC = "select * from EconomicSystems with (nolock) Where AppId IS NOT NULL AND Id = @p0";
            DataTable dt = MDIMain.GetDataTable(EnumSelectDB.WCFService, strSC, "@p0", economicSystemId.ToString());

            if (dt.Rows.Count > 0)
            {
                Agreement = (int)dt.Rows[0]["AgreementID"];
                user = (string)dt.Rows[0]["UserID"];
                password = (string)dt.Rows[0]["Password"];
                AppID = (int)dt.Rows[0]["AppID"];
                // ToString turns a database null into an empty string, while the casts above throw
                // on one.
                Token = dt.Rows[0]["Token"].ToString();
            }

            // Runs even when no system row was found; AppID is then still 0, so the lookup asks
            // for Id 0.
            strSC = "select AppSecretToken from EconomicApps with (nolock) Where Id = " + AppID.ToString();
            dt = MDIMain.GetDataTable(EnumSelectDB.WCFService, strSC);

            if (dt.Rows.Count > 0) {
                AppToken = dt.Rows[0]["AppSecretToken"].ToString();
            }

        }

    }

}
