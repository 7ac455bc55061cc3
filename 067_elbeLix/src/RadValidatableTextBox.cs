/*
 * Text box that checks its text as a list of entries separated by SplitCharacter, against the
 * chosen ValidateType, and recolors itself while typing. IsValidString trims the text, splits it,
 * strips each IgnoredCharacters string from every entry and hands the entries to one checker. The
 * checkers share the public invalid property: the phone and website checkers store each entry's
 * match result there, and the e-mail checker uses it as a flag that DomainMapper raises when
 * domain conversion fails. IsInputValid adds the CanNullable rule that blank text passes.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.WinControls.UI;

namespace elbeLix {
	public partial class RadValidatableTextBox : RadTextBoxControl {
		private string[] _IgnoredCharacters = new string[] { };

		#region ctor & dtor
		public RadValidatableTextBox()
			: base() {
			InitializeComponent();
			// These defaults match the Description attributes: no validation, ';' as separator,
			// white on red for invalid text, and blank text allowed.
			this.ValidateType = RadValidatableTextBoxType.None;
			this.SplitCharacter = ';';
			this.InvalidBackgroundColor = Color.Red;
			this.InvalidForeColor = Color.White;
			this.CanNullable = true;
		}
		#endregion

		#region Properties

		public bool IsInputValid {
			get {
				if (this.CanNullable && string.IsNullOrWhiteSpace(this.Text)) {
					return true;
				}
				return this.IsValidString(this.Text);
			}
		}

		[System.ComponentModel.Category("Validate")]
		[System.ComponentModel.Description("Can value nullable?")]
		public bool CanNullable { get; set; }

		[System.ComponentModel.Category("Validate")]
		[System.ComponentModel.Description("Validate Type.")]
		public RadValidatableTextBoxType ValidateType { get; set; }

		[System.ComponentModel.Category("Validate")]
		[System.ComponentModel.Description("Default split character: ';'")]
		public char SplitCharacter { get; set; }

		[System.ComponentModel.Category("Validate")]
		[System.ComponentModel.Description("Default Ignored characters is null.")]
		public string[] IgnoredCharacters {
			get { return _IgnoredCharacters; }
			set {
				// The check uses SplitCharacter as it is at assignment; changing SplitCharacter
				// later does not re-check the stored entries.
				if (value.Any(p => p.Contains(this.SplitCharacter))) {
					throw new Exception("Cannot be set like SplitCharacter!");
				}
				_IgnoredCharacters = value;
			}
		}

		[System.ComponentModel.Category("Validate")]
		[System.ComponentModel.Description("Default invalid background color is red.")]
		public Color InvalidBackgroundColor { get; set; }

		[System.ComponentModel.Category("Validate")]
		[System.ComponentModel.Description("Default invalid fore color is white.")]
		public Color InvalidForeColor { get; set; }
		#endregion

		#region Event handler
		protected override void OnTextChanged(EventArgs e) {
			bool flag = true;
			flag = this.IsValidString(this.Text);
			// This uses IsValidString, not IsInputValid, so CanNullable has no effect here. Empty
			// text always gets the normal colors, but whitespace-only text is not empty and is
			// colored as invalid whenever IsValidString rejects it.
			if (!flag && !string.IsNullOrEmpty(this.Text)) {
				this.TextBoxElement.BackColor = this.InvalidBackgroundColor;
				this.TextBoxElement.ForeColor = this.InvalidForeColor;
			} else {
				this.TextBoxElement.BackColor = System.Drawing.Color.White;
				this.TextBoxElement.ForeColor = System.Drawing.Color.Black;
			}
			base.OnTextChanged(e);
		}
		#endregion

		#region Utility
		/// <summary>
		/// Each whole entry must be a domain-like address with an optional scheme; the loop stops
		/// at the first entry that fails.
		/// </summary>
		private bool IsWebSite(string[] URLs) {
			foreach (var url in URLs) {
				string RegexPattern = @"^((http|https|ftp|)\://)?[a-zA-Z0-9\-\.]+\.[a-zA-Z](:[a-zA-Z0-9]*)?/?([a-zA-Z0-9\-\._\?\,\'/\\\+&amp;%\$#\=~])*[^\.\,\)\(\s]$";

				Regex r = new Regex(RegexPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

				// Each result overwrites invalid, so the method returns the first failing entry's
				// result or, if all entries pass, the last one's. Split always yields at least one
				// entry, so the loop runs at least once.
				invalid = r.IsMatch(url);
				if (!invalid)
					break;
			}

			return invalid;
		}

		/// <summary>
		/// Stops at the first entry that fails, so every number must be valid for the whole
		/// text to pass.
		/// </summary>
		private bool IsPhoneNumber(string[] numbers) {
			foreach (var item in numbers) {
				invalid = System.Text.RegularExpressions.Regex.Match(item, @"^\+?(\d[\d-. ]+)?(\([\d-. ]+\))?[\d-. ]+\d$", RegexOptions.IgnoreCase).Success;
				if (!invalid) {
					break;
				}
			}
			return invalid;
		}

		private bool IsValidString(string str) {
			bool flag = false;

			string[] strArrays = str.Trim().Split(this.SplitCharacter);

			for (int i = 0; i < strArrays.Length; i++) {
				foreach (var ignoreKey in this.IgnoredCharacters) {
					strArrays[i] = strArrays[i].Replace(ignoreKey, "");
				}
			}

			switch (this.ValidateType) {
				// With no validation type, any non-blank text is valid; blank text is left to
				// CanNullable.
				case RadValidatableTextBoxType.None:
					flag = !string.IsNullOrWhiteSpace(str);
					break;
				case RadValidatableTextBoxType.Email:
					flag = this.IsValidEmail(strArrays);
					break;
				case RadValidatableTextBoxType.Phone:
					flag = this.IsPhoneNumber(strArrays);
					break;
				case RadValidatableTextBoxType.Website:
					flag = this.IsWebSite(strArrays);
					break;
			}
			return flag;
		}

		public bool invalid { get; private set; }

		private bool IsValidEmail(string[] emailaddresses) {
			foreach (var emailaddress in emailaddresses) {
				bool flag = true;
				string str = emailaddress.Trim();
				// invalid is reset for each entry so that a conversion failure in an earlier entry
				// does not carry over.
				invalid = false;

				// Invoke Domain mapper.
				try {
					// The pattern matches from the first '@' to the end, so DomainMapper gets
					// everything after it; a timeout fails the entry.
					str = Regex.Replace(str, @"(@)(.+)$", DomainMapper, RegexOptions.None, TimeSpan.FromMilliseconds(200));
				} catch (RegexMatchTimeoutException exception) {
					flag = false;
				}

				if (invalid) {
					flag = false;
				} else {
					// Accepts a quoted or dotted local part, then either a bracketed IPv4 literal
					// or dotted labels whose last label is 2 to 24 characters and starts and ends
					// with a letter or digit.
					string MatchEmailPattern = @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z_]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z_])@))"
						+ @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$";

					try {
						flag = Regex.IsMatch(str, MatchEmailPattern, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
					} catch (RegexMatchTimeoutException exception) {
						flag = false;
					}
				}

				if (flag) {
					continue;
				}

				// Returns false at the first failing entry; reaching the end means every entry
				// passed.
				return flag;
			}

			return true;
		}

		private string DomainMapper(Match match) {
			IdnMapping idnMapping = new IdnMapping();

			string domainName = match.Groups[2].Value;
			try {
				domainName = idnMapping.GetAscii(domainName);
			} catch (ArgumentException exception) {
				invalid = true;
			}
			// On failure the domain comes back unconverted, and only the invalid flag marks the
			// entry as failed.
			return match.Groups[1].Value + domainName;
		}
		#endregion
	}
}
