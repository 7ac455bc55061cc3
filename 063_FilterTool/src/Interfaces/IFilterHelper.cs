using FilterTool.Models;


namespace FilterTool.Interfaces
{
    /// <summary>
    /// Interface for filter helper.
    /// </summary>    
    public interface IFilterHelper
    {
        /// <summary>
        /// Returns null when no usable filter is in the request.
        /// </summary>
        Filter? GetFilter();
    }
}
