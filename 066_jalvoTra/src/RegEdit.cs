/*
 * Stores per-user client settings as string values in the current user's registry hive, under a
 * Settings subkey of a path built from the application's company and product names. Each property
 * reads its value with a default for missing entries and writes through one private SetValue.
 * Booleans are stored as "1" or "0" and numbers as decimal text. The key is opened in the
 * constructor and released by Dispose, so all reads and writes must happen between construction
 * and Dispose.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using WebOrderModel.WCFServiceClasses;
using System.Drawing;

//Dette registredigering er én af de steder i User intrerface klassen der beholder information på klient computeren
//for at understøtte brugerens evne til at bibeholde sin workspace imellem sessions.
namespace jalvoTra
{
    public class RegEdit : IDisposable
    {
        /// <summary>
        /// This is null only after Dispose, and every accessor dereferences it, so using an
        /// instance after Dispose throws NullReferenceException.
        /// </summary>
        private RegistryKey key = null;

        public RegEdit()
        {
            var mainkey = Registry.CurrentUser.CreateSubKey("Software\\" + Application.CompanyName + "\\" + Application.ProductName + "\\1.0.0.0");
            this.key = mainkey.CreateSubKey("Settings");
        }

        /// <summary>
        /// Every write stores a string, which is what lets the getters cast GetValue results to
        /// string.
        /// </summary>
        private void SetValue(string p, string value)
        {
            this.key.SetValue(p, value);
        }

        public void Dispose()
        {
            // Repeated calls do no harm, because the second call finds key null and returns.
            if (this.key == null)
                return;

            this.key.Close();
            this.key = null;
        }

        public void SetWindowPosition(string name, Point position) 
        {
            // Each coordinate gets its own value name. For example, name "Main" at (120, -5)
            // writes MainX = "120" and MainY = "-5".
            this.SetValue(name + "X", position.X.ToString());
            this.SetValue(name + "Y", position.Y.ToString());
        }
        public Point GetWindowPosition(string name)
        {
            int x, y;
            // TryParse leaves the number at 0 when the stored text is not an integer, so a missing
            // or damaged entry yields (0, 0) rather than an exception.
            int.TryParse(this.key.GetValue(name + "X", "0").ToString(), out x);
            int.TryParse(this.key.GetValue(name + "Y", "0").ToString(), out y);
            return new Point(x, y);
        }
        public int Company
        {
            get
            {
                // Unlike GetWindowPosition, int.Parse throws FormatException if the stored text is
                // not an integer. A missing value gives 0.
                return int.Parse(this.key.GetValue("Company", "0").ToString());
            }
            set
            {
                this.SetValue("Company", value.ToString());
            }
        }

        public bool IntelligentSearch
        {
            get
            {
                // Only the exact text "1" counts as true. A missing value defaults to "0" and so
                // reads as false.
                return (string)this.key.GetValue("IntelligentSearch", "0") == "1";
            }
            set
            {
                this.SetValue("IntelligentSearch", value ? "1" : "0");
            }
        }

        public String PbxLocation
        {
            get
            {
                // No default is passed, so a missing value comes back as null, not as an empty
                // string. CallInfoDetailsVisible and ExportVisible behave the same way.
                return (string)this.key.GetValue("PbxLocation");
            }
            set
            {
                this.SetValue("PbxLocation", value);
            }
        }

        public String CallInfoDetailsVisible
        {
            get
            {
                return (string)this.key.GetValue("CallInfoDetailsVisible");
            }
            set
            {
                this.SetValue("CallInfoDetailsVisible", value);
            }
        }

        public String ExportVisible
        {
            get
            {
                return (string)this.key.GetValue("ExportVisible");
            }
            set
            {
                this.SetValue("ExportVisible", value);
            }
        }

        public bool ReloadActiveWindowsOnly
        {
            get
            {
                // The default here is "1", so this reads true when it has never been written.
                // RemindUserofEditingProfileRow and SyncTaskCommentsToTFS follow the same pattern.
                return (string)this.key.GetValue("ReloadActiveWindowsOnly", "1") == "1";
            }
            set
            {
                this.SetValue("ReloadActiveWindowsOnly", value ? "1" : "0");
            }
        }

        public bool ShowMakeCall
        {
            get
            {
                return (string)this.key.GetValue("ShowMakeCall", "0") == "1";
            }
            set
            {
                this.SetValue("ShowMakeCall", value ? "1" : "0");
            }
        }

        public bool ShowCallCompany
        {
            get
            {
                return (string)this.key.GetValue("ShowCallCompany", "0") == "1";
            }
            set
            {
                this.SetValue("ShowCallCompany", value ? "1" : "0");
            }
        }
        public bool RemindUserofEditingProfileRow
        {
            get
            {
                return (string)this.key.GetValue("RemindUserofEditingProfileRow", "1") == "1";
            }
            set
            {
                this.SetValue("RemindUserofEditingProfileRow", value ? "1" : "0");
            }
        }
        public bool ShowOnlyActiveCompanies
        {
            get
            {
                // The value is kept separately for each login by adding the user ID to the name.
                // With no user logged in the getter returns the default, and the setter skips the
                // write.
                if (Helper.loginResult == null || Helper.loginResult.UserLogin == null)
                    return false;
                return (string)this.key.GetValue("ShowOnlyActiveCompanies" + Helper.loginResult.UserLogin.ID.ToString(), "0") == "1";
            }
            set
            {
                if (Helper.loginResult != null && Helper.loginResult.UserLogin != null)
                {
                    this.SetValue("ShowOnlyActiveCompanies" + Helper.loginResult.UserLogin.ID.ToString(), value ? "1" : "0");
                }
            }
        }
        public bool ShowDetails
        {
            get
            {
                if (Helper.loginResult == null || Helper.loginResult.UserLogin == null)
                    return false;
                // This uses the same per-user suffix as ShowOnlyActiveCompanies; for example, user
                // ID 42 reads the value named ShowDetails42.
                return (string)this.key.GetValue("ShowDetails" + Helper.loginResult.UserLogin.ID.ToString(), "0") == "1";
            }
            set
            {
                if (Helper.loginResult != null && Helper.loginResult.UserLogin != null)
                {
                    this.SetValue("ShowDetails" + Helper.loginResult.UserLogin.ID.ToString(), value ? "1" : "0");
                }
            }
        }
        public bool ShowAllDetails
        {
            get
            {
                if (Helper.loginResult == null || Helper.loginResult.UserLogin == null)
                    return false;
                return (string)this.key.GetValue("ShowAllDetails" + Helper.loginResult.UserLogin.ID.ToString(), "0") == "1";
            }
            set
            {
                if (Helper.loginResult != null && Helper.loginResult.UserLogin != null)
                {
                    this.SetValue("ShowAllDetails" + Helper.loginResult.UserLogin.ID.ToString(), value ? "1" : "0");
                }
            }
        }

        public int DetailsPosition
        {
            get
            {
                // This is parsed like Company: 0 when absent, and FormatException on non-numeric
                // text.
                return int.Parse(this.key.GetValue("DetailsPosition", "0").ToString());
            }
            set
            {
                this.SetValue("DetailsPosition", value.ToString());
            }
        }

        public bool SyncTaskCommentsToTFS
        {
            get
            {
                return (string)this.key.GetValue("SyncTaskCommentsToTFS", "1") == "1";
            }
            set
            {
                this.SetValue("SyncTaskCommentsToTFS", value ? "1" : "0");
            }
        }

    }
}
