// Stand-in for Caliburn.Micro 3: shows a view model in a WPF window. The view is found by name
// (X.ViewModels.Y.NameViewModel -> X.Views.Y.NameView), gets the view model as DataContext, and a
// Screen is activated before the window shows, told when the view has loaded, asked CanClose
// when the window is closing and deactivated when it has closed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null);

        void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    public class WindowManager : IWindowManager
    {
        /// <param name="settings">Window properties to set by name, e.g. Title, ResizeMode, MinWidth.</param>
        public virtual bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            return CreateWindow(rootModel, true, settings).ShowDialog();
        }

        public virtual void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            CreateWindow(rootModel, false, settings).Show();
        }

        private static Window CreateWindow(object rootModel, bool isDialog, IDictionary<string, object> settings)
        {
            var view = ViewLocator.LocateForModel(rootModel);
            var window = view as Window ?? new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
            window.DataContext = rootModel;
            ViewModelBinder.Bind(rootModel, view);

            var owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && w != window);
            if (owner != null)
                window.Owner = owner;
            window.WindowStartupLocation = owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;

            if (settings != null)
            {
                foreach (var setting in settings)
                {
                    var property = window.GetType().GetProperty(setting.Key);
                    if (property != null && property.CanWrite)
                        property.SetValue(window, setting.Value, null);
                }
            }

            if (rootModel is Screen screen)
                Conduct(screen, window, isDialog);
            return window;
        }

        private static void Conduct(Screen screen, Window window, bool isDialog)
        {
            var closing = false;           // CanClose has agreed
            bool? pendingResult = null;    // the result TryClose asked for

            screen.CloseView = result =>
            {
                pendingResult = result;
                if (isDialog && result.HasValue)
                    window.DialogResult = result;
                else
                    window.Close();
            };

            window.Closing += (sender, e) =>
            {
                if (closing || e.Cancel)
                    return;
                var answered = false;
                var answer = false;
                var waiting = true;
                screen.CanClose(canClose =>
                {
                    if (waiting)
                    {
                        answered = true;
                        answer = canClose;
                        return;
                    }
                    // Answered later: close now if allowed.
                    if (!canClose)
                        return;
                    closing = true;
                    if (isDialog && pendingResult.HasValue)
                        window.DialogResult = pendingResult;
                    else
                        window.Close();
                });
                waiting = false;
                if (answered && answer)
                    closing = true;
                else
                    e.Cancel = true;
            };

            window.Closed += (sender, e) => screen.Deactivate(true);

            screen.Activate();
        }
    }

    /// <summary>Finds the view for a view model by the naming rule.</summary>
    public static partial class ViewLocator
    {
        public static UIElement LocateForModel(object model)
        {
            var modelType = model.GetType();
            var viewTypeName = ViewTypeName(modelType.FullName);
            var viewType = new[] { modelType.Assembly }
                .Concat(AppDomain.CurrentDomain.GetAssemblies())
                .Select(a => a.GetType(viewTypeName, false))
                .FirstOrDefault(t => t != null && IsView(t));
            if (viewType != null)
            {
                try
                {
                    return (UIElement)Activator.CreateInstance(viewType);
                }
                catch (Exception e) when (e.GetBaseException() is TypeLoadException || e.GetBaseException() is MissingMemberException)
                {
                    // The view's XAML needs WPF, which is absent (as under Mono): it gets the placeholder view.
                }
            }
            return new TextBlock { Text = "Cannot find view for " + modelType + "." };
        }

        /// <summary>
        /// Whether the type is a view; one whose WPF types can't load (where WPF is absent, as
        /// under Mono) is none, and the view model gets the placeholder view.
        /// </summary>
        private static bool IsView(Type type)
        {
            try
            {
                return typeof(UIElement).IsAssignableFrom(type);
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        private static string ViewTypeName(string modelTypeName)
        {
            var name = modelTypeName.Replace(".ViewModels.", ".Views.");
            return name.EndsWith("ViewModel") ? name.Substring(0, name.Length - "Model".Length) : name;
        }
    }

    /// <summary>Makes the view show the view model and tells a Screen about its view.</summary>
    public static partial class ViewModelBinder
    {
        public static void Bind(object viewModel, UIElement view)
        {
            if (view is FrameworkElement element)
                element.DataContext = viewModel;
            if (!(viewModel is Screen screen))
                return;

            screen.AttachView(view);
            if (!(view is FrameworkElement loading))
                return;
            if (loading.IsLoaded)
            {
                screen.ViewLoaded(view);
                return;
            }
            RoutedEventHandler loaded = null;
            loaded = (sender, e) =>
            {
                loading.Loaded -= loaded;
                screen.ViewLoaded(view);
            };
            loading.Loaded += loaded;
        }
    }
}
