/*
 * Copies one phone type record from a DataRow into typed properties. Text columns are read with
 * ToString and EnforceSecureProvisioning is cast directly. EnableRazor and the counts stay 0 when
 * their column is NULL, while MaxPhoneBookEntries falls back to 100.
 */
using System.Data;
using System.Text;

namespace PhoneConfig
{
    //EnforceSecureProvisioning tells whether the Connection to the specific IP Phone has to be encrypted.
    public class PhoneTypeRow
    {
	
        public string PhoneType { get; set; }
        public string PhoneMake { get; set; }
        public string Producer { get; set; }
        public int EnableRazor { get; set; }
        public string Encoding { get; set; }
        public int FuncKeyCount { get; set; }
        public int SideCarCount { get; set; }
        public bool EnforceSecureProvisioning { get; set; } 
        public int MaxPhoneBookEntries { get; set; }

        public PhoneTypeRow(DataRow row)
        {
            this.PhoneType = row["PhoneType"].ToString();
            this.Encoding = row["Encoding"].ToString();
            this.PhoneMake = row["PhoneMake"].ToString();
            this.Producer = row["Producer"].ToString();
            // This column has no NULL check, unlike the integer columns below, so the row must
            // hold a boolean here.
            this.EnforceSecureProvisioning = (bool)row["EnforceSecureProvisioning"];

            if (!row.IsNull("EnableRazor"))
            {
                this.EnableRazor = (int)row["EnableRazor"];
            }

            if (!row.IsNull("FuncKeyCount"))
            {
                this.FuncKeyCount = (int)row["FuncKeyCount"];
            }

            if (!row.IsNull("SideCarCount"))
            {
                this.SideCarCount = (int)row["SideCarCount"];
            }
            // A NULL MaxPhoneBookEntries gives 100, while the other nullable integers keep 0.
            if (!row.IsNull("MaxPhoneBookEntries"))
            {
                MaxPhoneBookEntries = (int)row["MaxPhoneBookEntries"];
            }
            else
                MaxPhoneBookEntries = 100;

        }
    }
}
