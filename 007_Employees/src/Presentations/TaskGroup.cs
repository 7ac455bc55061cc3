/*
 * Represents a task group row with a string Id, a string TaskGroupId and a Name, plus edit
 * tracking. Setters raise PropertyChanged, and NotifyPropertyChanged moves ObjectState from
 * Unchanged to Modified after the first tracked assignment.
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
    public class TaskGroup : INotifyPropertyChanged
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

        /// <summary>
        /// ReadOnly(true) marks Id as non-editable, but without a Display attribute it is not
        /// hidden from generated columns.
        /// </summary>
        [ReadOnly(true)]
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

       private string taskGroupId;

        public string TaskGroupId
        {
            get
            {
                return taskGroupId;
            }
            set
            {
                if (taskGroupId == value) return;
                taskGroupId = value;
                NotifyPropertyChanged();
            }
        }

        private string name;

        public string Name
        {
            get
            {
                return name;
            }
            // Name has no equality check, unlike Id and TaskGroupId, so assigning the current name
            // still raises PropertyChanged and marks an Unchanged group Modified.
            set
            {
                name = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Only the names ObjectState and ObjectStateImage are excluded. This class has no
        /// ObjectStateImage property, so here only ObjectState changes skip tracking.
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
