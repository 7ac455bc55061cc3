// Stand-in for Caliburn.Micro 3: the Screen base of the view models, with property change
// notification and the initialize/activate/view-loaded/close life cycle.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Caliburn.Micro
{
    /// <summary>Something that can be asked to close.</summary>
    public interface IClose
    {
        void TryClose(bool? dialogResult = null);
    }

    public class Screen : INotifyPropertyChanged, IClose
    {
        private object view;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>True between activation and deactivation.</summary>
        public bool IsActive { get; private set; }

        /// <summary>True once OnInitialize has run (on the first activation).</summary>
        public bool IsInitialized { get; private set; }

        /// <summary>Set by the window that shows this screen: closes it with the given result.</summary>
        internal Action<bool?> CloseView { get; set; }

        public virtual void NotifyOfPropertyChange(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            NotifyOfPropertyChange(MemberName(property.Body));
        }

        /// <summary>Tells the bindings that every property may have changed.</summary>
        public virtual void Refresh()
        {
            NotifyOfPropertyChange(string.Empty);
        }

        /// <summary>The view last bound to this screen, or null.</summary>
        public object GetView()
        {
            return view;
        }

        /// <summary>Answers whether the screen may close; the default always may.</summary>
        public virtual void CanClose(Action<bool> callback)
        {
            callback(true);
        }

        /// <summary>
        /// Closes the window that shows this screen (the window asks CanClose and deactivates the
        /// screen as it closes). Without a window the screen asks CanClose itself and deactivates.
        /// </summary>
        public virtual void TryClose(bool? dialogResult = null)
        {
            var closeView = CloseView;
            if (closeView != null)
            {
                closeView(dialogResult);
                return;
            }
            CanClose(canClose =>
            {
                if (canClose)
                    Deactivate(true);
            });
        }

        /// <summary>Runs once, before the first activation.</summary>
        protected virtual void OnInitialize()
        {
        }

        protected virtual void OnActivate()
        {
        }

        protected virtual void OnDeactivate(bool close)
        {
        }

        /// <summary>Runs when a bound view has loaded.</summary>
        protected virtual void OnViewLoaded(object view)
        {
        }

        internal void Activate()
        {
            if (IsActive)
                return;
            if (!IsInitialized)
            {
                IsInitialized = true;
                OnInitialize();
            }
            IsActive = true;
            OnActivate();
        }

        internal void Deactivate(bool close)
        {
            if (IsActive || (IsInitialized && close))
            {
                IsActive = false;
                OnDeactivate(close);
            }
            if (close)
            {
                view = null;
                CloseView = null;
            }
        }

        internal void AttachView(object view)
        {
            this.view = view;
        }

        internal void ViewLoaded(object view)
        {
            OnViewLoaded(view);
        }

        private static string MemberName(Expression body)
        {
            if (body is UnaryExpression unary)
                body = unary.Operand;
            if (body is MemberExpression member)
                return member.Member.Name;
            throw new ArgumentException("The expression must name a property, as in () => Name.");
        }
    }
}
