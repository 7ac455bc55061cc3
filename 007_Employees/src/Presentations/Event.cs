/*
 * Describes one event row: its type, its execution time, the RemoveWLUsers flag, and the user and
 * time of the last edit. Every visible property is ReadOnly(true), so a grid honoring that
 * attribute shows the row for display only. The setters still raise PropertyChanged and let
 * NotifyPropertyChanged flip ObjectState from Unchanged to Modified on the first changed value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using WpfControls.Attributes;
using WpfControls.Layout;
using Autofac;
using ApiClients;
using System.Net.Http;
using IdentityService.DTO.Enums;
using WPFDialogs;
    
namespace Employees.Presentations
{
    public class Event : INotifyPropertyChanged
    {
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get
            {
                return objectState;
            }
            set
            {
                if (objectState == value)
                    return;
                objectState = value;
                NotifyPropertyChanged();
            }
        }
        private ObjectState objectState = ObjectState.Unchanged;


        private string id;

        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                if (id == value) return;
                id = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Fully qualified EventType from IdentityService.DTO.Enums; equality in the setter
        /// compares the underlying enum values.
        /// </summary>
        private IdentityService.DTO.Enums.EventType type;

        [Display(Order = 1)]
        [ReadOnly(true)]
        public IdentityService.DTO.Enums.EventType Type
        {
            get
            {
                return type;
            }
            set
            {
                if (type == value) return;
                type = value;
                NotifyPropertyChanged();
            }
        }

        private DateTime execution;

        [Display(Order = 2)]
        [ReadOnly(true)]
        public DateTime Execution
        {
            get
            {
                return execution;
            }
            set
            {
                // DateTime == compares ticks only and ignores Kind, so a value with the same ticks
                // but a different Kind counts as unchanged and is neither stored nor announced.
                if (execution == value) return;
                execution = value;
                NotifyPropertyChanged();
            }
        }

        private bool removeWLUsers;

        [Display(Order = 3)]
        [ReadOnly(true)]
        public bool RemoveWLUsers
        {
            get
            {
                return removeWLUsers;
            }
            set
            {
                if (removeWLUsers == value) return;
                removeWLUsers = value;
                NotifyPropertyChanged();
            }
        }

 
        /// <summary>
        /// LastEdit and LastEditUser are plain values set by the caller; nothing in this class
        /// updates them when other properties change.
        /// </summary>
        private DateTime lastEdit;

        [Display(Order = 4)]
        [ReadOnly(true)]
        public DateTime LastEdit
        {
            get
            {
                return lastEdit;
            }
            set
            {
                if (lastEdit == value) return;
                lastEdit = value;
                NotifyPropertyChanged();
            }
        }

        private string lastEditUser;

        [Display(Order = 5)]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get
            {
                return lastEditUser;
            }
            set
            {
                if (lastEditUser == value) return;
                lastEditUser = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Setting LastEdit or LastEditUser also counts as an edit, so writing the audit fields
        /// onto an Unchanged row marks it Modified.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            if (!(new List<string>() { "ObjectState", "ObjectStateImage" }).Contains(propertyName) && this.ObjectState == ObjectState.Unchanged)
            {
                this.ObjectState = ObjectState.Modified;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
