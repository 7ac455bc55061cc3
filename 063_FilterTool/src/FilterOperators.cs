/*
 * Short lowercase codes matched against each lowercased FilterValue.Operator in FilterGenerator;
 * eq through gte build comparisons, and c builds a string Contains call.
 */
namespace FilterTool
{
    /// <summary>
    /// Filter Operators
    /// </summary>
    public class FilterOperators
    {
        public const string Equal = "eq";

        public const string NotEqual = "neq";

        public const string LessThan = "lt";

        public const string LessThanOrEqual = "lte";

        public const string GreaterThan = "gt";

        public const string GreaterThanOrEqual = "gte";

        public const string Contains = "c";
    }
}
