/*
 * Requests to open an existing order, a new order with redeem contracts, or a lead are passed
 * unchanged to the matching static method on Common; OperationResult pairs a message with a
 * success flag.
 */
using jalvoTra.Interfaces;
using System.Collections.Generic;

namespace jalvano
{
    public class OpenFormHandler : IOpenFormHandler
    {
        public void OpenOrder(int orderId)
        {
            Common.OpenOrder(orderId);
        }
        /// <summary>
        /// The list reference is handed on as is, not copied.
        /// </summary>
        public void OpenNewOrder(List<int> redeemContracts)
        {
            Common.OpenNewOrder(redeemContracts);
        }
        public void OpenLead(int leadId)
        {
            Common.OpenLead(leadId);
        }
    }

    public class OperationResult
    {
        public string Msg;
        public bool Success;

        public OperationResult(string msg, bool success)
        {
            this.Msg = msg;
            this.Success = success;
        }
    }
}
