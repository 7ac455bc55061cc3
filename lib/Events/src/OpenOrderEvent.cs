namespace Events
{
    /// <summary>Asks the shell to open the order with OrderId.</summary>
    public class OpenOrderEvent
    {
        public OpenOrderEvent(int orderId)
        {
            OrderId = orderId;
        }

        public int OrderId { get; }
    }
}
