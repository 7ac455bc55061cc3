using System;

namespace BackendService.Contracts.Helpers
{
    /// <summary>
    /// Turns enum values into the numbers the contracts' DTOs store them as.
    /// </summary>
    public static class Enum<T> where T : struct, Enum
    {
        public static int ToInt(T value)
        {
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// A missing value stays missing (null).
        /// </summary>
        public static int? ToNInt(T? value)
        {
            return value.HasValue ? ToInt(value.Value) : (int?)null;
        }
    }
}
