/*
 * Represents one selectable entry in a dialog list, with a read-only Id and Name and an editable
 * Used flag. Setters skip unchanged values, raise PropertyChanged and, through
 * NotifyPropertyChanged, move ObjectState from Unchanged to Modified on the first real edit.
 * ObjectState and ObjectStateImage are hidden from generated columns and excluded from that
 * tracking by name, so updating the state or its image never counts as an edit.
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
using System.Linq.Expressions;
using RoleSystem.Models;

namespace Employees.Presentations.Dialog
{
    public class WLOperators : INotifyPropertyChanged
    {
        private ObjectState objectState = ObjectState.Unchanged;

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

        private string objectStateImage;

        [Display(AutoGenerateField = false)]
        public string ObjectStateImage
        {
            get
            {
                return objectStateImage;
            }
            set
            {
                if (objectStateImage == value) return;
                objectStateImage = value;
                NotifyPropertyChanged();
            }
        }

        private int id;

        /// <summary>
        /// Id and Name are visible but ReadOnly(true); Used, at Order 3, is the one column marked
        /// editable.
        /// </summary>
        [Display(Order = 1)]
        [ReadOnly(true)]
        public int Id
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

        private string name;

        [Display(Order = 2)]
        [ReadOnly(true)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name == value) return;
                name = value;
                NotifyPropertyChanged();
            }
        }

        private bool used;

        [Display(Order = 3)]
        [ReadOnly(false)]
        public bool Used
        {
            get
            {
                return used;
            }
            set
            {
                if (used == value) return;
                used = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Example: toggling Used from false to true on an Unchanged entry raises
        /// PropertyChanged("Used") and then PropertyChanged("ObjectState") as the state becomes
        /// Modified. Toggling Used back to false does not return the state to Unchanged, because
        /// nothing here ever sets Unchanged again.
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
