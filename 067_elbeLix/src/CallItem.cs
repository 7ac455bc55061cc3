/*
 * Holds the data for one call (number, date and company name) and the event arguments that pair a
 * button number with the call it concerns.
 */
using System;

namespace elbeLix
{
    /// <summary>
    /// Raised by CallInformationBarButtonGroup with ButtonNo 1 to 6 for a known button, or 0 for
    /// any other name.
    /// </summary>
    public class ButtonClickEventArgs : EventArgs
    {
        int buttonNo = 0;
        CallItem item = null;
        public ButtonClickEventArgs(int buttonNo, CallItem item)
        {
            this.buttonNo = buttonNo;
            this.item = item;
        }
        public int ButtonNo
        {
            get { return buttonNo; }
            set { buttonNo = value; }
        }
        public CallItem Item
        {
            get { return item; }
            set { item = value; }
        }
    }

    public class CallItem
    {
        DateTime callDate;
        string phoneNumber = null;
        string companyName = "";

        public CallItem() { }
        /// <summary>
        /// A null or empty company name is stored as "", but the parameterless constructor and the
        /// CompanyName setter do not apply this rule, and PhoneNumber stays null unless it is set.
        /// </summary>
        public CallItem(string CompanyName, string phoneNumber, DateTime callDate) { this.phoneNumber = phoneNumber; this.callDate = callDate; this.companyName = string.IsNullOrEmpty(CompanyName) ? "" : CompanyName; }

        public string PhoneNumber
        {
            get { return phoneNumber; }
            set { phoneNumber = value; }
        }

        public DateTime CallDate
        {
            get { return callDate; }
            set { callDate = value; }
        }

        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value; }
        }
    }
}
