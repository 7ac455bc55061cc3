// Stands in for the framework's WindowsFormsIntegration under Mono (which ships none): the
// parts' assemblies ask for WindowsFormsIntegration, Version=4.0.0.0.
using System.Reflection;

[assembly: AssemblyTitle("WindowsFormsIntegration")]
[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.0.0")]
