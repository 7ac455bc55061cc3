// Stands in for WPF's PresentationCore under Mono (which ships no WPF): the parts' assemblies ask
// for PresentationCore, Version=4.0.0.0.
using System.Reflection;

[assembly: AssemblyTitle("PresentationCore")]
[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.0.0")]
