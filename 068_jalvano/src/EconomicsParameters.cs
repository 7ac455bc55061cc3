/*
 * Reads one operator's economics settings (payment term, fee product, fee debitor group, currency,
 * debitor group, fee amount, e-invoice flag) from the WLOperators table and keeps them in static
 * fields. Each getter loads all seven values through ReadParameters on first use. Later reads
 * return the cached values. Setters write the field directly and do not mark the data as read, so
 * a value set before the first getter call is replaced by the database value when that getter
 * runs.
 */
using System.Data;
using CommonDTO;
using jalvoTra;

namespace jalvano
{
    class EconomicsParameters  
    {
        /// <summary>
        /// Set only at the end of ReadParameters, so a load that throws leaves it false and the
        /// next getter retries the query.
        /// </summary>
        static bool isRead = false;

        public static bool IsRead 
        {
            get { return isRead; }
        }

        static int debitorGroup;

        public static int DebitorGroup
        {
            get 
            {
                if (!isRead) ReadParameters();
                return debitorGroup; 
            }
            set { debitorGroup = value; }
        }

        static string gebyrProductName;

        public static string GebyrProductName
        {
            get 
            {
                if (!isRead) ReadParameters();
                return gebyrProductName; 
            }
            set { gebyrProductName = value; }
        }

        static int gebyrDebitorGroup;

        public static int GebyrDebitorGroup
        {
            get
            {
                if (!isRead) ReadParameters();
                return gebyrDebitorGroup;
            }
            set { gebyrDebitorGroup = value; }
        }

        static string currency;

        public static string Currency
        {
            get 
            {
                if (!isRead) ReadParameters();
                return currency;
            }
            set { currency = value; }
        }

        static string termOfPayment;

        public static string TermOfPayment
        {
            get 
            {
                if (!isRead) ReadParameters();
                return termOfPayment;  
            }
            set { termOfPayment = value; }
        }

		static double gebyrAmount;

        public static double GebyrAmount
        {
            get
            {
                if (!isRead) ReadParameters();
                return gebyrAmount;
            }
            set { gebyrAmount = value; }
        }

        static bool avoidEInvoice;

        public static bool AvoidEInvoice
        {
            get
            {
                if (!isRead)
                {
                    ReadParameters();
                }
                return avoidEInvoice;
            }
            set { avoidEInvoice = value; }
        }

        /// <summary>
        /// Selects the row whose ID matches the logged-in operator and copies its columns through
        /// the property setters. A row must exist, because Rows[0] throws on an empty table. The
        /// unboxing casts need the exact column types: a DBNull or an int in GebyrAmount throws
        /// InvalidCastException. The ToString calls turn DBNull into an empty string instead.
        /// </summary>
        public static void ReadParameters()
        {
            DataTable    dt = MDIMain.GetDataTable("SELECT DefaultEconomicPaymentTerm, GebyrProductName, GebyrDebitorGroup, EconomicsCurrency, DebitorGroup, GebyrAmount, AvoidEInvoice FROM PBXCommon.dbo.WLOperators (NOLOCK) WHERE ID = @WLOperatorID",
                "@WLOperatorID", Helper.loginResult.System.WLOperatorId);
            DebitorGroup = (int)dt.Rows[0]["DebitorGroup"];
            GebyrDebitorGroup = (int)dt.Rows[0]["GebyrDebitorGroup"];
            Currency = dt.Rows[0]["EconomicsCurrency"].ToString();
            GebyrProductName = dt.Rows[0]["GebyrProductName"].ToString();
            TermOfPayment = dt.Rows[0]["DefaultEconomicPaymentTerm"].ToString();
            GebyrAmount = (double)dt.Rows[0]["GebyrAmount"];
            AvoidEInvoice = (bool)dt.Rows[0]["AvoidEInvoice"];
            // Raised last, so all seven fields are filled before any getter stops reloading.
            isRead = true;
        }        
    }
}
