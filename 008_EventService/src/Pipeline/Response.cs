namespace EventService.Pipeline
{
    /// <summary>
    /// Common responses for message processors.
    /// </summary>
    public class Response {
        /// <summary> If true, this message has been processed successfully but the pipeline needs other Micro-Services to complete the process.<br/>
        /// Recommended to wait with <see langword="true"/> until the message is processed by another Micro-Service. </summary>
        public bool Success { get; }
        /// <summary> If true, this message could not be processed right now. Trying again later could solve the issue.<br/>
        /// Use judiciously as this can jam the queue.</summary>
        public bool Retry { get; set; }

        /// <summary>
        /// Message indicating the response from the processor.
        /// </summary>
        /// <param name="success">Indicates that the processing was successful.<br/>
        /// But that the pipeline needs other Micro-Services to complete the process.<br/>
        /// Recommended to use <see langword="false"/>, unless this Micro-Service is the last in the pipeline for the message type.</param>
        public Response(bool success = false){
            // Retry is not set here; assign it to request a later retry.
            Success = success;
        }
    }

    /// <summary>
    /// Common responses for message processors.<br/>
    /// This variant will continue publishing the message.
    /// </summary>
    /// <typeparam name="R">Result type, event to be published.</typeparam>
    public class Response<R> : Response {
        /// <summary> Resulting event from the processor. </summary>
        public R Result { get; }
        /// <summary> Indicates if the processor should publish the resulting event or not.<br/>
        /// If this is true, the processor should not set the <see cref="Response.Success"/> to true. </summary>
        public bool Continue { get; set; }

        /// <summary>
        /// Message indicating the response from the processor.
        /// </summary>
        /// <param name="result"></param>
        public Response(R result) : base(true) {
            // Sets both Success and Continue to true, contrary to the Continue summary. The
            // dispatcher only checks Continue.
            Result = result;
            Continue = true;
        }

        /// <summary>
        /// Message indicating the response from the processor.
        /// </summary>
        /// <param name="success">Indicates that the processing was successful.<br/>
        /// But that the pipeline needs other Micro-Services to complete the process.<br/>
        /// Recommended to use <see langword="false"/>, unless this Micro-Service is the last in the pipeline for the message type.</param>
        public Response(bool success = false) : base(success) {
            // No result, so the dispatcher publishes nothing.
            Continue = false;
        }
    }
}
