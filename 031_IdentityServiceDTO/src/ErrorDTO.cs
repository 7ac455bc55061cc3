/*
 * Describes one error by an ErrorCode, a message and the name of the property it concerns. Each
 * constructor sets one subset of these, and the rest stay at Unknown or null.
 */
namespace IdentityService.DTO
{
    public class ErrorDTO
    {
        /// <summary>
        /// Leaves Code at Unknown (0) and both strings null.
        /// </summary>
        public ErrorDTO()
        {
            
        }

        public ErrorDTO(Enums.ErrorCode code)
        {
            Code = code;
        }

        public ErrorDTO(Enums.ErrorCode code, string message)
        {
            Code = code;
            Message = message;
        }

        /// <summary>
        /// Property-level error without a code, so Code stays Unknown.
        /// </summary>
        public ErrorDTO(string propertyName, string message)
        {
            PropertyName = propertyName;
            Message = message;
        }

        public ErrorDTO(Enums.ErrorCode code, string propertyName, string message)
        {
            Code = code;
            PropertyName = propertyName;
            Message = message;
        }

        /// <summary>
        /// All three properties are virtual, so a subclass can override how they are stored or
        /// read.
        /// </summary>
        public virtual Enums.ErrorCode Code { get; set; }
        public virtual string Message { get; set; }
        public virtual string PropertyName { get; set; }
    }
}
