/*
 * Extends the data response with paging figures and page links. Only the page number and size are
 * set by a constructor, so totals and links must be assigned by the caller afterwards.
 */
using System;
using System.Collections.Generic;

namespace CommonDTO {
    public class PagedResponseDTO<T> : ResponseDTO<T> {

        public virtual int PageNumber { get; set; }
        public virtual int PageSize { get; set; }
        public virtual Uri FirstPage { get; set; }
        public virtual Uri LastPage { get; set; }
        public virtual int TotalPages { get; set; }
        public virtual int TotalRecords { get; set; }
        public virtual Uri NextPage { get; set; }
        public virtual Uri PreviousPage { get; set; }

        public PagedResponseDTO() {

        }

        /// <summary>
        /// Marks success and replaces Errors with a fresh empty list, while GroupedErrors keeps the
        /// empty dictionary from the base initializer.
        /// </summary>
        public PagedResponseDTO(T data, int pageNumber, int pageSize) {
            this.PageNumber = pageNumber;
            this.PageSize = pageSize;
            this.Data = data;
            this.Success = true;
            this.Errors = new List<ErrorDTO>();
        }

        public PagedResponseDTO(ErrorDTO error) : base (error) {

        }

        public PagedResponseDTO(List<ErrorDTO> errors) : base(errors) {
        }
    }
}
