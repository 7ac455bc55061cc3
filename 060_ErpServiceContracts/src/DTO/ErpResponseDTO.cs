/*
 * Wraps a service result as a Success flag, an integer ErrorCode and a Message, and a generic
 * subclass adds a Value. Every constructor that takes an error code chains down to the bool
 * constructor with false, so it yields a failed response. The generic value constructor passes
 * true.
 */
using ErpService.Contracts.Enums;

namespace ErpService.Contracts.DTO
{
    public class ErpResponseDTO<T> : ErpResponseDTO
    {
        public ErpResponseDTO()
        {

        }

        /// <summary>
        /// Leaves ErrorCode at 0 and Message at null.
        /// </summary>
        public ErpResponseDTO(T value) : base(true)
        {
            this.Value = value;
        }

        public ErpResponseDTO(ErrorCode errorCode, string message) : base((int)errorCode, message)
        {
        }

        public ErpResponseDTO(int errorCode, string message) : base(errorCode, message)
        {
        }

        public T Value { get; set; }
    }

    public class ErpResponseDTO
    {
        public ErpResponseDTO()
        {

        }

        public ErpResponseDTO(bool success)
        {
            this.Success = success;
        }

        public ErpResponseDTO(bool success, string message) : this(success)
        {
            this.Message = message;
        }

        public ErpResponseDTO(int errorCode) : this(false)
        {
            this.ErrorCode = errorCode;
        }

        public ErpResponseDTO(ErrorCode errorCode) : this((int)errorCode)
        {
        }

        public ErpResponseDTO(int errorCode, string message) : this(errorCode)
        {
            this.Message = message;
        }

        /// <summary>
        /// Worked chain: (ErrorCode, message) casts the code to int and calls (int, message). That
        /// calls (int), which calls (false), so Success ends false. ErrorCode and then Message are
        /// set on the way back.
        /// </summary>
        public ErpResponseDTO(ErrorCode errorCode, string message) : this((int)errorCode, message)
        {
        }

        public bool Success { get; set; }

        public int ErrorCode { get; set; }
       
        public string Message { get; set; }
    }
}
