// Callers name these namespaces in using lines but use no type from them. A namespace exists in an
// assembly only through a type in it, so each holds one internal marker.
namespace Events.Common { internal static class NamespaceMarker { } }
namespace Events.Contracts { internal static class NamespaceMarker { } }
namespace Events.Employees { internal static class NamespaceMarker { } }
namespace Events.Errors { internal static class NamespaceMarker { } }
namespace Events.Extensions { internal static class NamespaceMarker { } }
namespace Events.Messages { internal static class NamespaceMarker { } }
namespace Events.Reseller { internal static class NamespaceMarker { } }
