// Run-time stand-ins for the WPF element classes (PresentationFramework) that the web suite client's (007) loaded
// classes derive from or hold in fields: type identity only, so those classes load under Mono. Nothing lays out
// or draws here.
namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
    }

    public class ContentControl : Control
    {
    }
}
