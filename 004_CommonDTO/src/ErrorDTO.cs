/*
 * Describes a single error by numeric code, message and, optionally, the property it concerns; the
 * constructors chain so that each sets the same fields.
 */
using System;

namespace CommonDTO
{
    public class ErrorDTO {
        public virtual int ErrorCode { get; set; }
        public virtual string Message { get; set; }
        public virtual string PropertyName { get; set; }

        [Obsolete]
        public int Code => ErrorCode;

        public ErrorDTO() {
        }

        /// <summary>
        /// Message becomes an empty string, not null.
        /// </summary>
        public ErrorDTO(int errorCode) : this(errorCode, "") {
        }

        public ErrorDTO(int errorCode, string message) {
            ErrorCode = errorCode;
            Message = message;
        }

        public ErrorDTO(int errorCode, string message, string propertyName) : this(errorCode, message) {
            PropertyName = propertyName;
        }
    }
}
