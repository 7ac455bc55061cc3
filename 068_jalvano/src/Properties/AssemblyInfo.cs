using System.Reflection;

// The product name is the application's name the start hands on ("Application"): the sign-in keeps
// the remembered credentials and tokens under it.
[assembly: AssemblyTitle("jalvano")]
[assembly: AssemblyProduct("jalvano")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
