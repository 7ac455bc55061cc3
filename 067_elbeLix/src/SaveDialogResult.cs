/*
 * Holds a dialog outcome; by default it has no value, is not confirmed, and is saved as new.
 */
namespace elbeLix {
	public class SaveDialogResult {
		public object Value = null;
		public bool OKPressed = false;
		public bool AsNewItem = true;
	}
}
