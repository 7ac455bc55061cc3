using OfferSystem.Models;

namespace OfferSystem.Delegates
{
    /// <summary>
    /// Handlers the offer detail view model raises to its hosting form and ribbon.
    /// </summary>
    public class OfferDelegates
    {
        /// <summary>Sends the offer email; returns whether it was sent.</summary>
        public delegate bool SendOfferEmail(OfferEmailData data);

        /// <summary>Enables or disables the ribbon command of the given name.</summary>
        public delegate void EnableRibbonTab(string command, bool enabled);

        /// <summary>Hides or shows the ribbon command of the given name.</summary>
        public delegate void HideRibbonTab(string command, bool hide);

        /// <summary>Returns the company of the salesman on the given order.</summary>
        public delegate int GetSalemanCompanyId(int orderId);
    }
}
