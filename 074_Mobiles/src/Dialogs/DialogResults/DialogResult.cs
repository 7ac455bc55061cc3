namespace Mobiles.Dialogs.DialogResults
{
    /// <summary>
    /// What a closed dialog hands back: the button the user closed it with and the data.
    /// </summary>
    public class DialogResult<TData>
    {
        public DialogResult(System.Windows.Forms.DialogResult response, TData data)
        {
            Response = response;
            Data = data;
        }

        public System.Windows.Forms.DialogResult Response { get; protected set; }
        public TData Data { get; protected set; }
    }
}
