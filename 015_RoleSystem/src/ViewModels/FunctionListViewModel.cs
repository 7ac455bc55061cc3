/*
 * Function list for a view: Functions holds every function, and FilteredFunctions derives a
 * name-sorted subset from FunctionFilter. User actions are not acted on here; Delete key, double
 * click and drop only raise property-change notifications (ActionDelete, ActionDoubleClick,
 * "FunctionDragDropEvent") for an owner that listens and then reads SelectedFunction or
 * DraggedFunction. SetFunctions replaces the contents and refreshes the filtered view. The
 * remaining properties toggle columns, per-item drag and drop, and per-item hide-by-filter flags.
 */
using Caliburn.Micro;
using RoleSystem.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace RoleSystem.ViewModels
{
  public class FunctionListViewModel : Screen
  {
    #region Fields

    bool isEnabled = true,
    hideTrigger = true;

    DelegateCommand<DragDropParameter> dragCommand, dropCommand;
    FunctionModel selectedFunction, draggedFunction;
    bool showSearchFilter, isIDColumnVisible, canDragDrop;
    string title;

    #endregion

    #region Constructor

    public FunctionListViewModel()
    {
      // Records the dragged item only when it is a FunctionModel; any other item leaves the
      // previous DraggedFunction in place.
      dragCommand = new DelegateCommand<DragDropParameter>(c =>
      {
        if (c.DraggedItem is FunctionModel)
          DraggedFunction = c.DraggedItem as FunctionModel;
      }, c => true);

      dropCommand = new DelegateCommand<DragDropParameter>(c =>
      {
        // Raises a notification under a name that is not a property, so listeners treat it as a
        // drop event.
        NotifyOfPropertyChange("FunctionDragDropEvent");
      }, c => true);

      Functions = new BindableCollection<FunctionModel>();
    }

    #endregion

    /// <summary>
    /// Only fills Functions; DragCommand and DropCommand are created by the parameterless
    /// constructor alone.
    /// </summary>
    public FunctionListViewModel(List<FunctionModel> functions)
    {
      Functions = new BindableCollection<FunctionModel>(functions);
    }

    #region Methods

    /// <summary>
    /// Clears first, so a null argument leaves an empty list; FilteredFunctions is computed on each
    /// read, so it is re-raised explicitly.
    /// </summary>
    internal void SetFunctions(FunctionsCollection functions)
    {
      Functions.Clear();
      if (functions != null)
      {
        Functions.AddRange(functions);
      }

      Functions.Refresh();

      NotifyOfPropertyChange(() => FilteredFunctions);
    }

    #endregion

    #region Properties

    public DelegateCommand<DragDropParameter> DragCommand
    {
      get { return dragCommand; }
      private set { dragCommand = value; }
    }

    public DelegateCommand<DragDropParameter> DropCommand
    {
      get { return dropCommand; }
      private set { dropCommand = value; }
    }

    public BindableCollection<FunctionModel> Functions { get; set; }

    public bool IsEnabled
    {
      get { return isEnabled; }
      set
      {
        isEnabled = value;
        NotifyOfPropertyChange(() => IsEnabled);
      }
    }

    public string Title
    {
      get => title;
      set
      {
        title = value;
        NotifyOfPropertyChange(() => Title);
      }
    }

    /// <summary>
    /// Its value is never set here; listeners react to the notification raised in KeyCommand.
    /// </summary>
    public bool ActionDelete { get; private set; }

    public Visibility ViewTitle
    {
      get { return string.IsNullOrEmpty(Title) ? Visibility.Collapsed : Visibility.Visible; }
    }

    public Visibility ViewSearch
    {
      get { return ShowSearchFilter ? Visibility.Visible : Visibility.Collapsed; }
    }

    public bool ActionDoubleClick { get; private set; }

    public FunctionModel SelectedFunction
    {
      get
      {
        return selectedFunction;
      }
      set
      {
        selectedFunction = value;
        NotifyOfPropertyChange(() => SelectedFunction);
      }
    }

    public FunctionModel DraggedFunction
    {
      get => draggedFunction;
      set
      {
        draggedFunction = value;
        NotifyOfPropertyChange(() => DraggedFunction);
      }
    }

    /// <summary>
    /// The setter raises ViewSearch rather than ShowSearchFilter, since the view binds to that
    /// visibility.
    /// </summary>
    public bool ShowDetails { get; internal set; }

    public bool ShowSearchFilter
    {
      get => showSearchFilter;
      set
      {
        showSearchFilter = value;
        NotifyOfPropertyChange(() => ViewSearch);
      }
    }

    #endregion

    #region Command

    public void KeyCommand(ActionExecutionContext aec)
    {
      if (aec.EventArgs is KeyEventArgs)
      {
        var o = aec.EventArgs as KeyEventArgs;
        if (o.Key == Key.Delete)
          NotifyOfPropertyChange(() => ActionDelete);
      }
    }

    /// <summary>
    /// Any key event re-evaluates the filter; FunctionFilter raises no notification, so the list
    /// updates only through this call.
    /// </summary>
    public void Search_KeyCommand(ActionExecutionContext aec)
    {
      if (aec.EventArgs is KeyEventArgs)
      {
        Search();
      }
    }

    public string FunctionFilter { get; set; }

    public BindableCollection<FunctionModel> FilteredFunctions
    {
      get
      {
        // Case-insensitive substring match on name or description; an empty filter keeps all
        // items, and a null description counts as no match. Filter "adm" keeps a function named
        // "Admin" or described as "administration". A new collection is built on each read.
        var list = new BindableCollection<FunctionModel>(Functions.Where(x => string.IsNullOrEmpty(FunctionFilter)
                  || x.Name.ToLower().Contains(FunctionFilter.ToLower()) || (x.Description?.ToLower().Contains(FunctionFilter.ToLower())).GetValueOrDefault())
                  .OrderBy(x => x.Name).ToList());      

        return list;
      }
    }

    void Search()
    {
      NotifyOfPropertyChange(() => FilteredFunctions);
    }

    public void RowDblClck()
    {
      NotifyOfPropertyChange(() => ActionDoubleClick);
    }

    #endregion

    #region Filter

    public bool HideTrigger
    {
      get
      {
        return hideTrigger;
      }
      set
      {
        hideTrigger = value;
        NotifyOfPropertyChange(() => HideTrigger);
      }
    }

    /// <summary>
    /// Applies the current HideTrigger value to every item's ToHideByFilter and then flips it.
    /// Starting at true, items get true and HideTrigger becomes false; the next call sets items to
    /// false and HideTrigger back to true.
    /// </summary>
    public void FilterAvailableFunctions()
    {
      var change = HideTrigger;

      HideTrigger = !change;

      foreach (var roleFunction in Functions)
      {
        roleFunction.ToHideByFilter = change;
      }
    }

    #endregion Filter

    #region View / Hide Columns

    private bool isOwnershipColumnVisible;

    public bool IsOwnershipColumnVisible
    {
        get { return isOwnershipColumnVisible; }
        set { isOwnershipColumnVisible = value; }
    }

    public bool IsIDColumnVisible
    {
      get => isIDColumnVisible;
      set
      {
        isIDColumnVisible = value;
        this.NotifyOfPropertyChange(() => IsIDColumnVisible);
      }
    }

    #endregion

    public bool CanDragDrop
    {
      get => canDragDrop;
      set
      {
        canDragDrop = value;
        // ToList forces the Select to run so every item gets the flag; items added later through
        // SetFunctions keep their own value.
        Functions.Select(f =>
        {
          f.CanDragDrop = value;
          return f;
        }).ToList();
        NotifyOfPropertyChange(() => CanDragDrop);
      }
    }

  }
}
