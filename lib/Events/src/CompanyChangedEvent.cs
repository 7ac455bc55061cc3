namespace Events
{
    /// <summary>Tells the view models that the shell switched to another company.</summary>
    public class CompanyChangedEvent
    {
        public CompanyChangedEvent(int companyId)
        {
            CompanyId = companyId;
        }

        public int CompanyId { get; }
    }
}
