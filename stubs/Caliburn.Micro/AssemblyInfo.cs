// Stand-in for Caliburn.Micro 3: maps the XAML namespace the views use onto this assembly.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]
