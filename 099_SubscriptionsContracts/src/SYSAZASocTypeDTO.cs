namespace Subscriptions.Contracts
{
    /// <summary>
    /// Names a category that SYSAZASocDTO entries point to by ID.
    /// </summary>
    public class SYSAZASocTypeDTO
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }
}
