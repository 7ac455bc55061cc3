using System.Collections.Generic;
using System.Linq;

namespace CommonDTO.Extensions
{
    /// <summary>
    /// The errors a save loop gathers for the error dialog, keyed by the failed row.
    /// </summary>
    public static class ErrorsExtension
    {
        /// <summary>
        /// Adds a failed row's errors under its key. Rows that share the key (new rows all have Id 0)
        /// have their errors combined under it.
        /// </summary>
        public static void AddErrors<T>(this IDictionary<string, List<T>> errors, string key, List<T> rowErrors) =>
            errors[key] = errors.TryGetValue(key, out var existingErrors) ? existingErrors.Concat(rowErrors).ToList() : rowErrors;
    }
}
