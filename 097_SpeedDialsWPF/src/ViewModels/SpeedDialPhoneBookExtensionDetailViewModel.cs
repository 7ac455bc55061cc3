/*
 * Runs a modal edit dialog for one phone book extension value. Show loads the value, the phone
 * book and SIP extension lists and the theme into notifying properties, builds the window settings
 * and OK/Cancel commands, clears response, then blocks in the window manager's ShowDialog. Ok or
 * Cancel stores a result that wraps the current SelectedConfigValue and closes the screen, and
 * Show returns that result once the dialog ends.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;
using WpfControls.Commands;
using SpeedDialsWPF.Presentations;
using System.Windows;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WpfControls.Layout;
using System.Windows.Controls;
using SIPExtensionSystem.Contracts.DTOs;
using Translations.WPF;
using WpfControls;

namespace SpeedDialsWPF.ViewModels
{
	public class SpeedDialPhoneBookExtensionDetailViewModel : Caliburn.Micro.Screen
	{

		private readonly IWindowManager windowManager;

		/// <summary>
		/// Set only by Ok and Cancel. Show reads it after the modal call returns.
		/// </summary>
		private DialogResult<SpeedDialPhoneBookExtension> response;

		private bool showBusyIndicator;

		private SpeedDialPhoneBookExtension selectedConfigValue;

		private List<SpeedDialPhoneBook> phoneBooks;

		private List<SIPExtensionSimpleDTO> sipExtensions;

		private SpeedDialPhoneBookExtensionListViewModel listViewModel;

		private Theme telerikTheme = null;

		/// <summary>
		/// Starts as the label color for an empty theme name, and is replaced when a non-null theme
		/// is assigned.
		/// </summary>
		private string themeColor = WpfHelperMethods.GetLabelColor("");

		private SimpleDelegateCommand cancelCommand;

		private SimpleDelegateCommand okCommand;

		private bool showButtons = false;
		/// <summary>
		/// Defaults to 130 here. Show raises it to 186 for the dialog layout.
		/// </summary>
		private int gridColumnOneWidth = 130;

		public SpeedDialPhoneBookExtensionDetailViewModel(IWindowManager windowManager)
		{
			this.windowManager = windowManager;
		}

		public ITranslateView TranslateView { get; set; }

		public bool ShowBusyIndicator
		{
			get { return showBusyIndicator; }
			set
			{
				if (showBusyIndicator == value) return;
				showBusyIndicator = value;
				NotifyOfPropertyChange(() => ShowBusyIndicator);
			}
		}

		public virtual Theme TelerikTheme
		{
			get
			{
				return this.telerikTheme;
			}
			set
			{
				if (object.ReferenceEquals(this.telerikTheme, value))
				{
					return;
				}
				this.telerikTheme = value;
				if (value != null)
				{
					// A null theme keeps the previous ThemeColor instead of resetting it.
					ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
				}
				base.NotifyOfPropertyChange(() => TelerikTheme);
			}
		}

		public SpeedDialPhoneBookExtension SelectedConfigValue
		{
			get { return selectedConfigValue; }
			set
			{
				if (selectedConfigValue == value) return;
				selectedConfigValue = value;
				NotifyOfPropertyChange(() => SelectedConfigValue);
			}
		}

		public List<SpeedDialPhoneBook> PhoneBooks
		{
			get { return phoneBooks; }
			set
			{
				// This is a reference comparison. Reassigning the same list after changing its
				// contents raises no change notification.
				if (phoneBooks == value) return;
				phoneBooks = value;
				NotifyOfPropertyChange(() => PhoneBooks);
			}
		}

		public List<SIPExtensionSimpleDTO> SIPExtensions
		{
			get { return sipExtensions; }
			set
			{
				if (sipExtensions == value) return;
				sipExtensions = value;
				NotifyOfPropertyChange(() => SIPExtensions);
			}
		}

		public string ThemeColor
		{
			get { return themeColor; }
			set
			{
				if (themeColor == value) return;
				themeColor = value;
				NotifyOfPropertyChange(() => ThemeColor);
			}
		}

		public SpeedDialPhoneBookExtensionListViewModel ListViewModel
		{
			get { return listViewModel; }
			set
			{
				if (listViewModel == value) return;
				// No change notification is raised, so a binding sees only the instance present
				// when it first reads this property.
				listViewModel = value;
			}
		}

		public bool ShowButtons
		{
			get
			{
				return showButtons;
			}
			set
			{
				if (value == showButtons)
					return;
				showButtons = value;
				NotifyOfPropertyChange(() => ShowButtons);
			}
		}

		public int GridColumnOneWidth
		{
			get
			{
				return gridColumnOneWidth;
			}
			set
			{
				if (value == gridColumnOneWidth)
					return;
				gridColumnOneWidth = value;
				NotifyOfPropertyChange(() => GridColumnOneWidth);
			}
		}

		/// <summary>
		/// These have no change notification. Show creates both commands before the window opens,
		/// so bindings read the finished instances.
		/// </summary>
		public SimpleDelegateCommand CancelCommand
		{
			get
			{
				return cancelCommand;
			}
		}

		public SimpleDelegateCommand OkCommand
		{
			get
			{
				return okCommand;
			}
		}

		public void Ok()
		{
			// Passes true as the window's dialog result. Cancel passes null.
			response = new DialogResult<SpeedDialPhoneBookExtension>(DialogResult.OK, SelectedConfigValue);
			TryClose(true);
		}

		public void Cancel()
		{
			// The result still carries the edited value, so callers must check the result code
			// rather than test for a value.
			response = new DialogResult<SpeedDialPhoneBookExtension>(DialogResult.Cancel, SelectedConfigValue);

			TryClose(null);
		}

		public void DisposeView()
		{
			// Records no response, so Show returns null unless Ok or Cancel ran first.
			SelectedConfigValue = null;
			TryClose(null);
		}

		public void TranslateNow()
		{
			// TranslateView must be assigned before this runs. Otherwise the call throws.
			TranslateView.TranslateNow();
		}

		public DialogResult<SpeedDialPhoneBookExtension> Show(SpeedDialPhoneBookExtension value, List<SpeedDialPhoneBook> phoneBooks,
			List<SIPExtensionSimpleDTO> sipExtensions,
			string title, Theme theme)
		{
			SelectedConfigValue = value;
			PhoneBooks = phoneBooks; 
			SIPExtensions = sipExtensions;
			ShowButtons = true;
			GridColumnOneWidth = 186;
			TelerikTheme = theme;
			// Runs after TelerikTheme, so this empty-name color replaces the one the theme setter
			// derived.
			ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor("");


			// Caliburn.Micro's window manager copies each of these properties onto the created
			// window by name.
			dynamic settings = new System.Dynamic.ExpandoObject();
			settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
			settings.ShowInTaskbar = true;
			settings.Title = title;

			settings.WindowState = WindowState.Normal;
			settings.ResizeMode = ResizeMode.NoResize;
			settings.MinWidth = 300;
			settings.MinHeight = 300;


			// The commands are rebuilt on every Show call.
			cancelCommand = new SimpleDelegateCommand(x => Cancel());
			okCommand = new SimpleDelegateCommand(x => Ok());



			response = null;
			this.windowManager.ShowDialog(this, null, settings);
			// response is cleared before the window opens. Closing the window from the title bar
			// returns null.
			return response;
		}
	}
}
