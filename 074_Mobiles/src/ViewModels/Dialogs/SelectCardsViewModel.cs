/*
 * Shows a modal dialog that lists mobile cards as checkboxes and returns the checked cards along
 * with the button the user pressed. Show sets CardText first, then replaces Cards, whose setter
 * rebuilds CheckBoxItems with that text, and opens the window through the window manager. Ok and
 * Cancel record a response and close the window, and the checked items are collected after it
 * returns.
 */
using Caliburn.Micro;
using Mobiles.Contracts.DTOs;
using Mobiles.Dialogs.DialogResults;
using Mobiles.Dialogs.PresentationClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;

namespace Mobiles.ViewModels.Dialogs
{
    public class SelectCardsViewModel : Screen
    {
        private readonly IWindowManager _windowManager;

        public Theme TelerikTheme => StyleManager.ApplicationTheme;

        private System.Windows.Forms.DialogResult _response;
        /// <summary>
        /// A single result object is reused, so each call to Show overwrites its SelectedCards.
        /// </summary>
        private SelectCardsResult _data;
        private string _imagePath = @"pack://application:,,,/Mobiles;component/Dialogs/Images/";
        public string Title { get; set; }
        public Func<MobileCardDTO, string> CardText { get; set; }
        public ObservableCollection<CheckBoxItem<MobileCardDTO>> CheckBoxItems { get; set; }

        /// <summary>
        /// Items are rebuilt from scratch, so any previous check states are lost whenever Cards is
        /// replaced.
        /// </summary>
        private void UpdateCheckBoxItems()
        {
            CheckBoxItems.Clear();
            foreach (var card in Cards)
            {
                CheckBoxItems.Add(new CheckBoxItem<MobileCardDTO>(card, CardText));
            }
            NotifyOfPropertyChange(() => CheckBoxItems);
        }

        private ObservableCollection<MobileCardDTO> _cards = new ObservableCollection<MobileCardDTO>();

        public ObservableCollection<MobileCardDTO> Cards
        {
            get => _cards;
            set
            {
                // Only a new collection reference triggers a rebuild, so adding or removing cards
                // in the existing collection does not update CheckBoxItems.
                if (_cards == value) return;
                _cards = value;
                UpdateCheckBoxItems();
                NotifyOfPropertyChange(() => Cards);
            }
        }

        public SelectCardsViewModel(IWindowManager windowManager)
        {
            _windowManager = windowManager;
            _data = new SelectCardsResult();
            CheckBoxItems = new ObservableCollection<CheckBoxItem<MobileCardDTO>>();
            Title = "Select Cards";
            CardText = c => c.ICC;
        }

        public void Ok()
        {
            _response = System.Windows.Forms.DialogResult.OK;

            TryClose(true);
        }

        public void Cancel()
        {
            _response = System.Windows.Forms.DialogResult.Cancel;

            TryClose(false);
        }

        public DialogResult<SelectCardsResult> Show(IEnumerable<MobileCardDTO> cards, string title = null, Func<MobileCardDTO, string> cardText = null)
        {
            if (cardText != null)
            {
                // Passing null keeps whatever delegate is already set, possibly one from an
                // earlier call.
                CardText = cardText;
            }
            Cards = new ObservableCollection<MobileCardDTO>(cards);
            // Starting from Cancel means that closing the window without pressing Ok reports
            // Cancel.
            _response = System.Windows.Forms.DialogResult.Cancel;
            dynamic settings = new ExpandoObject();
            settings.MinWidth = 200;
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title ?? Title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.Icon = new BitmapImage(new Uri(_imagePath + "Phone_16x.png"));
            // The returned value is ignored, and the outcome is taken from _response instead.
            var result = _windowManager.ShowDialog(this, null, settings);

            // This runs whichever way the dialog closed, so the checked cards are returned even on
            // Cancel.
            _data.SelectedCards = CheckBoxItems.Where(c => c.IsChecked).Select(c => c.Item).ToList();

            return new DialogResult<SelectCardsResult>(_response, _data);
        }
    }
}
