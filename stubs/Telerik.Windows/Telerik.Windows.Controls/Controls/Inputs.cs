// Stand-in for Telerik's WPF controls: the text inputs, built on WPF's TextBox.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public enum TextMode
    {
        MaskedText,
        PlainText
    }

    /// <summary>
    /// A text box with a watermark shown while it is empty.
    /// </summary>
    public class RadWatermarkTextBox : TextBox
    {
        /// <summary>
        /// WatermarkContent is only stored: the box uses WPF's plain TextBox look and never shows
        /// it, while Telerik's watermark text box displays it while the text is empty.
        /// </summary>
        public static readonly DependencyProperty WatermarkContentProperty =
            DependencyProperty.Register("WatermarkContent", typeof(object), typeof(RadWatermarkTextBox), new PropertyMetadata(null));

        public object WatermarkContent
        {
            get { return GetValue(WatermarkContentProperty); }
            set { SetValue(WatermarkContentProperty, value); }
        }
    }

    /// <summary>
    /// Base of the masked inputs: a text box whose Value follows its text and raises ValueChanged.
    /// </summary>
    public abstract class RadMaskedInputBase : TextBox
    {
        /// <summary>
        /// Mask, EmptyContent, TextMode and PromptText are only stored here, and nothing reads
        /// them. Typed text is neither limited nor formatted, and Value comes straight from the raw
        /// text. Telerik's masked inputs apply the mask and the prompt characters to what is typed.
        /// </summary>
        public static readonly DependencyProperty MaskProperty =
            DependencyProperty.Register("Mask", typeof(string), typeof(RadMaskedInputBase), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty EmptyContentProperty =
            DependencyProperty.Register("EmptyContent", typeof(object), typeof(RadMaskedInputBase), new PropertyMetadata(null));

        public static readonly DependencyProperty TextModeProperty =
            DependencyProperty.Register("TextMode", typeof(TextMode), typeof(RadMaskedInputBase), new PropertyMetadata(TextMode.MaskedText));

        public static readonly DependencyProperty PromptTextProperty =
            DependencyProperty.Register("PromptText", typeof(string), typeof(RadMaskedInputBase), new PropertyMetadata(string.Empty));

        public static readonly RoutedEvent ValueChangedEvent =
            EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadMaskedInputBase));

        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        public object EmptyContent
        {
            get { return GetValue(EmptyContentProperty); }
            set { SetValue(EmptyContentProperty, value); }
        }

        public TextMode TextMode
        {
            get { return (TextMode)GetValue(TextModeProperty); }
            set { SetValue(TextModeProperty, value); }
        }

        public string PromptText
        {
            get { return (string)GetValue(PromptTextProperty); }
            set { SetValue(PromptTextProperty, value); }
        }

        public event RadRoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            OnTextValueChanged();
            RaiseEvent(new RadRoutedEventArgs(ValueChangedEvent, this));
        }

        protected virtual void OnTextValueChanged()
        {
        }
    }

    public class RadMaskedTextInput : RadMaskedInputBase
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(string), typeof(RadMaskedTextInput),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((RadMaskedTextInput)d).OnValuePropertyChanged((string)e.NewValue)));

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnTextValueChanged()
        {
            if (Value != Text)
            {
                Value = Text;
            }
        }

        private void OnValuePropertyChanged(string value)
        {
            if (Text != (value ?? string.Empty))
            {
                Text = value ?? string.Empty;
            }
        }
    }

    public class RadMaskedNumericInput : RadMaskedInputBase
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double?), typeof(RadMaskedNumericInput),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((RadMaskedNumericInput)d).OnValuePropertyChanged((double?)e.NewValue)));

        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnTextValueChanged()
        {
            double? parsed = double.TryParse(Text, out double number) ? number : (double?)null;
            if (Value != parsed)
            {
                Value = parsed;
            }
        }

        private void OnValuePropertyChanged(double? value)
        {
            string text = value?.ToString() ?? string.Empty;
            if (Text != text)
            {
                Text = text;
            }
        }
    }
}
