/*
 * Exception that carries a WLOperatorId; its constructor stores only that id and passes no message
 * to the base Exception.
 */
using System;

namespace Economics.Contracts.Exceptions
{
    public class EconomicNotFoundException : Exception
    {
        public int WLOperatorId { get; set; }
        public EconomicNotFoundException(int wlOperatorId)
        {
            WLOperatorId = wlOperatorId;
        }
    }
}
