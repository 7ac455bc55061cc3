/*
 * Shows a TemplateType for editing in a modal Caliburn.Micro dialog and reports how the user left
 * it. Show resets the stored result, loads the offer type list, applies the theme and layout,
 * builds the Escape and Ctrl+S commands and then blocks in the window manager. Ok or Cancel,
 * whether clicked or reached through those commands, records the result that Show then returns.
 * OfferTypeChanged keeps the selected template's offer type name in step with its id.
 */
using Caliburn.Micro;
using OfferSystem.Presentations;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using WpfControls.Commands;
using WpfControls.Layout;
using WpfControls.ViewModels;
using WpfControls;
using WPFDialogs.DialogResults;
using System.Windows.Input;
using WPFDialogs;
using System.Windows;

namespace OfferSystem.ViewModels.Dialogs
{
  public class TemplateTypeDetailViewModel : Screen
  {
    #region Felder

    private readonly IEventAggregator eventHandler;
    private readonly IWindowManager windowManager;

    /// <summary>
    /// Holds the outcome that Show returns; it is reset at the start of each Show and set only by
    /// Ok or Cancel.
    /// </summary>
    private DialogResult<TemplateType> response = default;
    private bool showBusyIndicator = default;
    private TemplateType selectedTemplateType = default;
    private TemplateTypeListViewModel listViewModel = default;
    private SimpleDelegateCommand cancelCommand = default;
    private SimpleDelegateCommand okCommand = default;
    private Theme telerikTheme = default;
    private string themeColor = WpfHelperMethods.GetLabelColor("");
    private int gridColumnOneWidth = 130;
    private bool showButtons = false;
    private List<OfferType> offerTypes = new List<OfferType>();

    #endregion Felder

    #region Konstruktor

    public TemplateTypeDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
    {
      this.eventHandler = eventAggregator;
      // Registers this instance with the event aggregator passed in, so it takes part in published
      // events.
      this.eventHandler.Subscribe(this);

      this.windowManager = windowManager;
    }

    #endregion Konstruktor

    #region Properties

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
      get { return telerikTheme; }
      set { if (telerikTheme == value) return; 
        telerikTheme = value;
        if (value != null)
        {
          ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());        
        }
        NotifyOfPropertyChange(() => TelerikTheme);
      }
    }

    public string ThemeColor
    {
      get { return themeColor; }
      set { if (themeColor == value) return; themeColor = value; NotifyOfPropertyChange(() => ThemeColor); }
    }

    public TemplateType SelectedTemplateType
    {
      get { return selectedTemplateType; }
      set
      {
        if (selectedTemplateType == value) return;
        selectedTemplateType = value;
        NotifyOfPropertyChange(() => SelectedTemplateType);
      }
    }

    public TemplateTypeListViewModel ListViewModel
    {
      get { return listViewModel; }
      set { if (listViewModel == value) return; listViewModel = value;}

    }

    public int GridColumnOneWidth
    {
      get { return gridColumnOneWidth; }
      set
      {
        if (value == gridColumnOneWidth)
          return;

        gridColumnOneWidth = value;
        NotifyOfPropertyChange(() => GridColumnOneWidth);
      }
    }

    public bool ShowButtons
    {
      get { return showButtons; }
      set
      {
        if (value == showButtons) return;

        showButtons = value;

        NotifyOfPropertyChange(() => ShowButtons);
      }
    }

    public List<OfferType> OfferTypes
    {
      get { return offerTypes; }
      set
      {
        if (offerTypes == value)
          return;

        offerTypes = value;
        NotifyOfPropertyChange(() => OfferTypes);
      }
    }

    #endregion Properties

    #region Button Command

    public void Ok()
    {
      // Passing true to TryClose closes the window with a positive dialog result; the selected
      // template goes back to the caller with the OK code.
      response = new DialogResult<TemplateType>(System.Windows.Forms.DialogResult.OK, SelectedTemplateType);
      TryClose(true);
    }

    public void Cancel()
    {
      // The selected template is returned here too, so the caller must check the Cancel code
      // before using it.
      response = new DialogResult<TemplateType>(System.Windows.Forms.DialogResult.Cancel, SelectedTemplateType);
      TryClose();
    }

    /// <summary>
    /// Die Methode schliesst nur den View ohne eine Aktion auszuführen
    /// </summary>
    public void DisposeView()
    {
      // Clears the backing field without a change notification and leaves the response untouched,
      // so Show returns whatever was stored before this call.
      this.selectedTemplateType = null;

      TryClose();
    }

    public void TranslateNow()
    {
      // When no translator has been assigned, nothing happens.
      if (TranslateView == default)
        return;

      // starte die Übersetzung
      TranslateView.TranslateNow();
    }

    #endregion Button Command

    #region Binding Command

    /// <summary>
    /// Returns null until Show has built the command.
    /// </summary>
    public SimpleDelegateCommand CancelCommand => cancelCommand;
    public SimpleDelegateCommand OkCommand => okCommand;

    #endregion Binding Command

    #region Binding Methods

    public DialogResult<TemplateType> Show(TemplateType value, List<OfferType> offerTypes, Theme telerikTheme, string title)
    {     
      response = default;
      OfferTypes = offerTypes;

      // Writes the field directly, so no SelectedTemplateType change notification is raised before
      // the view opens.
      selectedTemplateType = value;

      ShowButtons = true;
      GridColumnOneWidth = 186;

      TelerikTheme = telerikTheme;
      // Runs after the TelerikTheme setter, so it replaces the colour that setter derived from the
      // theme.
      ThemeColor = WpfHelperMethods.GetLabelColor("");

      dynamic settings = new System.Dynamic.ExpandoObject();
      settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
      settings.ShowInTaskbar = true;
      settings.Title = title;
      settings.WindowState = WindowState.Normal;
      settings.ResizeMode = ResizeMode.NoResize;
      settings.MinWidth = 300;
      settings.MaxWidth = 600;
      settings.MaxHeight = 750;

      // Commands are rebuilt on every Show, before the dialog opens: Escape triggers Cancel and
      // Ctrl+S triggers Ok.
      cancelCommand = new SimpleDelegateCommand(x => Cancel());
      cancelCommand.GestureKey = Key.Escape;
      okCommand = new SimpleDelegateCommand(x => Ok());
      okCommand.GestureKey = Key.S;
      okCommand.GestureModifier = ModifierKeys.Control;

      // Blocks until the window closes; if it closes without Ok or Cancel, the response keeps the
      // default set at the start.
      windowManager.ShowDialog(this, null, settings);
      return response;
    }

    #endregion Binding Commands

    #region Methoden   

    public void OfferTypeChanged()
    {
      if (SelectedTemplateType == null)
        return;

      // Looks up the offer type whose Id matches OfferTypeId and copies its name; for example,
      // with OfferTypeId 3 and an entry of Id 3, that entry's Name is taken, and with no match the
      // name becomes null.
      SelectedTemplateType.OfferTypeName = OfferTypes.Where(x => x.Id == SelectedTemplateType.OfferTypeId).FirstOrDefault()?.Name;
    }

    #endregion Methoden
  }
}
