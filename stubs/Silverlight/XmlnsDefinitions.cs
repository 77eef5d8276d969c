// Stand-in for the XAML namespace mapping of the Silverlight Toolkit (".../presentation/toolkit") to the
// Toolkit stand-ins in this assembly. (The Silverlight SDK controls the client's XAML names are WPF's own.)
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation/toolkit", "System.Windows.Controls")]
