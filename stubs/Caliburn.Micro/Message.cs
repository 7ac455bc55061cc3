// Stand-in for Caliburn.Micro 3: the cal:Message.Attach attached property. It takes either a
// method name, called on the element's DataContext when a button is clicked ("Ok"), or
// "[Event E] = [Action M(arg, ...)]" items separated by ';'. An argument is $eventArgs,
// $executionContext, $dataContext, $source, elementName[.Property...] or a literal.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Expression = System.Linq.Expressions.Expression;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Caliburn.Micro
{
    /// <summary>What an action method may receive as $executionContext.</summary>
    public class ActionExecutionContext
    {
        /// <summary>The arguments of the event that fired the action.</summary>
        public EventArgs EventArgs { get; set; }
    }

    public static class Message
    {
        public static readonly DependencyProperty AttachProperty = DependencyProperty.RegisterAttached(
            "Attach", typeof(string), typeof(Message), new PropertyMetadata(null, OnAttachChanged));

        private static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "Triggers", typeof(List<Action>), typeof(Message), new PropertyMetadata(null));

        private static readonly Regex EventAndAction = new Regex(@"^\[\s*Event\s+(\w+)\s*\]\s*=\s*\[\s*Action\s+(.+)\]$");
        private static readonly Regex MethodCall = new Regex(@"^(\w+)\s*(?:\((.*)\))?$");

        public static void SetAttach(DependencyObject d, string attachText)
        {
            d.SetValue(AttachProperty, attachText);
        }

        public static string GetAttach(DependencyObject d)
        {
            return (string)d.GetValue(AttachProperty);
        }

        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(d))
                return;
            // Unhook what an earlier value hooked.
            if (d.GetValue(TriggersProperty) is List<Action> detachers)
                detachers.ForEach(detach => detach());
            d.ClearValue(TriggersProperty);

            if (!(d is FrameworkElement element) || string.IsNullOrWhiteSpace((string)e.NewValue))
                return;
            var newDetachers = new List<Action>();
            foreach (var item in SplitTopLevel((string)e.NewValue, ';').Where(s => s.Trim().Length > 0))
                newDetachers.Add(Hook(element, item.Trim()));
            d.SetValue(TriggersProperty, newDetachers);
        }

        /// <summary>Hooks one "[Event E] = [Action M(args)]" or "M(args)" item; returns its unhook.</summary>
        private static Action Hook(FrameworkElement element, string text)
        {
            string eventName;
            string actionText;
            var both = EventAndAction.Match(text);
            if (both.Success)
            {
                eventName = both.Groups[1].Value;
                actionText = both.Groups[2].Value.Trim();
            }
            else if (element is ButtonBase)
            {
                // Only a ButtonBase gets a default event here, and any other element without an
                // explicit [Event E] throws. Caliburn.Micro's conventions also give default events
                // to other element types.
                eventName = "Click";
                actionText = text;
            }
            else
            {
                throw new InvalidOperationException($"Message.Attach \"{text}\" names no event and {element.GetType().Name} has no default one.");
            }

            var call = MethodCall.Match(actionText);
            if (!call.Success)
                throw new InvalidOperationException($"Message.Attach cannot read the action \"{actionText}\".");
            var action = new ActionMessage(element, call.Groups[1].Value,
                SplitTopLevel(call.Groups[2].Value, ',').Select(a => a.Trim()).Where(a => a.Length > 0).ToArray());

            var eventInfo = element.GetType().GetEvent(eventName)
                ?? throw new InvalidOperationException($"{element.GetType().Name} has no event {eventName}.");
            var invoke = eventInfo.EventHandlerType.GetMethod("Invoke");
            var parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var eventArgs = parameters.Length > 1 ? (Expression)Expression.TypeAs(parameters[1], typeof(EventArgs)) : Expression.Constant(null, typeof(EventArgs));
            var handler = Expression.Lambda(eventInfo.EventHandlerType,
                Expression.Call(Expression.Constant(action), typeof(ActionMessage).GetMethod(nameof(ActionMessage.Fire)), eventArgs),
                parameters).Compile();

            eventInfo.AddEventHandler(element, handler);
            return () => eventInfo.RemoveEventHandler(element, handler);
        }

        private static IEnumerable<string> SplitTopLevel(string text, char separator)
        {
            var depth = 0;
            var start = 0;
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (c == '(' || c == '[')
                    depth++;
                else if (c == ')' || c == ']')
                    depth--;
                else if (c == separator && depth == 0)
                {
                    yield return text.Substring(start, i - start);
                    start = i + 1;
                }
            }
            yield return text.Substring(start);
        }

        /// <summary>Calls the named method on the element's DataContext with the resolved arguments.</summary>
        private sealed class ActionMessage
        {
            private readonly FrameworkElement source;
            private readonly string methodName;
            private readonly string[] arguments;

            public ActionMessage(FrameworkElement source, string methodName, string[] arguments)
            {
                this.source = source;
                this.methodName = methodName;
                this.arguments = arguments;
            }

            public void Fire(EventArgs eventArgs)
            {
                // Only the element's own DataContext is searched. Caliburn.Micro instead walks up
                // the element tree to the first DataContext that has a fitting method.
                var target = source.DataContext
                    ?? throw new InvalidOperationException($"No target found for method {methodName}.");
                var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(m => m.Name == methodName && Fits(m.GetParameters()))
                    ?? throw new InvalidOperationException($"{target.GetType().Name} has no method {methodName} taking {arguments.Length} argument(s).");

                var parameters = method.GetParameters();
                var values = new object[parameters.Length];
                for (var i = 0; i < parameters.Length; i++)
                {
                    values[i] = i < arguments.Length
                        ? Convert(Resolve(arguments[i], eventArgs), parameters[i].ParameterType)
                        : parameters[i].DefaultValue;
                }
                try
                {
                    // The method's return value is dropped, so a Task or coroutine that
                    // Caliburn.Micro would run is not run here. This stub also has no Can<Method>
                    // guard that enables or disables the element.
                    method.Invoke(target, values);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }

            private bool Fits(ParameterInfo[] parameters)
            {
                return parameters.Length >= arguments.Length
                    && parameters.Skip(arguments.Length).All(p => p.IsOptional);
            }

            /// <summary>
            /// $view and $this, which Caliburn.Micro also resolves, are not special here. They fall
            /// through to an element-name lookup, or to the text itself.
            /// </summary>
            private object Resolve(string argument, EventArgs eventArgs)
            {
                switch (argument.ToLowerInvariant())
                {
                    case "$eventargs": return eventArgs;
                    case "$executioncontext": return new ActionExecutionContext { EventArgs = eventArgs };
                    case "$datacontext": return source.DataContext;
                    case "$source": return source;
                }
                if (argument.Length >= 2 && (argument[0] == '\'' || argument[0] == '"') && argument[argument.Length - 1] == argument[0])
                    return argument.Substring(1, argument.Length - 2);

                // elementName[.Property...]
                var path = argument.Split('.');
                var value = source.FindName(path[0]);
                if (value == null)
                    return argument;
                foreach (var propertyName in path.Skip(1))
                {
                    if (value == null)
                        return null;
                    var property = value.GetType().GetProperty(propertyName)
                        ?? throw new InvalidOperationException($"{value.GetType().Name} has no property {propertyName}.");
                    value = property.GetValue(value, null);
                }
                return value;
            }

            private static object Convert(object value, Type type)
            {
                if (value == null || type.IsInstanceOfType(value))
                    return value;
                if (value is string text)
                {
                    var converter = TypeDescriptor.GetConverter(type);
                    if (converter.CanConvertFrom(typeof(string)))
                        return converter.ConvertFromString(null, CultureInfo.InvariantCulture, text);
                }
                return System.Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
            }
        }
    }
}
