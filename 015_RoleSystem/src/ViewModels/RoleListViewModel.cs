/*
 * Holds the role list for a view together with its title, search, selection, drag and theme state,
 * and raises property notices the bound view reacts to. Callers fill and change the list through
 * SetRoles, Add and Remove, each followed by a notice for FilteredRoles. FilteredRoles returns
 * Roles itself, so filter changes only re-raise that notice. Drag and drop arrives through
 * DragCommand and DropCommand, and CanDragDrop copies its value onto every role. Theme changes
 * come in through the ThemeChangedEvent handler and update TelerikTheme.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RadialMenu;
using RoleSystem.Models;
using System.Windows;
using System.Windows.Input;
using System;
using Translations;
using Events;
using WpfControls.Combobox;
using WpfControls.Layout;

namespace RoleSystem.ViewModels
{
    public class RoleListViewModel : Screen, IHandle<ThemeChangedEvent>
    {
        // Private Variablen
        FunctionModel rolesFilterFunction = null;
        string rolesFilterText = "";
        private bool showSearchFilter = false;
        private bool hideItemsWithoutOwnership = false;
        private RoleModel draggedItem;
        private RoleModel selectedRole;
        private bool canDragDrop = false;
        private Theme telerikTheme;


        // Public Properties
        public BindableCollection<RoleModel> Roles { get; set; }


        /// <summary>
        /// Both commands accept every parameter, so a bound drag behavior always runs them.
        /// </summary>
        public DelegateCommand<DragDropParameter> DragCommand { get; private set; }
        public DelegateCommand<DragDropParameter> DropCommand { get; private set; }


        public RoleListViewModel()
        {
            Roles = new BindableCollection<RoleModel>();

            DragCommand = new DelegateCommand<DragDropParameter>((c) =>
            {
                // Dragged items that are not RoleModel leave DraggedItem unchanged.
                RoleModel draggedItem = c.DraggedItem as RoleModel;
                if (draggedItem != null)
                {
                    DraggedItem = draggedItem;
                }
            },
            (c) => true);

            DropCommand = new DelegateCommand<DragDropParameter>((c) =>
            {
                // The drop changes no data; it only raises a notice under this name for listeners.
                NotifyOfPropertyChange("RoleDragDropEven");

            },
            (c) => true);
        }


        public RoleModel DraggedItem
        {
            get
            {
                return draggedItem;
            }

            set
            {
                draggedItem = value;
                NotifyOfPropertyChange(() => DraggedItem);
            }
        }

        public void SetRoles(IEnumerable<RoleModel> roles)
        {
            // Clear then AddRange replaces the contents while keeping the same collection instance
            // bound to the view.
            Roles.Clear();
            Roles.AddRange(roles);
            Roles.Refresh();
            NotifyOfPropertyChange(() => FilteredRoles);
        }

        public void SetTitle(string title)
        {
            Title = title;
            NotifyOfPropertyChange(() => Title);
            NotifyOfPropertyChange(() => ViewTitle);
        }

        public string Title { get; private set; }
        /// <summary>
        /// A null or empty title collapses the title area.
        /// </summary>
        public Visibility ViewTitle
        {
            get
            {
                return string.IsNullOrEmpty(Title) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public Visibility ViewSearch
        {
            get
            {
                return ShowSearchFilter ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public bool ShowSearchFilter
        {
            get
            {
                return showSearchFilter;
            }

            set
            {
                // Only ViewSearch is notified, since the view binds visibility through it.
                showSearchFilter = value;
                NotifyOfPropertyChange(() => ViewSearch);
            }
        }

        public RoleModel SelectedRole
        {
            get
            {
                return selectedRole;
            }

            set
            {
                // Assigning the current role raises no notice.
                if (selectedRole == value) return;
                selectedRole = value;
                NotifyOfPropertyChange(() => SelectedRole);
            }
        }

        public delegate void ScrollSelected();

        public event ScrollSelected ScrollSelectedIntoView;

        public void ScrollSelectedRoleIntoView()
        {
            // Does nothing when the view has not subscribed.
            ScrollSelectedIntoView?.Invoke();
        }


        internal void Add(RoleModel selectedRole)
        {
            Roles.Add(selectedRole);
            NotifyOfPropertyChange(() => FilteredRoles);
        }


        internal void Remove(RoleModel selectedRole)
        {
            Roles.Remove(selectedRole);
            NotifyOfPropertyChange(() => FilteredRoles);
        }

        public void UpdateRole(RoleModel role)
        {
            SelectedRole = role;
        }


        public override void Refresh()
        {
            base.Refresh();
            Roles.Refresh();
            NotifyOfPropertyChange(() => FilteredRoles);
        }


        /// <summary>
        /// Not assigned here; a Delete key press raises its change notice as the signal.
        /// </summary>
        public object ActionDelete { get; private set; }

        public void KeyCommand(ActionExecutionContext aec)
        {
            if (aec.EventArgs is KeyEventArgs)
            {
                KeyEventArgs ke = aec.EventArgs as KeyEventArgs;
                if (ke.Key == Key.Delete)
                {
                    NotifyOfPropertyChange(() => ActionDelete);
                }
            }
        }

        /// <summary>
        /// Any key event in the search box re-runs Search.
        /// </summary>
        public void Search_KeyCommand(ActionExecutionContext aec)
        {
            if (aec.EventArgs is KeyEventArgs)
            {
                Search();
            }
        }

        private void Search()
        {
            NotifyOfPropertyChange(() => FilteredRoles);
        }

        public void Handle(ThemeChangedEvent e)
        {
            // Empty names, unknown themes and the current theme leave TelerikTheme unchanged.
            if (!string.IsNullOrWhiteSpace(e.TelerikThemeName))
            {
                var theme = ThemeManager.FromName(e.TelerikThemeName);
                if (theme != null)
                {
                    if (theme != TelerikTheme)
                    {
                        TelerikTheme = theme;
                    }
                }
            }
        }

        public FunctionModel RolesFilterFunction
        {
            get
            {
                return rolesFilterFunction;
            }

            set
            {
                if (value == rolesFilterFunction) return;
                rolesFilterFunction = value;
                NotifyOfPropertyChange("RolesFilterFunction");
                // Changing the filter function notifies FilteredRoles at once; changing the filter
                // text does not.
                Search();
            }
        }

        public string RolesFilterText
        {
            get
            {
                return rolesFilterText;
            }

            set
            {
                if (value == rolesFilterText) return;
                rolesFilterText = value;
                NotifyOfPropertyChange("RolesFilterText");
            }
        }

        public BindableCollection<RoleModel> FilteredRoles
        {
            get
            {
                return Roles;
            }
        }

        public bool CanDragDrop
        {
            get => canDragDrop;
            set
            {
                canDragDrop = value;
                // ToList forces the Select to run, so the lambda sets CanDragDrop on each role in
                // Roles.
                Roles.Select(i => { i.CanDragDrop = value; return i; }).ToList();
                NotifyOfPropertyChange(() => CanDragDrop);
            }
        }

        /// <summary>
        /// Raises no change notice.
        /// </summary>
        public bool HideItemsWithoutOwnership { get => hideItemsWithoutOwnership; set => hideItemsWithoutOwnership = value; }

        public Theme TelerikTheme
        {
            get
            {
                return telerikTheme;
            }
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public ITranslateView TranslateView { get; set; }

        public void TranslateNow()
        {
            // Without a TranslateView assigned, this does nothing.
            if (TranslateView != null)
            {
                TranslateView.TranslateNow();
            }
        }
    }

}
