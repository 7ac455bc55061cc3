/*
 * A modal dialog model edits one OfferTypeConfig against a list of offer types. Show fills the
 * bound properties, builds the window settings and the Escape and Ctrl+S commands, then blocks in
 * the window manager's ShowDialog. Ok and Cancel store a response and close the window, and Show
 * returns whichever response was stored last. OfferTypeChanged keeps the config's type name in
 * step with its selected type id. Most setters ignore unchanged values and raise change
 * notifications so the view rebinds.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Caliburn.Micro;
using OfferSystem.Presentations;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using DialogResult = System.Windows.Forms.DialogResult;
using WpfControls;
using WpfControls.Commands;
using WpfControls.Layout;

namespace OfferSystem.ViewModels.Dialogs;

public class OfferTypeConfigDetailViewModel : Caliburn.Micro.Screen
{
   private readonly IEventAggregator eventHandler;
   private readonly IWindowManager windowManager;
   private DialogResult<OfferTypeConfig> response;
   private bool showBusyIndicator;
   private OfferTypeConfig selectedOfferTypeConfig;
   private OfferTypeConfigListViewModel listViewModel;
   private SimpleDelegateCommand cancelCommand;
   private SimpleDelegateCommand okCommand;
   private Theme telerikTheme = null;
   /// <summary>
   /// Starts as the label color for an empty theme name. Show sets the same value again after
   /// assigning the theme.
   /// </summary>
   private string themeColor = WpfHelperMethods.GetLabelColor("");
   private List<OfferType> offerTypes = new List<OfferType>();
   private int gridColumnOneWidth = 130;
   private bool showButtons = false;

   public OfferTypeConfigDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
   {
      eventHandler = eventAggregator;
      eventHandler.Subscribe(this);
      this.windowManager = windowManager;
   }

   #region Properties

   public ITranslateView TranslateView { get; set; }

   public bool ShowBusyIndicator
   {
      get => showBusyIndicator;
      set
      {
         if (showBusyIndicator == value) return;
         showBusyIndicator = value;
         NotifyOfPropertyChange(() => ShowBusyIndicator);
      }
   }

   public virtual Theme TelerikTheme
   {
      get => telerikTheme;
      set
      {
         if (ReferenceEquals(telerikTheme, value)) return;
         telerikTheme = value;
         // The color is derived only when a theme is given. Setting null keeps the previous color.
         if (value != null) ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
         NotifyOfPropertyChange(() => TelerikTheme);
      }
   }

   public string ThemeColor
   {
      get => themeColor;
      set
      {
         if (themeColor == value) return;
         themeColor = value;
         NotifyOfPropertyChange(() => ThemeColor);
      }
   }

   public OfferTypeConfig SelectedOfferTypeConfig
   {
      get => selectedOfferTypeConfig;
      set
      {
         if (ReferenceEquals(selectedOfferTypeConfig, value)) return;
         selectedOfferTypeConfig = value;
         NotifyOfPropertyChange(() => SelectedOfferTypeConfig);
      }
   }

   public List<OfferType> OfferTypes
   {
      get => offerTypes;
      set
      {
         if (ReferenceEquals(offerTypes, value)) return;
         offerTypes = value;
         NotifyOfPropertyChange(() => OfferTypes);
      }
   }

public OfferTypeConfigListViewModel ListViewModel
   {
      get => listViewModel;
      set
      {
         if (ReferenceEquals(listViewModel, value)) return;
         listViewModel = value;
      }
   }

public int GridColumnOneWidth
   {
      get => gridColumnOneWidth;
      set
      {
         if (value == gridColumnOneWidth) return;
         gridColumnOneWidth = value;
         NotifyOfPropertyChange(() => GridColumnOneWidth);
      }
   }

public bool ShowButtons
   {
      get => showButtons;
      set
      {
         if (value == showButtons) return;
         showButtons = value;
         NotifyOfPropertyChange(() => ShowButtons);
      }
   }
   #endregion

   #region Methods

   public void Ok()
   {
      // The response holds the same instance that was passed to Show, not a copy.
      response = new DialogResult<OfferTypeConfig>(DialogResult.OK, SelectedOfferTypeConfig);
      TryClose(true);
   }

   public void Cancel()
   {
      // Cancel also returns the instance the caller passed in, so any edits already made to it
      // remain. Callers must check the result code, not the object.
      response = new DialogResult<OfferTypeConfig>(DialogResult.Cancel, SelectedOfferTypeConfig);
      TryClose();
   }

   public void DisposeView()
   {
      // The field is cleared without a change notification, and the stored response is left as it
      // is. Show therefore still returns the Cancel result it built, which holds the original
      // reference.
      selectedOfferTypeConfig = null;
      TryClose();
   }

   public void TranslateNow()
   {
      // TranslateView is assigned from outside. Until then, this call does nothing.
      if (TranslateView == null) return;
      TranslateView.TranslateNow();
   }

   #endregion

   /// <summary>
   /// Both commands stay null until Show creates them, and each call to Show replaces them.
   /// </summary>
   public SimpleDelegateCommand CancelCommand => cancelCommand;

   public SimpleDelegateCommand OkCommand => okCommand;

   public DialogResult<OfferTypeConfig> Show(OfferTypeConfig value, List<OfferType> offerTypes, Theme telerikTheme, string title)
   {
      SelectedOfferTypeConfig = value;
      OfferTypes = offerTypes;
      ShowButtons = true;
      // These values replace the defaults of 130 and false that apply before Show is called.
      GridColumnOneWidth = 186;
      TelerikTheme = telerikTheme;
      // This runs after the TelerikTheme setter and overwrites any color derived from the theme,
      // so the dialog always uses the color for an empty theme name.
      ThemeColor = WpfHelperMethods.GetLabelColor("");
      // The window manager applies these settings as window properties. The width stays between
      // 300 and 600, the height is capped at 750, and resizing is off.
      dynamic settings = new ExpandoObject();
      settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
      settings.ShowInTaskbar = true;
      settings.Title = title;
      settings.WindowState = WindowState.Normal;
      settings.ResizeMode = ResizeMode.NoResize;
      settings.MinWidth = 300;
      settings.MaxWidth = 600;
      settings.MaxHeight = 750;
      cancelCommand = new SimpleDelegateCommand(x => Cancel())
      {
         GestureKey = Key.Escape
      };
      okCommand = new SimpleDelegateCommand(x => Ok())
      {
         GestureKey = Key.S,
         GestureModifier = ModifierKeys.Control
      };
      // ShowDialog blocks until the window closes, so response is read only after Ok or Cancel has
      // set it; closing any other way returns the Cancel result set here.
      response = new DialogResult<OfferTypeConfig>(DialogResult.Cancel, SelectedOfferTypeConfig);
      windowManager.ShowDialog(this, null, settings);
      return response;
   }

   public void OfferTypeChanged()
   {
      if (SelectedOfferTypeConfig == null) return;

      // For example, OfferTypeId 3 takes the Name of the first offer type whose Id is 3. If no
      // offer type matches, OfferTypeName is set to null.
      SelectedOfferTypeConfig.OfferTypeName = OfferTypes.Where(x => x.Id == SelectedOfferTypeConfig.OfferTypeId).FirstOrDefault()?.Name;
   }
}
