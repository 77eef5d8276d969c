// Run-time stand-ins for WPF's Visual and UIElement (PresentationCore), the bases of the element classes the web
// suite client (007) holds in fields, and ImageSource, which its message window takes: type identity only, so
// those classes load under Mono.
namespace System.Windows.Media
{
    public abstract class Visual : DependencyObject
    {
    }

    public abstract class ImageSource : DependencyObject
    {
    }
}

namespace System.Windows
{
    public class UIElement : Media.Visual
    {
    }
}
