namespace BackendService.Contracts.IOC.Attributes
{
    /// <summary>
    /// Lifetime a class marked with <see cref="IOCRegisterAttribute"/> asks the container for.
    /// </summary>
    public enum IOCScope
    {
        /// <summary>One instance for the whole container.</summary>
        Singleton,
        /// <summary>A new instance on every resolve.</summary>
        Transient
    }
}
