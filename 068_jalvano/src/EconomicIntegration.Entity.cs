/*
 * Holds a header DataRow together with flags that mark the row and its invoice as new.
 */
using System.Data;

namespace jalvano {
    class EconomicDebitorExtendedRest {
        public bool IsNewInvoice = false;
        public DataRow header;
        public bool IsNew;
        public EconomicDebitorExtendedRest(DataRow row) {
            header = row;
        }
    }
}
