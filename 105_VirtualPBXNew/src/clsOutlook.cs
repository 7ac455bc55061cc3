using System;
using System.Data;
using System.Windows.Forms;

namespace VirtualPBXNew
{
    //SpeedDials
    public class clsOutlook
    {
        /// <summary>
        /// Loads contacts
        /// </summary>
        /// <param name="ds">Data set holding the table to load contacts into</param>        
        public System.Data.DataSet Loadcontacts(System.Data.DataSet ds)
        {
            Microsoft.Office.Interop.Outlook.Application app = null;
            Microsoft.Office.Interop.Outlook.NameSpace ns;
            Microsoft.Office.Interop.Outlook.MAPIFolder opf = null;
            Microsoft.Office.Interop.Outlook.Items contacts = null;
            Microsoft.Office.Interop.Outlook.ContactItem curItem;
            try
            {
                // Starts or attaches to Outlook through COM. Any failure here or later lands in
                // the catch, and ds is returned with whatever rows were added before the failure.
                app = new Microsoft.Office.Interop.Outlook.Application();
                ns = app.GetNamespace("MAPI");
                opf = ns.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts);
                contacts = opf.Items;

                foreach (object item in contacts)
                {
                    Microsoft.Office.Interop.Outlook.ContactItem contactItem = item as Microsoft.Office.Interop.Outlook.ContactItem;
                    if (contactItem == null) continue;
                    curItem = contactItem;
                    DataRow dr;
                    // Each filled phone field becomes its own row, so one contact gives up to
                    // three speed dials; the name suffix tells them apart.
                    if (curItem.MobileTelephoneNumber != null)
                    {
                        dr = ds.Tables["SpeedDials"].NewRow();
                        dr["Name"] = curItem.FullName + " - Mobil";
                        dr["Number"] = curItem.MobileTelephoneNumber;
                        ds.Tables["SpeedDials"].Rows.Add(dr);
                    }
                    if (curItem.BusinessTelephoneNumber != null)
                    {
                        dr = ds.Tables["SpeedDials"].NewRow();
                        dr["Name"] = curItem.FullName + " - Firma";
                        dr["Number"] = curItem.BusinessTelephoneNumber;
                        ds.Tables["SpeedDials"].Rows.Add(dr);
                    }
                    if (curItem.HomeTelephoneNumber != null)
                    {
                        dr = ds.Tables["SpeedDials"].NewRow();
                        dr["Name"] = curItem.FullName + " - Hjemme";
                        dr["Number"] = curItem.HomeTelephoneNumber;
                        ds.Tables["SpeedDials"].Rows.Add(dr);
                    }
                }

                // Skal man modtage et inkommende opkald på sit VPBX nr. skal det sammenlignes med det telefonnummer man har tastet til kontakten.
                // Formatet skal alt trimmes (for mellemrum, bindestreg, osv) og der skal sammenlignes på en alternativ måde. 
                // Praktisk talt må + erstattes med 00 og landekode 45 på 00 45 må trimmes af.
                foreach (DataRow r in ds.Tables["SpeedDials"].Rows)
                {
                    if (r.RowState == DataRowState.Deleted) continue;
                    // This runs over every undeleted row in the table, including rows that were there before
                    // this call. Example: "+45 (33) 12-34 56" becomes "004533123456" and then
                    // "33123456".
                    r["Number"] = r["Number"].ToString().Replace("+", "00").Replace(" ", "").Replace("(", "").Replace(")", "").Replace("-", "");
                    // Only the 0045 prefix is removed. Other international numbers keep their 00
                    // prefix.
                    if (r["Number"].ToString().StartsWith("0045")) { r["Number"] = r["Number"].ToString().Substring(4); }
                }
            }

            catch (System.Exception ex)
            {
                // The error is shown and not rethrown, so the caller gets ds back either way.
                MessageBox.Show(ex.Message, "Error in ContactsOutlook2007");
            }
            finally
            {
                // Only the references are cleared. Releasing the COM objects is left to the
                // garbage collector.
                curItem = null;
                contacts = null;
                opf = null;
                ns = null;
                app = null;
            }

            return ds;
        }
    }
}
