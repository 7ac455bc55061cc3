using System;
using System.Windows;
using System.Windows.Forms.Integration;
using Autofac;
using Caliburn.Micro;

namespace WpfWinforms
{
    /// <summary>
    /// Shows a view model's view in a WinForms ElementHost: the view model (and the event
    /// aggregator it publishes on) come from the given container or lifetime scope, the view is
    /// found for the view model by Caliburn's naming rule and bound to it, and a screen is
    /// activated. ViewLoaded tells when the view has loaded; KeyDownEvent passes on the keys
    /// pressed in the view, which the hosting form does not see.
    /// </summary>
    public class WinformsCaliburnBootstrapper<TViewModel> where TViewModel : class
    {
        private readonly ElementHost host;
        private readonly UIElement view;

        public WinformsCaliburnBootstrapper(ElementHost host, ILifetimeScope container)
        {
            this.host = host;
            EventAggregator = container.Resolve<IEventAggregator>();
            ViewModel = container.Resolve<TViewModel>();

            view = ViewLocator.LocateForModel(ViewModel, null, null);
            ViewModelBinder.Bind(ViewModel, view, null);
            if (view is FrameworkElement element)
                element.Loaded += OnViewLoaded;
            view.PreviewKeyDown += OnViewKeyDown;

            DisplayView();
            ScreenExtensions.TryActivate(ViewModel);
        }

        public TViewModel ViewModel { get; }

        public IEventAggregator EventAggregator { get; }

        public event EventHandler ViewLoaded;

        public event System.Windows.Input.KeyEventHandler KeyDownEvent;

        /// <summary>
        /// Puts this view in the host, in place of what it showed (a host such as a program's
        /// details panel shows the view of one bootstrapper at a time).
        /// </summary>
        public void DisplayView()
        {
            if (host != null && !ReferenceEquals(host.Child, view))
                host.Child = view;
        }

        private void OnViewLoaded(object sender, RoutedEventArgs e)
        {
            ViewLoaded?.Invoke(this, EventArgs.Empty);
        }

        private void OnViewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            KeyDownEvent?.Invoke(sender, e);
        }
    }
}
