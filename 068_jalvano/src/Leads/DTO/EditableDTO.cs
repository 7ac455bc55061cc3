namespace jalvano.Leads.DTO
{
    /// <summary>
    /// Base model for all DTOs that can be edited
    /// </summary>
    public abstract class EditableDTO
    {
        /// <summary>
        /// Marker indicating that there are changes in this object
        /// </summary>
        public bool HasChanges { get; set; } = false;
    }
}
