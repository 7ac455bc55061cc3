// Stands in for WPF's PresentationFramework under Mono (which ships no WPF): the parts' assemblies ask
// for PresentationFramework, Version=4.0.0.0.
using System.Reflection;

[assembly: AssemblyTitle("PresentationFramework")]
[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.0.0")]
