/*
 * Extends a text box with a "..." button docked to the right of the text area, and reports clicks
 * through OnButtonClicked, passing the control itself. CreateChildItems moves the built-in text
 * item out of TextBoxElement into a new DockLayoutPanel beside the button container, then adds
 * that panel back to TextBoxElement.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.UI;

namespace elbeLix {
	public class RadTextBoxWithButton : RadTextBox {
		public event Action<RadTextBoxWithButton> OnButtonClicked;

		protected override void CreateChildItems(RadElement parent) {
			base.CreateChildItems(parent);

			var button = new RadButtonElement();
			button.Click += button_Click;
			button.Padding = new Padding(0, 0, 0, -2);
			button.Margin = new Padding(0, 0, 0, 0);
			button.Text = "...";

			// Create the actual layout for the control
			var buttonContainer = new StackLayoutElement();
			buttonContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			buttonContainer.Margin = new Padding(1, 0, 1, 0);
			buttonContainer.Children.Add(button);

			var textBoxItem = this.TextBoxElement.TextBoxItem;
			// The text item is detached first so that it sits only inside the new dock panel.
			this.TextBoxElement.Children.Remove(textBoxItem);

			DockLayoutPanel root = new DockLayoutPanel();
			root.Children.Add(buttonContainer);
			root.Children.Add(textBoxItem);

			DockLayoutPanel.SetDock(textBoxItem, Telerik.WinControls.Layouts.Dock.Left);
			DockLayoutPanel.SetDock(buttonContainer, Telerik.WinControls.Layouts.Dock.Right);


			this.TextBoxElement.Children.Add(root);
		}

		private void button_Click(object sender, EventArgs e) {
			// The event is null when nothing has subscribed, and the click is then ignored.
			if (OnButtonClicked != null)
				OnButtonClicked(this);
		}

	}
}
