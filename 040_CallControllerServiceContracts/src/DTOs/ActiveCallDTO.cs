namespace CallControllerService.Contracts.DTOs
{
    /// <summary>
    /// A call in progress between two parties, each given by number and name. An extension takes
    /// part in the call when it is either party's number.
    /// </summary>
    public class ActiveCallDTO
    {
        public string FromNumber { get; set; }
        public string FromName { get; set; }
        public string ToNumber { get; set; }
        public string ToName { get; set; }

        public bool IsMyExtension(string extension)
        {
            return FromNumber == extension || ToNumber == extension;
        }

        /// <summary>
        /// Number at index 0 and name at index 1 of the party that is not the given extension.
        /// </summary>
        public string[] GetOtherNumberAndName(string extension)
        {
            return FromNumber == extension
                ? new[] { ToNumber, ToName }
                : new[] { FromNumber, FromName };
        }
    }
}
