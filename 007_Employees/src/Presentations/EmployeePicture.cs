/*
 * Carries a pair of string identifiers, Id and EmployeeId, with change notification and edit
 * tracking. Each setter ignores equal values, then raises PropertyChanged and lets
 * NotifyPropertyChanged switch ObjectState from Unchanged to Modified.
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
    public class EmployeePicture : INotifyPropertyChanged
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

        private string employeeId;

        /// <summary>
        /// Neither id carries a Display attribute, unlike ObjectState, which is hidden from
        /// generated columns.
        /// </summary>
        public string EmployeeId
        {
            get
            {
                return employeeId;
            }
            set
            {
                if (employeeId == value) return;
                employeeId = value;
                NotifyPropertyChanged();
            }
        }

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
        /// Assigning EmployeeId while loading marks the object Modified at once. String == compares
        /// by value, so reassigning an equal string, or null over null, raises nothing.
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
