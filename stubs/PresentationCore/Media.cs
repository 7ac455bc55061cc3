// Stands in for WPF's PresentationCore under Mono (which ships no WPF): the drawing types that view
// models keep in their fields for their views (colours, images). Nothing draws them under Mono.
namespace System.Windows.Media
{
    public abstract class ImageSource
    {
    }

    public abstract class Brush
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : ImageSource
    {
    }

    public class BitmapImage : BitmapSource
    {
    }
}
