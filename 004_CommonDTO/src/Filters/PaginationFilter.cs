namespace CommonDTO.Filters {
    /// <summary>
    /// The page a paged read asks for: page number (1-based) and page size.
    /// </summary>
    public class PaginationFilter {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }

        public PaginationFilter() {
        }

        public PaginationFilter(int pageNumber, int pageSize) {
            PageNumber = pageNumber;
            PageSize = pageSize;
        }
    }
}
