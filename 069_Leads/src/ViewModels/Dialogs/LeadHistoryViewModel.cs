/*
 * Presents one lead's change history in a modal dialog. Show applies the theme and stores the
 * lead, awaits GetHistory, and only then opens the window through the window manager. GetHistory
 * keeps the full list in allHistory, derives the filter choices from it and fills the bound
 * History collection. FilterHistory rebuilds History from allHistory, so filtering never loses
 * entries.
 */
using Caliburn.Micro;
using WPFDialogs.Interfaces;
using Telerik.Windows.Controls;
using Leads.Interfaces.Services;
using Leads.Presentation;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WPFDialogs.DialogResults;

namespace Leads.ViewModels.Dialogs
{
    public class LeadHistoryViewModel : Screen
	{
		#region Properties
		
		private readonly IWindowManager windowManager;
		private readonly ILeadService service;
		private readonly IDialogHandler dialogHandler;

		public string Title { get; set; }
		/// <summary>
		/// Setting a non-null theme also recomputes ThemeColor; setting null keeps the previous
		/// color.
		/// </summary>
		private Theme telerikTheme = null;
		public virtual Theme TelerikTheme
		{
			get
			{
				return telerikTheme;
			}
			set
			{
				if (telerikTheme == value)
				{
					return;
				}

				telerikTheme = value;
				
				if (value != null) 
				{
					ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
				}

				NotifyOfPropertyChange(() => TelerikTheme);
			}
		}

		/// <summary>
		/// Starts from the helper's color for an empty theme name until a theme is assigned.
		/// </summary>
		private string themeColor = WpfControls.WpfHelperMethods.GetLabelColor("");
		public string ThemeColor
		{
			get
			{
				return themeColor;
			}
			set
			{
				if (themeColor == value)
				{
					return;
				}

				themeColor = value;
				NotifyOfPropertyChange(() => ThemeColor);
			}
		}

		/// <summary>
		/// Optional view hook; TranslateNow does nothing while it is unset.
		/// </summary>
		public WpfControls.Layout.ITranslateView TranslateView { get; set; }

		private bool showBusyIndicator = false;
		public bool ShowBusyIndicator
		{
			get
			{
				return showBusyIndicator;
			}
			set
			{
				if (showBusyIndicator == value)
				{
					return;
				}

				showBusyIndicator = value;
				NotifyOfPropertyChange(() => ShowBusyIndicator);
			}
		}

		/// <summary>
		/// Must be set before GetHistory runs, because its operator id and id are dereferenced
		/// there; Show sets it first.
		/// </summary>
		private Lead Lead;
		private bool filterEnabled;
		private string filter;
		private List<string> filterEntries;
		/// <summary>
		/// Unfiltered copy that FilterHistory always starts from.
		/// </summary>
		private List<LeadHistory> allHistory = new List<LeadHistory>();
		private ObservableCollection<LeadHistory> history = new ObservableCollection<LeadHistory>();

		public bool FilterEnabled
		{
			get
			{
				return this.filterEnabled;
			}
			set
			{
				if (this.filterEnabled == value)
				{
					return;
				}

				this.filterEnabled = value;
				NotifyOfPropertyChange(() => FilterEnabled);
			}
		}

		public string Filter
		{
			get
			{
				return this.filter;
			}
			set
			{
				if (this.filter == value)
				{
					return;
				}

				this.filter = value;
				NotifyOfPropertyChange(() => Filter);
			}
		}

		public List<string> FilterEntries
		{
			get
			{
				return this.filterEntries;
			}
			set
			{
				if (this.filterEntries == value)
				{
					return;
				}

				this.filterEntries = value;
				NotifyOfPropertyChange(() => FilterEntries);
			}
		}

		public ObservableCollection<LeadHistory> History
		{
			get
			{
				return this.history;
			}
			set
			{
				if (this.history == value)
				{
					return;
				}

				this.history = value;
				NotifyOfPropertyChange(() => History);
			}
		}
		#endregion
		
		#region Constructor

		public LeadHistoryViewModel
		(
			IWindowManager windowManager,
			ILeadService service,
			IDialogHandler dialogHandler
		)
		{
			this.windowManager = windowManager;
			this.service = service;
			this.dialogHandler = dialogHandler;
		}

		#endregion
		
		#region Methods

		/// <summary>
		/// Loads the history for the stored lead; on a failed response it shows the errors and
		/// leaves the previous lists untouched.
		/// </summary>
		public async Task GetHistory()
		{
			try
			{
				// The finally block clears the busy flag on success, on the early error return and
				// on exceptions alike.
				ShowBusyIndicator = true;
				var response = await service.GetLeadHistories(Lead.WLOperatorId, Lead.Id);

				if (!response.Success)
				{
					dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load History"), response.Errors);
					return;
				}

				// Each distinct Property name becomes one filter choice.
				FilterEntries = response.Data.Select(x => x.Property).Distinct().ToList();
				allHistory = response.Data;
				History = new ObservableCollection<LeadHistory>(response.Data);
				// Assigned to the backing fields, so these bypass the setters and raise no change
				// notifications.
				this.filter = null;
				this.filterEnabled = true;
			}
			finally
			{
				ShowBusyIndicator = false;
			}
		}

		/// <summary>
		/// Replaces History with a new collection instead of editing it in place.
		/// </summary>
		public void FilterHistory()
		{
			// A null, empty or whitespace filter shows every entry.
			if (string.IsNullOrWhiteSpace(Filter))
			{
				History = new ObservableCollection<LeadHistory>(allHistory);
				return;
			}

			// Exact, case-sensitive match: a filter of "Status" keeps only entries whose Property
			// equals "Status".
			var filtered = allHistory.Where(x => x.Property == Filter).ToList();
			History = new ObservableCollection<LeadHistory>(filtered);
		}
		
		public void TranslateNow()
		{
			if (this.TranslateView is null)
			{
				return;
			}

			this.TranslateView.TranslateNow();
		}

		/// <summary>
		/// Returns Cancel in every case, whatever the user does in the window.
		/// </summary>
		public async Task<DialogResult> Show(Lead Lead, Theme telerikTheme, string title = null)
		{
			dynamic settings = new System.Dynamic.ExpandoObject();

			settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
			settings.ShowInTaskbar = true;
			settings.WindowState = System.Windows.WindowState.Normal;
			settings.ResizeMode = System.Windows.ResizeMode.NoResize;
			settings.MinWidth = 300;
			settings.Title = $"{Translations.Translation.GetTranslation("Lead")} : {Lead.ExternalId}";

			this.TelerikTheme = telerikTheme;

			this.Lead = Lead;
			// Awaited before the window opens, so the dialog still opens after a failed load, with
			// an empty or earlier list.
			await GetHistory();
			
			// The result of ShowDialog is not used.
			this.windowManager.ShowDialog(this, null, settings);

			return new DialogResult(System.Windows.Forms.DialogResult.Cancel);
		}

		#endregion
	}
}
