/*
 * Evaluates a WPF Binding against any object by binding it to this element's string Value property
 * and reading the result back.
 */
using System.Windows;
using System.Windows.Data;

namespace WpfControls {

	public class BindingEvaluator : FrameworkElement {
		private Binding _valueBinding;
		public BindingEvaluator(Binding binding) {
			ValueBinding = binding;
		}

		public string Value {
			get { return (string)GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}

		public Binding ValueBinding {
			get {
				return _valueBinding;
			}
			set {
				_valueBinding = value;
			}
		}

		/// <summary>
		/// DataContext is set first so the binding resolves against dataItem, and rebinding on each
		/// call lets one instance serve many items.
		/// </summary>
		public string Evaluate(object dataItem) {
			this.DataContext = dataItem;
			this.SetBinding(ValueProperty, ValueBinding);
			return Value;
		}

		public static readonly DependencyProperty ValueProperty =
			DependencyProperty.Register(nameof(Value), typeof(string), typeof(BindingEvaluator), new FrameworkPropertyMetadata(string.Empty));
	}

}
