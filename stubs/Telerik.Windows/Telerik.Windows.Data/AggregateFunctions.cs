// Stand-in for Telerik's WPF controls: aggregate functions shown in group and column footers,
// plain classes with no WPF dependency.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// Computes one value over a group of items; Caption is the text shown before it.
    /// </summary>
    public abstract class AggregateFunction
    {
        public string Caption { get; set; }

        public string FunctionName { get; set; }

        public string ResultFormatString { get; set; }

        public abstract object Aggregate(IEnumerable items);
    }

    public class CountFunction : AggregateFunction
    {
        public override object Aggregate(IEnumerable items)
        {
            return items?.Cast<object>().Count() ?? 0;
        }
    }

    /// <summary>
    /// An aggregate given as an expression over the typed items.
    /// </summary>
    public class AggregateFunction<TElement, TResult> : AggregateFunction
    {
        public Func<IEnumerable<TElement>, TResult> AggregationExpression { get; set; }

        public override object Aggregate(IEnumerable items)
        {
            var typed = (items ?? Enumerable.Empty<TElement>()).OfType<TElement>();
            return AggregationExpression != null ? (object)AggregationExpression(typed) : null;
        }
    }

    public class AggregateFunctionCollection : ObservableCollection<AggregateFunction>
    {
    }
}
