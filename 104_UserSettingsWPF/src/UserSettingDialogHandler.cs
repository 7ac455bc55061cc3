/*
 * Opens the edit dialogs for setting keys, user setting groups and group links. Each method builds
 * a new detail view model around the shared window manager, hands it the value, title and theme,
 * and returns its DialogResult unchanged. The link dialog also gets the group and setting key
 * lists it offers for selection.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using UserSettingsWPF.Interfaces;
using UserSettingsWPF.Presentations;
using UserSettingsWPF.ViewModels;
using WPFDialogs.DialogResults;

namespace UserSettingsWPF
{
	public class UserSettingDialogHandler : IUserSettingDialogHandler
	{
		/// <summary>
		/// Set once in the constructor and passed to every dialog view model; it is the only state
		/// this class holds.
		/// </summary>
		private readonly IWindowManager windowManager;

		public UserSettingDialogHandler(IWindowManager windowManager)
		{
			this.windowManager = windowManager;
		}

		public DialogResult<SettingKey> ShowEditSettingKey(SettingKey value, string title, Theme theme)
		{

			var viewModel = new SettingKeyDetailViewModel(windowManager);
			DialogResult<SettingKey> result = viewModel.Show(value,title,theme);

			return result;
		}
		public DialogResult<UserSettingGroup> ShowEditUserSettingGroup(UserSettingGroup value, string title, Theme theme)
		{

			var viewModel = new UserSettingGroupDetailViewModel(windowManager);
			DialogResult<UserSettingGroup> result = viewModel.Show(value, title, theme);

			return result;
		}
		public DialogResult<UserSettingGroupLink> ShowEditUserSettingGroupLink(UserSettingGroupLink value, List<UserSettingGroup> groups, List<SettingKey> settingKeys, string title, Theme theme)
		{

			var viewModel = new UserSettingGroupLinkDetailViewModel(windowManager);
			DialogResult<UserSettingGroupLink> result = viewModel.Show(value, groups, settingKeys, title, theme);

			return result;
		}


	}
}
