namespace jalvano
{
    /// <summary>
    /// A country from the CountryCodes table: its name (translated when a translation exists), its
    /// two-letter ISO code and its international calling code.
    /// </summary>
    public class Country
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string ISO2Code { get; set; }
        public int Code { get; set; }

        public override string ToString()
        {
            return Code > 0 ? string.Format("{0} (+{1})", DisplayName ?? Name, Code) : DisplayName ?? Name;
        }
    }
}
