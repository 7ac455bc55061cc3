using System;

namespace FilterTool.Exceptions
{
    /// <summary>
    /// Exception thrown when try to filter a field with is not defined as FilterAble.
    /// </summary>
    public class InvalidFilterFieldException : Exception
    {
        /// <summary>
        /// Gets or sets the field name.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidFilterFieldException" /> class.
        /// </summary>
        /// <param name="fieldName">The field name.</param>
        public InvalidFilterFieldException(string fieldName)
        {
            // Base Exception message is not set, so callers should read FieldName to report the
            // field.
            FieldName = fieldName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidFilterFieldException" /> class.
        /// </summary>
        public InvalidFilterFieldException() : base()
        {
        }
    }
}
