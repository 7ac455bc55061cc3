using System;

namespace FilterTool.Exceptions
{
    /// <summary>
    /// Exception thrown when try to use an unsupported operator.
    /// </summary>
    public class UnsupportedFilterOperatorException : Exception
    {
        /// <summary>
        /// Gets or sets the operator.
        /// </summary>
        public string Operator { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnsupportedFilterOperatorException" /> class.
        /// </summary>
        /// <param name="operatorName">Name of the operator.</param>
        public UnsupportedFilterOperatorException(string operatorName)
        {
            // Base message stays default; read Operator to report what was rejected.
            Operator = operatorName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnsupportedFilterOperatorException" /> class.
        /// </summary>
        public UnsupportedFilterOperatorException() : base()
        {
        }
    }
}
