/*
 * Holds one column's validation outcome, counting as failed when ErrorMessage has non-whitespace
 * text.
 */
using System;

namespace jalvoTra
{
    public class RowValidatorResult
    {
        public string ColumnName { get; set; }
        public string ErrorMessage { get; set; }
        public bool Failed
        {
            get
            {
                return !String.IsNullOrWhiteSpace(ErrorMessage);
            }
        }
    }
}
