// Stand-in for Telerik's WPF controls: drag and drop, built on WPF's DragDrop. A drag starts
// when the mouse moves past the system drag distance with the left button down over an element
// that has a DragInitialize handler and AllowDrag set (or a handler only); the handler's Data
// is then dragged with WPF's DragDrop.DoDragDrop.
using System;
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.DragDrop
{
    public delegate void DragEventHandler(object sender, DragEventArgs e);

    public delegate void GiveFeedbackEventHandler(object sender, GiveFeedbackEventArgs e);

    public delegate void DragInitializeEventHandler(object sender, DragInitializeEventArgs e);

    public delegate void DragDropCompletedEventHandler(object sender, DragDropCompletedEventArgs e);

    public class DragEventArgs : RadRoutedEventArgs
    {
        private readonly System.Windows.DragEventArgs inner;

        internal DragEventArgs(RoutedEvent routedEvent, System.Windows.DragEventArgs inner)
            : base(routedEvent, inner.OriginalSource)
        {
            this.inner = inner;
        }

        public object Data => inner.Data;

        public DragDropEffects AllowedEffects => inner.AllowedEffects;

        public DragDropEffects Effects
        {
            get { return inner.Effects; }
            set { inner.Effects = value; }
        }

        public DragDropKeyStates KeyStates => inner.KeyStates;

        public Point GetPosition(IInputElement relativeTo)
        {
            return inner.GetPosition(relativeTo);
        }
    }

    public class GiveFeedbackEventArgs : RadRoutedEventArgs
    {
        private readonly System.Windows.GiveFeedbackEventArgs inner;

        internal GiveFeedbackEventArgs(RoutedEvent routedEvent, System.Windows.GiveFeedbackEventArgs inner)
            : base(routedEvent, inner.OriginalSource)
        {
            this.inner = inner;
        }

        public DragDropEffects Effects => inner.Effects;

        public void SetCursor(Cursor cursor)
        {
            Mouse.SetCursor(cursor);
            inner.UseDefaultCursors = false;
            inner.Handled = true;
        }
    }

    public class DragInitializeEventArgs : RadRoutedEventArgs
    {
        internal DragInitializeEventArgs(RoutedEvent routedEvent, object originalSource, Point relativeStartPoint)
            : base(routedEvent, originalSource)
        {
            RelativeStartPoint = relativeStartPoint;
        }

        public object Data { get; set; }

        public DragDropEffects AllowedEffects { get; set; } = DragDropEffects.All;

        /// <summary>
        /// DragVisual and DragVisualOffset are never read, so no drag visual follows the mouse
        /// here, while Telerik's manager shows the given visual at that offset during the drag.
        /// </summary>
        public object DragVisual { get; set; }

        public Point DragVisualOffset { get; set; }

        public Point RelativeStartPoint { get; }

        public bool Cancel { get; set; }
    }

    public class DragDropCompletedEventArgs : RadRoutedEventArgs
    {
        internal DragDropCompletedEventArgs(RoutedEvent routedEvent, object source, object data, DragDropEffects effects)
            : base(routedEvent, source)
        {
            Data = data;
            Effects = effects;
        }

        public object Data { get; }

        public DragDropEffects Effects { get; }
    }

    /// <summary>
    /// Shows the dragged content.
    /// </summary>
    public class DragVisual : System.Windows.Controls.ContentControl
    {
    }

    public static class DragDropManager
    {
        public static readonly DependencyProperty AllowDragProperty =
            DependencyProperty.RegisterAttached("AllowDrag", typeof(bool), typeof(DragDropManager), new PropertyMetadata(false));

        public static readonly RoutedEvent DragInitializeEvent =
            EventManager.RegisterRoutedEvent("DragInitialize", RoutingStrategy.Bubble, typeof(DragInitializeEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent DragDropCompletedEvent =
            EventManager.RegisterRoutedEvent("DragDropCompleted", RoutingStrategy.Bubble, typeof(DragDropCompletedEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent DragOverEvent =
            EventManager.RegisterRoutedEvent("RadDragOver", RoutingStrategy.Bubble, typeof(DragEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent DropEvent =
            EventManager.RegisterRoutedEvent("RadDrop", RoutingStrategy.Bubble, typeof(DragEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent PreviewDropEvent =
            EventManager.RegisterRoutedEvent("RadPreviewDrop", RoutingStrategy.Tunnel, typeof(DragEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent GiveFeedbackEvent =
            EventManager.RegisterRoutedEvent("RadGiveFeedback", RoutingStrategy.Bubble, typeof(GiveFeedbackEventHandler), typeof(DragDropManager));

        private static readonly DependencyProperty DragStartProperty =
            DependencyProperty.RegisterAttached("DragStart", typeof(Point?), typeof(DragDropManager), new PropertyMetadata(null));

        private static readonly DependencyProperty HookedProperty =
            DependencyProperty.RegisterAttached("Hooked", typeof(bool), typeof(DragDropManager), new PropertyMetadata(false));

        public static bool GetAllowDrag(DependencyObject element)
        {
            return (bool)element.GetValue(AllowDragProperty);
        }

        public static void SetAllowDrag(DependencyObject element, bool value)
        {
            element.SetValue(AllowDragProperty, value);
        }

        /// <summary>
        /// Hooks the mouse so that a drag starts from any element given this handler, without
        /// reading AllowDrag, whereas Telerik's manager starts a drag only from elements whose
        /// AllowDrag is true.
        /// </summary>
        public static void AddDragInitializeHandler(DependencyObject target, DragInitializeEventHandler handler)
        {
            var element = (UIElement)target;
            element.AddHandler(DragInitializeEvent, handler);
            HookDragSource(element);
        }

        public static void AddDragDropCompletedHandler(DependencyObject target, DragDropCompletedEventHandler handler)
        {
            ((UIElement)target).AddHandler(DragDropCompletedEvent, handler);
        }

        public static void AddGiveFeedbackHandler(DependencyObject target, GiveFeedbackEventHandler handler)
        {
            var element = (UIElement)target;
            element.AddHandler(GiveFeedbackEvent, handler);
            element.GiveFeedback += (s, e) => element.RaiseEvent(new GiveFeedbackEventArgs(GiveFeedbackEvent, e));
        }

        public static void AddDragOverHandler(DependencyObject target, DragEventHandler handler)
        {
            var element = (UIElement)target;
            // Sets AllowDrop itself, so registering a drop-side handler makes the element a drop
            // target; with Telerik's manager, AllowDrop must be set on the element separately.
            element.AllowDrop = true;
            element.AddHandler(DragOverEvent, handler);
            HookDropTarget(element);
        }

        public static void RemoveDragOverHandler(DependencyObject target, DragEventHandler handler)
        {
            ((UIElement)target).RemoveHandler(DragOverEvent, handler);
        }

        public static void AddDropHandler(DependencyObject target, DragEventHandler handler)
        {
            var element = (UIElement)target;
            element.AllowDrop = true;
            element.AddHandler(DropEvent, handler);
            HookDropTarget(element);
        }

        public static void AddPreviewDropHandler(DependencyObject target, DragEventHandler handler)
        {
            var element = (UIElement)target;
            element.AllowDrop = true;
            element.AddHandler(PreviewDropEvent, handler);
            HookDropTarget(element);
        }

        private static void HookDropTarget(UIElement element)
        {
            if ((bool)element.GetValue(HookedProperty))
            {
                return;
            }

            element.SetValue(HookedProperty, true);
            element.DragOver += (s, e) => { var args = new DragEventArgs(DragOverEvent, e); element.RaiseEvent(args); e.Handled |= args.Handled; };
            element.PreviewDrop += (s, e) => { var args = new DragEventArgs(PreviewDropEvent, e); element.RaiseEvent(args); e.Handled |= args.Handled; };
            element.Drop += (s, e) => { var args = new DragEventArgs(DropEvent, e); element.RaiseEvent(args); e.Handled |= args.Handled; };
        }

        private static void HookDragSource(UIElement element)
        {
            element.PreviewMouseLeftButtonDown += (s, e) => element.SetValue(DragStartProperty, e.GetPosition(element));
            element.PreviewMouseLeftButtonUp += (s, e) => element.SetValue(DragStartProperty, null);
            element.PreviewMouseMove += (s, e) =>
            {
                var start = (Point?)element.GetValue(DragStartProperty);
                if (start == null || e.LeftButton != MouseButtonState.Pressed)
                {
                    return;
                }

                Vector moved = e.GetPosition(element) - start.Value;
                if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                {
                    return;
                }

                element.SetValue(DragStartProperty, null);
                var source = e.OriginalSource as DependencyObject ?? element;
                var init = new DragInitializeEventArgs(DragInitializeEvent, source, start.Value);
                ((source as UIElement) ?? element).RaiseEvent(init);
                if (init.Cancel || init.Data == null)
                {
                    return;
                }

                var effects = System.Windows.DragDrop.DoDragDrop(element, init.Data, init.AllowedEffects);
                element.RaiseEvent(new DragDropCompletedEventArgs(DragDropCompletedEvent, element, init.Data, effects));
            };
        }
    }

    /// <summary>
    /// The data of a drag, stored under string formats.
    /// </summary>
    public interface IDragPayload : IDataObject
    {
    }

    internal class DragPayload : IDragPayload
    {
        private readonly DataObject data = new DataObject();

        public object GetData(string format) => data.GetData(format);

        public object GetData(Type format) => data.GetData(format);

        public object GetData(string format, bool autoConvert) => data.GetData(format, autoConvert);

        public bool GetDataPresent(string format) => data.GetDataPresent(format);

        public bool GetDataPresent(Type format) => data.GetDataPresent(format);

        public bool GetDataPresent(string format, bool autoConvert) => data.GetDataPresent(format, autoConvert);

        public string[] GetFormats() => data.GetFormats();

        public string[] GetFormats(bool autoConvert) => data.GetFormats(autoConvert);

        public void SetData(object value) => data.SetData(value);

        public void SetData(string format, object value) => data.SetData(format, value);

        public void SetData(Type format, object value) => data.SetData(format, value);

        public void SetData(string format, object value, bool autoConvert) => data.SetData(format, value, autoConvert);
    }

    /// <summary>
    /// Builds and reads the data object of a drag; values are stored under string formats.
    /// </summary>
    public static class DragDropPayloadManager
    {
        /// <summary>
        /// Ignores the converter and returns an empty data object; in Telerik's manager the
        /// converter lets GetDataFromObject obtain formats that the data was not stored under,
        /// while here only exact formats are found.
        /// </summary>
        public static IDragPayload GeneratePayload(object converter)
        {
            return new DragPayload();
        }

        public static object GetDataFromObject(object draggedData, string format)
        {
            var dataObject = draggedData as IDataObject;
            if (dataObject == null)
            {
                return null;
            }

            return dataObject.GetDataPresent(format) ? dataObject.GetData(format) : null;
        }
    }
}

namespace Telerik.Windows.Controls.DragDrop
{
    public enum DragStatus
    {
        None,
        DragInProgress,
        DropPossible,
        DropImpossible,
        DropComplete,
        DragComplete,
        DragCancel
    }
}

namespace Telerik.Windows.Controls
{
    public enum DropPosition
    {
        Before,
        Inside,
        After
    }
}
