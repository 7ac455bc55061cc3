using System.Runtime.CompilerServices;

// The bookmark processor is internal; the tests reach it through this.
[assembly: InternalsVisibleTo("Enterprise.Tests")]
