// Stand-in for Caliburn.Micro 3: the public calls that host a view model's view outside a window
// (066's WpfWinforms.WinformsCaliburnBootstrapper puts it in a WinForms ElementHost).
using System.Windows;

namespace Caliburn.Micro
{
    public static partial class ViewLocator
    {
        /// <summary>The view for the model by the naming rule; displayLocation and context are not used.</summary>
        public static UIElement LocateForModel(object model, DependencyObject displayLocation, object context)
        {
            return LocateForModel(model);
        }
    }

    public static partial class ViewModelBinder
    {
        /// <summary>Binds the view to the view model; context is not used.</summary>
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            if (view is UIElement element)
                Bind(viewModel, element);
        }
    }

    public static class ScreenExtensions
    {
        /// <summary>Activates the object when it is a screen.</summary>
        public static void TryActivate(object potentialActivatable)
        {
            if (potentialActivatable is Screen screen)
                screen.Activate();
        }
    }
}
