// Stand-in for Telerik's WPF controls: namespaces that the parts name in using directives but
// take no type from. Each holds one internal marker so that the using directives compile.
namespace Telerik.Windows.Controls.Charting { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.ColumnChooser { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.Data { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.Data.DataFilter { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.Data.PropertyGrid { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.FieldList { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.GridViewColumnDataOperations { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.GridViewExport { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.Input { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.Navigation { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.Primitives { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.RadialMenu { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.TreeListView { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.GridView.Synchronization { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Data.Extensions { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Diagrams.Core { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Documents.Layout { internal static class NamespaceMarker { } }
namespace Telerik.Windows.DragDrop.Behaviors { internal static class NamespaceMarker { } }
