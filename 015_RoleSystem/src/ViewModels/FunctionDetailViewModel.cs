/*
 * Edits one function for a detail form. The Function setter first rebuilds the parent choices from
 * AllFunctions, dropping the function itself and every descendant found by walking Children, then
 * swaps in the model and notifies each bound property. Name and description edits write straight
 * to the model, mark it Changed and set the content-changed flag. A new parent is not written to
 * the model; it is exposed through NodeMoved for whoever listens. Validation through
 * IDataErrorInfo asks for a non-empty name and description.
 */
using Caliburn.Micro;
using RoleSystem.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace RoleSystem.ViewModels
{
  public class FunctionDetailViewModel : Screen, IDataErrorInfo
  {
    #region Fields

    FunctionModel function;

    FunctionsCollection allFunctions;
    List<FunctionModel> parentFunctions;

    bool setFocus, allowEdit;
    bool contentChanged = false;

    #endregion

    #region Constructor

    public FunctionDetailViewModel()
    {
    }

    #endregion

    #region Methods

    public List<FunctionModel> ParentFunctions
    {
      get { return parentFunctions; }
    }

    /// <summary>
    /// Rebuilds the parent choices for the given function, whether or not it is already the current
    /// one, and notifies the view.
    /// </summary>
    private void SetParentFunctions(FunctionModel functionToExclude)
    {
      if (functionToExclude != null)
      {
        List<FunctionModel> children = FunctionsToHide(functionToExclude);


        // Except drops the descendants and Where drops the function itself. For A→B→C, editing A
        // offers neither A, B nor C, so no function can be moved under itself or its own subtree.
        parentFunctions = allFunctions.Except(children).Where(x => x != functionToExclude).ToList();


      }
      else
        parentFunctions = allFunctions?.Where(x => x != functionToExclude).ToList();

      NotifyOfPropertyChange(() => ParentFunctions);
    }

    /// <summary>
    /// Depth-first: each child's descendants are added before the child itself, so A→B→C yields [C,
    /// B]. The argument is not included, and a leaf yields an empty list.
    /// </summary>
    public List<FunctionModel> FunctionsToHide(FunctionModel functionToExclude)
    {
      var e = new List<FunctionModel> { };

      if (functionToExclude.Children.Any())
      {
        foreach (FunctionModel f in functionToExclude.Children)
        {
          var g = FunctionsToHide(f);

          foreach (FunctionModel fg in g)
          {
            e.Add(fg);
          }

          e.Add(f);
        }
      }

      return e;
    }

    #endregion

    #region Properties

    public FunctionsCollection AllFunctions
    {
      set
      {
        allFunctions = value;
        // Recomputed against the current function because the source list changed; ParentID is
        // re-raised so the selector re-matches the new items.
        SetParentFunctions(function);
        NotifyOfPropertyChange(() => ParentID);
      }
    }

    public FunctionModel Function
    {
      get
      {
        return function;
      }
      set
      {
        // Uses the incoming value before the field is assigned, so the parent list and the model
        // switch together.
        SetParentFunctions(value);

        function = value;
        NotifyOfPropertyChange(() => FunctionID);
        NotifyOfPropertyChange(() => FunctionName);
        NotifyOfPropertyChange(() => Description);
        NotifyOfPropertyChange(() => ParentID);
        NotifyOfPropertyChange(() => AllowEdit);
        NotifyOfPropertyChange(() => AllowMoveParent);
      }
    }

    public int? FunctionID
    {
      get { return function?.ID; }
    }

    public string FunctionName
    {
      get { return function?.Name; }
      set
      {
        // Only a real change marks the model dirty, so rebinding the same text does not flag it.
        if (function.Name != value)
        {
          function.Name = value;
          PublishDetailContentChanged = true;
          NotifyOfPropertyChange(() => FunctionName);
          NotifyOfPropertyChange(() => PublishDetailContentChanged);
        }
      }
    }

    public string Description
    {
      get { return function?.Description; }
      set
      {
        if (function.Description != value)
        {
          function.Description = value;
          PublishDetailContentChanged = true;
          NotifyOfPropertyChange(() => Description);
          NotifyOfPropertyChange(() => PublishDetailContentChanged);
        }
      }
    }

    public int? ParentID
    {
      get { return function?.ParentID; }
      set
      {
        // Null and unchanged selections are ignored. The model's ParentID stays as it is; the
        // chosen ID is only stored in NodeMoved, and contentChanged is set directly without
        // notifying PublishDetailContentChanged.
        if (value != null && value != function?.ParentID)
        {
          contentChanged = true;
          if (function.State == ModifyState.UnModified)
          {
            function.State = ModifyState.Changed;
          }
          NodeMoved = value;
          NotifyOfPropertyChange(() => NodeMoved);
        }
      }
    }

    public bool SetFocus
    {
      get { return setFocus; }
      set
      {
        setFocus = value;
        NotifyOfPropertyChange(() => SetFocus);
      }
    }

    public bool PublishDetailContentChanged
    {
      get
      {
        return contentChanged;
      }
      set
      {
        // With no function loaded the flag keeps its value.
        if (function == null) return;
        // Only UnModified is promoted to Changed, so other states are kept; setting false clears
        // the flag without restoring the state.
        if (value && function.State == ModifyState.UnModified)
        {
          function.State = ModifyState.Changed;
        }
        contentChanged = value;
      }
    }

    bool allowMoveParent;

    public bool AllowEdit
    {
      // Reports false while no function is loaded, whatever was set.
      get { return allowEdit && function != null; }
      set
      {
        allowEdit = value;
        NotifyOfPropertyChange(() => AllowEdit);
      }
    }

    public bool AllowMoveParent
    {
      get => allowMoveParent && function != null;
      set
      {
        allowMoveParent = value;
        NotifyOfPropertyChange(() => AllowMoveParent);
      }
    }

    /// <summary>
    /// Holds the last parent ID chosen in ParentID; its notification is the signal to move the
    /// node.
    /// </summary>
    public int? NodeMoved { get; internal set; }

    #endregion

    #region IDataErrorInfo

    public bool DisableValidation { get; set; }
    public string Error { get { return string.Empty; } }

    /// <summary>
    /// An empty string means valid; column names are matched against the bound property names.
    /// </summary>
    public string this[string columnName]
    {
      get
      {
        string result = string.Empty;

        // Checks the "FunctionName" column, matching the bound name property.
        if (columnName == "FunctionName")
        {
          if (string.IsNullOrEmpty(FunctionName))
            result = "Please enter a Name";
        }

        if (columnName == "Description")
        {
          if (string.IsNullOrEmpty(Description))
            result = "Please add a Description";
        }

        return result;
      }
    }

    #endregion
  }
}
