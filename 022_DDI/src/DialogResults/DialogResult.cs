/*
 * Pairs a Windows Forms dialog response with an optional typed payload. The setters are protected,
 * so values are fixed by the constructor or a subclass.
 */
using System.Windows.Forms;

namespace DDI.DialogResults
{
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

	public class DialogResult
	{
		public DialogResult(System.Windows.Forms.DialogResult response)
		{
			Response = response;
		}

		public System.Windows.Forms.DialogResult Response { get; protected set; }
	}

}
