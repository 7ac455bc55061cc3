using Autofac;

namespace jalvoTra.RibbonClasses
{
    /// <summary>
    /// A ribbon that resolves its services from the lifetime scope of the WPF screen it serves
    /// (WpfForm hands the scope over when the screen loads).
    /// </summary>
    public interface IAutofacRibbon
    {
        ILifetimeScope DIContainer { get; set; }
    }
}
