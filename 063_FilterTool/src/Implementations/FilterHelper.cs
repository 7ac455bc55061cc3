using System;
using FilterTool.Interfaces;
using FilterTool.Models;
using Microsoft.AspNetCore.Http;
using System.Text.Json;

namespace FilterTool.Implementations
{
    /// <summary>
    /// Generates filter
    /// </summary>
    public class FilterHelper : IFilterHelper
    {
        private readonly IHttpContextAccessor contextAccessor;

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterHelper"/> class.
        /// </summary>
        /// <param name="contextAccessor">The context accessor.</param>
        public FilterHelper(IHttpContextAccessor contextAccessor)
        {
            this.contextAccessor = contextAccessor;
        }

        /// <summary>
        /// Gets the filter from query.
        /// </summary>
        public Filter? GetFilter()
        {
            try
            {
                // Only the first value is used when "filter" appears more than once.
                var filterString = contextAccessor.HttpContext.Request.Query["filter"];

                if (string.IsNullOrEmpty(filterString))
                {
                    return null;
                }


                // Property names are matched case-sensitively, so the JSON keys must be lower case
                // as declared.
                return JsonSerializer.Deserialize<Filter>((string)filterString);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
