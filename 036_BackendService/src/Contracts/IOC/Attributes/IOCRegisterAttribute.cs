using System;

namespace BackendService.Contracts.IOC.Attributes
{
    /// <summary>
    /// Marks a class for registration in the IOC container as the given service type with the given
    /// lifetime. AllowMultipleTargets says the service type may have several registered classes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class IOCRegisterAttribute : Attribute
    {
        public IOCRegisterAttribute(Type serviceType, IOCScope scope)
        {
            ServiceType = serviceType;
            Scope = scope;
        }

        public Type ServiceType { get; }

        public IOCScope Scope { get; }

        public bool AllowMultipleTargets { get; set; }
    }
}
