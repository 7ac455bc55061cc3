    /*
     * Shows a modal list of mobiles with a checkbox each and returns the checked ones along with
     * how the dialog was closed. Show saves the checkbox options and then assigns Mobiles, which
     * rebuilds CheckBoxItems from those options. It then resets the response and the result list
     * and blocks in the window manager's ShowDialog. Ok gathers the checked items before closing,
     * while Cancel closes without gathering any.
     */
    using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using System.Windows.Forms;
using Mobiles.Dialogs.PresentationClasses;
using Mobiles.Dialogs.DialogResults;
using Mobiles.Contracts.DTOs;

namespace Mobiles.ViewModels.Dialogs
{
	public class ListMobilesViewModel : Caliburn.Micro.Screen
	{
		private readonly IWindowManager _windowManager;

		private DialogResult _response;
		
		private List<MobileDTO> _data;

		private bool _combosVisible;
		private bool _combosEnabled;
		private bool _combosDefaultValue;
		private string _imagePath = @"pack://application:,,,/Mobiles;component/Dialogs/Images/";

        #region FormControls
        private string _text = "";
		private ObservableCollection<MobileDTO> _mobiles = new ObservableCollection<MobileDTO>();
		#endregion

		public ListMobilesViewModel(IWindowManager windowManager)
		{
			_windowManager = windowManager;
			_data = new List<MobileDTO>();
			CheckBoxItems = new ObservableCollection<CheckBoxItem<MobileDTO>>();
			MobileText = (m) => m.MobileNumber;
		}

		#region Properties
		public Telerik.Windows.Controls.Theme TelerikTheme
		{
			get
			{
				return StyleManager.ApplicationTheme;
			}
		}
		public string Title { get; set; }
		public Func<MobileDTO, string> MobileText { get; set; }
		public string Text
		{
			get
			{
				return this._text;
			}
			set
			{
				if (this._text != value)
				{
					this._text = value;
					NotifyOfPropertyChange(() => this.Text);
				}
			}
		}
		public ObservableCollection<CheckBoxItem<MobileDTO>> CheckBoxItems { get; set; }
		/// <summary>
		/// Each call discards the existing items and their check states, so changes to the checkbox
		/// fields only take effect when Mobiles is set again.
		/// </summary>
		private void UpdateCheckBoxItems()
		{
			CheckBoxItems.Clear();
			foreach (var mobile in this.Mobiles)
			{
				CheckBoxItem<MobileDTO> aux = new CheckBoxItem<MobileDTO>(mobile, MobileText);
				aux.IsEnabled = _combosEnabled;
				aux.IsChecked = _combosDefaultValue;
				if(_combosVisible)
				{
					aux.IsVisible = Visibility.Visible;
				}
				else
				{
					// Hidden keeps the checkbox's layout space, so rows stay aligned whether or
					// not checkboxes show.
					aux.IsVisible = Visibility.Hidden;
				}
				CheckBoxItems.Add(aux);
			}
			NotifyOfPropertyChange(() => this.CheckBoxItems);
		}
		public ObservableCollection<MobileDTO> Mobiles
		{
			get
			{
				return this._mobiles;
			}
			set
			{
				// The comparison is by reference, so reassigning the same collection skips the
				// rebuild; Show always passes a new collection.
				if (this._mobiles != value)
				{
					this._mobiles = value;
					UpdateCheckBoxItems();
					NotifyOfPropertyChange(() => this.Mobiles);
				}
			}
		}
		#endregion

		public void Ok()
		{
			foreach (var item in CheckBoxItems)
			{
				if (item.IsChecked)
				{
					// Items are appended to the list that Show replaced just before opening, so
					// results from earlier calls do not carry over.
					_data.Add(item.Item);
				}
			}
			_response = DialogResult.Yes;
			TryClose(true);
		}

		public void Cancel()
		{
			_response = DialogResult.No;
			TryClose(false);
		}

		public DialogResult<List<MobileDTO>> Show(IEnumerable<MobileDTO> mobiles, string title = null, string text = "", bool visibleCombos = false, bool combosEnabled = false, bool defaultCheckValue = true, Func<MobileDTO, string> mobileText = null)
		{
			Text = text;
			_combosVisible = visibleCombos;
			_combosEnabled = combosEnabled;
			_combosDefaultValue = defaultCheckValue;
			if(mobileText != null)
			{
				MobileText = mobileText;
			}
			this.Mobiles = new ObservableCollection<MobileDTO>(mobiles);
			
			// This stays the response if the window closes without Ok or Cancel, for example from
			// the title bar.
			_response = DialogResult.Cancel;
			_data = new List<MobileDTO>();

			dynamic settings = new System.Dynamic.ExpandoObject();
			settings.MinWidth = 200;
			settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
			settings.ShowInTaskbar = true;
			// A null title falls back to the Title property.
			settings.Title = (title != null) ? title : this.Title;
			settings.Text = (text != null) ? text : this.Text;
			settings.WindowState = WindowState.Normal;
			settings.ResizeMode = ResizeMode.NoResize;
			settings.Icon = new System.Windows.Media.Imaging.BitmapImage(new Uri(_imagePath + "Phone_16x.png"));

			// The returned value is not used; the outcome comes from _response and _data, which Ok
			// or Cancel set.
			var result = _windowManager.ShowDialog(this, null, settings);

			return new DialogResult<List<MobileDTO>>(_response, _data);
		}
	}
}
