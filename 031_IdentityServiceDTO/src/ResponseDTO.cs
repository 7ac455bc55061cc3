/*
 * Response envelope: the non-generic ResponseDTO holds a success flag and an error list, and
 * ResponseDTO<T> adds a Data payload. The error constructors set Success to false, and the data
 * constructor sets it to true through base(true). Every constructor creates a new Errors list
 * except the list constructor, which stores the list it is given as is.
 */
using System.Collections.Generic;

namespace IdentityService.DTO
{
    public class ResponseDTO<T> : ResponseDTO
    {
        public ResponseDTO()
        {

        }

        public ResponseDTO(ErrorDTO error) : base(error)
        {
        }

        public ResponseDTO(List<ErrorDTO> errors) : base(errors)
        {
        }

        public ResponseDTO(T data) : base(true)
        {
            Data = data;
        }

        public T Data { get; set; }
    }

    public class ResponseDTO
    {
        public ResponseDTO()
        {
            Errors = new List<ErrorDTO>();
        }

        public ResponseDTO(bool success)
        {
            Success = success;
            Errors = new List<ErrorDTO>();
        }

        /// <summary>
        /// Wraps the single error in a new one-item list and chains to the list constructor, so
        /// Success ends up false.
        /// </summary>
        public ResponseDTO(ErrorDTO error) : this(new List<ErrorDTO> { error })
        {
        }

        public ResponseDTO(List<ErrorDTO> errors)
        {
            Success = false;
            Errors = errors;
        }

        public virtual bool Success { get; set; }

        public virtual List<ErrorDTO> Errors { get; set; }
    }
}
