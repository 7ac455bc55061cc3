namespace BackendService.WCF.Client.Impl
{
    /// <summary>
    /// A named value for a REST call: each "@name" in the call's route is replaced with the value.
    /// </summary>
    public class ServiceParameter
    {
        public ServiceParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }
}
