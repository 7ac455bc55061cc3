/*
 * Detail form for one role. SetRoleDetail loads a RoleModel, mirrors its nullable PermissionType
 * into two checkbox-style flags and notifies every bound property. Edits are written straight to
 * the model, promote its state from UnModified to Changed and raise PublishDetailContentChanged.
 * Validation through IDataErrorInfo asks for a non-empty name and description, and a Telerik theme
 * is held for the view.
 */
using Caliburn.Micro;
using RoleSystem.Models;
using System.ComponentModel;
using Telerik.Windows.Controls;

namespace RoleSystem.ViewModels
{
  public class RoleDetailViewModel : Screen, IDataErrorInfo
  {
    #region Fields

    RoleModel roleModel;
    bool permissionPermitChecked, permissionDenyChecked;
    bool allowEdit;
    bool setFocus, contentChanged = false;
    Theme telerikTheme = null;

    #endregion

    #region Constructor

    public RoleDetailViewModel()
    { }

    /// <summary>
    /// Goes through the RoleModel setter, so a null argument leaves the view model empty.
    /// </summary>
    public RoleDetailViewModel(RoleModel roleModel)
    {
      RoleModel = roleModel;
    }

    #endregion

    #region Methods

    public void SetRoleDetail(RoleModel roleModel)
    {
      this.roleModel = roleModel;
      // true gives permit checked and deny unchecked, false the reverse; a null PermissionType or
      // a null role leaves both unchecked.
      permissionPermitChecked = roleModel?.PermissionType == true;
      permissionDenyChecked = roleModel?.PermissionType == false;

      NotifyOfPropertyChange(() => RoleName);
      NotifyOfPropertyChange(() => RoleDescription);
      NotifyOfPropertyChange(() => PermissionPermitChecked);
      NotifyOfPropertyChange(() => PermissionDenyChecked);
      NotifyOfPropertyChange(() => AllowEdit);
    }

    #endregion

    #region Properties

    public RoleModel RoleModel
    {
      get { return roleModel; }
      set
      {
        // A null value is ignored and the previous role stays loaded; only a direct
        // SetRoleDetail(null) clears it.
        if (value != null)
        {
          SetRoleDetail(value);
        }

      }
    }

    public string RoleName
    {
      get { return roleModel?.Name; }
      set
      {
        if (roleModel.Name != value)
        {
          roleModel.Name = value;
          PublishDetailContentChanged = true;
          NotifyOfPropertyChange(() => RoleName);
        }
      }
    }

    public string RoleDescription
    {
      get { return roleModel?.Description; }
      set
      {
        if (roleModel.Description != value)
        {
          roleModel.Description = value;
          PublishDetailContentChanged = true;
          NotifyOfPropertyChange(() => RoleDescription);
        }
      }
    }

    public bool PermissionPermitChecked
    {
      get { return permissionPermitChecked; }
      set
      {
        // Only checking writes PermissionType; unchecking leaves the model alone, and
        // PermissionDenyChecked's setter writes the opposite value.
        if (value)
        {
          roleModel.PermissionType = true;
        }

        // The flag is marked dirty only when the checked state actually changes, even though the
        // model may already have been written above.
        if (permissionPermitChecked != value)
        {
          permissionPermitChecked = value;
          PublishDetailContentChanged = true;
          NotifyOfPropertyChange(() => PermissionPermitChecked);
        }
      }
    }

    public bool PermissionDenyChecked
    {
      get { return permissionDenyChecked; }
      set
      {
        if (value)
        {
          roleModel.PermissionType = false;
        }

        if (permissionDenyChecked != value)
        {
          permissionDenyChecked = value;
          PublishDetailContentChanged = true;
          NotifyOfPropertyChange(() => PermissionDenyChecked);
        }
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
        // Only UnModified is promoted to Changed so other states survive; unlike the function
        // detail there is no null guard, and the flag change is notified.
        if (value && roleModel.State == ModifyState.UnModified)
        {
          roleModel.State = ModifyState.Changed;
        }
        contentChanged = value;
        NotifyOfPropertyChange(() => PublishDetailContentChanged);
      }
    }

    public bool AllowEdit
    {
      // Reports false while no role is loaded, whatever was set.
      get { return allowEdit && roleModel != null; }
      set
      {
        allowEdit = value;
        NotifyOfPropertyChange(() => AllowEdit);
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

        if (columnName == "RoleName")
        {
          if (string.IsNullOrEmpty(RoleName))
            result = "Please enter a Name";
        }

        if (columnName == "RoleDescription")
        {
          if (string.IsNullOrEmpty(RoleDescription))
            result = "Please add a Description";
        }

        return result;
      }
    }

    #endregion

    #region Telerik theme

    public Theme TelerikTheme
    {
      get { return telerikTheme; }

      set
      {
        // Setting the same theme again raises no notification.
        if (telerikTheme == value)
          return;

        telerikTheme = value;

        NotifyOfPropertyChange(() => TelerikTheme);
      }
    }

    #endregion
  }
}
