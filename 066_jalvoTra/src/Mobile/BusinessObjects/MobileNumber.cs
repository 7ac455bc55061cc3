/*
 * Two data holders for the mobile area with no logic of their own. One carries the settings of a
 * single mobile subscription, split into required and optional values. The other describes a
 * record that links a mobile number and company to an order, with creation and last-edit stamps.
 * Property initializers set the defaults a caller gets when it leaves a value unset.
 */
using System;

namespace jalvoTra.Mobile.BusinessObjects
{
    public class MobileNumber
    {
        #region required values

        public int Company { get; set; } 
        public string Mobile { get; set; } 
        public string Name { get; set; } 
        public string InvoiceText { get; set; } 
        public int AbbType { get; set; } 
        public string ICC { get; set; }
        /// <summary>
        /// DateTime is not nullable here, so an unset port date reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime PortDate { get; set; }
        public int Extension { get; set; }
        public string StreetName { get; set; }
        public string HouseNumber { get; set; }
        public string PostalCode { get; set; }
        public string DistrictName { get; set; }
        public string EmailAddress { get; set; }
        #endregion

        #region optional values

        public bool ListedNumber { get; set; }
        public bool DenyPaidSMS { get; set; }
        public string DonorICC { get; set; }
        public bool isDataOnly { get; set; }
        public string UserEmail { get; set; }
        /// <summary>
        /// These five flags start as true, so a new instance has them switched on unless a caller
        /// clears them. The boolean flags further down start as false.
        /// </summary>
        public bool Mobilsvar { get; set; } = true;
        public bool OverAnummer { get; set; } = true;
        public bool BankePaa { get; set; } = true;
        public bool TaleRoaming { get; set; } = true;
        public bool DataRoaming { get; set; } = true;
        public int InvoiceCompanyID { get; set; } 
        public bool MissedCallSMS { get; set; }
        public bool VMNewMessageSMS { get; set; }
        public bool UseIPNVoicemail { get; set; } = false;
        public bool F2M { get; set; } = false;
        public bool DobbeltKort { get; set; } = false;
        
        /// <summary>
        /// Starts as an empty string rather than null, so reading it without setting it gives no
        /// null.
        /// </summary>
        public string ICCDobbeltkort { get; set; } = string.Empty;
        
        public string UnavailExtension { get; set; }
        
        public string BusyExtension { get; set; }
        
        public int TimeOut { get; set; }
        
        public string DNDExtension { get; set; }

        public bool Spær331 { get; set; } = false;
        
        public bool Spær332 { get; set; } = false;
        
        public bool Spær351 { get; set; } = false;
        
        public bool SpærMaritime { get; set; } = false;
        
        public bool isHLRCallForwardingEnabled { get; set; } = false;
        
        /// <summary>
        /// Starts at 1 when the caller does not choose an operator ID.
        /// </summary>
        public int MobileNetworkOperatorID { get; set; } = 1;
        
        /// <summary>
        /// The PIN and PUK values start as empty strings, not null.
        /// </summary>
        public string PIN1 { get; set; } = "";
        
        public string PUK1 { get; set; } = "";
        
        public string PIN2 { get; set; } = "";
        
        public string PUK2 { get; set; } = "";

        #endregion optional values
        /// <summary>
        /// Skal have en tom string.
        /// </summary>
        public string Error { get; set; } = string.Empty;

        public int OrderID { get; set; }
    }

    public class MobileNumbers_Orders
    {
        public int ID { get; set; }
        public int WLOperatorID { get; set; }
        public int Company { get; set; } 
        public string MobileNumber { get; set; }
        public int OrderID { get; set; }
        public bool Deleted { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
        /// <summary>
        /// Nullable, so a link row can exist without a mobile ID.
        /// </summary>
        public int? MobileId { get; set; }
    }
}
