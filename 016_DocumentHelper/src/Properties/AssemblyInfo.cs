using System.Runtime.CompilerServices;

// The bookmark processor is internal; the tests reach it through this.
[assembly: InternalsVisibleTo("Enterprise.Tests")]
// The document library's stand-in (stubs/DevExpress) fills Word templates with it.
[assembly: InternalsVisibleTo("DevExpress")]
