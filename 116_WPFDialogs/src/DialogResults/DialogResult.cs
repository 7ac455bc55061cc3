namespace WPFDialogs.DialogResults
{
    /// <summary>
    /// Provides a container for the results returned from a dialog.
    /// </summary>
    /// <typeparam name="TData">The type of the data.</typeparam>
    public class DialogResult<TData>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DialogResult{TData}"/> class.
        /// </summary>
        /// <param name="response">The modal response.</param>
        /// <param name="data">The data.</param>
        public DialogResult(
          System.Windows.Forms.DialogResult response,
          TData data)
        {
            // Response and Data can be set again only by derived classes.
            this.Response = response;
            this.Data = data;
        }

        /// <summary>
        /// Gets the modal response.
        /// </summary>
        public System.Windows.Forms.DialogResult Response { get; protected set; }

        /// <summary>
        /// Gets the data.
        /// </summary>
        public TData Data { get; protected set; }
    }

    /// <summary>
    /// Provides a container for the results returned from a dialog.
    /// </summary>
    public class DialogResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DialogResult"/> class.
        /// </summary>
        /// <param name="response">The modal response.</param>
        public DialogResult(System.Windows.Forms.DialogResult response)
        {
            this.Response = response;
        }

        /// <summary>
        /// Gets the modal response.
        /// </summary>
        public System.Windows.Forms.DialogResult Response { get; protected set; }
    }
}
