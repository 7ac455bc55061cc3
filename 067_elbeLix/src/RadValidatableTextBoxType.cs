namespace elbeLix {
	/// <summary>
	/// What a RadValidatableTextBox checks its entries against.
	/// </summary>
	public enum RadValidatableTextBoxType {
		None,
		Email,
		Phone,
		Website
	}
}
