namespace jalvoTra.Voicemail
{
    /// <summary>
    /// Outcome of one voicemail web API call: the HTTP status code as text and its reason phrase.
    /// </summary>
    public class OperationResult
    {
        public bool Success { get; set; }
        public string Code { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Outcome of a call that also returns data; Result stays at its default when the call failed.
    /// </summary>
    public class OperationResult<T> : OperationResult
    {
        public T Result { get; set; }
    }
}
