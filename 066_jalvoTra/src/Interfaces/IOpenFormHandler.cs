using System.Collections.Generic;

namespace jalvoTra.Interfaces
{
    /// <summary>
    /// Opens the host program's order and lead forms (given to Program.Main by the host, kept in
    /// RadMain.OpenFormHandler), so the screens of this part open them without referencing the host.
    /// </summary>
    public interface IOpenFormHandler
    {
        void OpenOrder(int orderId);
        void OpenNewOrder(List<int> redeemContracts);
        void OpenLead(int leadId);
    }
}
