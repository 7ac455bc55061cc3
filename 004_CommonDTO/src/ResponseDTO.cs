/*
 * Wraps an operation's outcome. The untyped base carries a success flag, a message and errors,
 * held either as a flat list or grouped under string keys, and the generic subclass adds a
 * payload. Each error constructor sets Success to false, and only the payload constructor sets it
 * true.
 */
using System.Collections.Generic;

namespace CommonDTO
{
    public class ResponseDTO<T> : ResponseDTO {
        public virtual T Data { get; set; }

        public ResponseDTO() : base() {
        }

        /// <summary>
        /// Errors and GroupedErrors stay empty from the base initializers.
        /// </summary>
        public ResponseDTO(T data) {
            Success = true;
            Data = data;
        }

        public ResponseDTO(ErrorDTO error) : base (error) {
        }

        public ResponseDTO(List<ErrorDTO> errors) : base(errors) {
        }

        public ResponseDTO(Dictionary<string, List<ErrorDTO>> groupedErrors) : base (groupedErrors) {
        }
    }

    public class ResponseDTO {
        public virtual string Message { get; set; }
        public virtual bool Success { get; set; }
        public virtual List<ErrorDTO> Errors { get; set; } = new List<ErrorDTO>();
        public virtual Dictionary<string, List<ErrorDTO>> GroupedErrors { get; set; } = new Dictionary<string, List<ErrorDTO>>();

        public ResponseDTO() {
        }

        public ResponseDTO(bool success) {
            Success = success;
        }

        public ResponseDTO(ErrorDTO error) {
            Success = false;
            Errors = new List<ErrorDTO>() {error};
        }

        public ResponseDTO(List<ErrorDTO> errors) {
            Success = false;
            // The given list is stored as is, so a null argument leaves Errors null.
            Errors = errors;
        }

        public ResponseDTO(Dictionary<string, List<ErrorDTO>> groupedErrors) {
            Success = false;
            GroupedErrors = groupedErrors;
        }
    }
}
