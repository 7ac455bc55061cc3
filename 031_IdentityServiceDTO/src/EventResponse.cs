/*
 * Outcome of an event operation as a success flag and an optional error message.
 */
namespace IdentityService.DTO
{
    public class EventResponse
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Passing a message always marks failure: new EventResponse("x") gives Success false and
        /// ErrorMessage "x".
        /// </summary>
        public EventResponse(string errorMessage)
        {
            Success = false;
            ErrorMessage = errorMessage;
        }

        public EventResponse(bool success)
        {
            Success = success;
        }

        /// <summary>
        /// Leaves Success false and ErrorMessage null.
        /// </summary>
        public EventResponse()
        {
        }
    }
}
