/*
 * Holds one WL configuration row for WPF data binding, with change notification and simple edit
 * tracking. Each property setter returns early when the value is unchanged; otherwise it stores
 * the value and calls NotifyPropertyChanged. That method raises PropertyChanged and, for
 * properties outside its ignore list, moves ObjectState from Unchanged to Modified.
 * ObjectStateImage is computed from ObjectState and gives a pack URI for a status icon. The
 * Display, DisplayName, ReadOnly and DisplayViewLength attributes say which columns are generated,
 * in what order, with which header and whether they can be edited.
 */
namespace NumberCentral.Presentations {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;
    using WpfControls.ViewModels;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel;
    using WpfControls.Attributes;
    using WpfControls.Layout;
    using Telerik.Windows;
    using Telerik.Windows.Controls.GridView;

    public class WLConfig : INotifyPropertyChanged
    {
    
        #region Properties
        
   		/// <summary>
   		/// A new object starts as Unchanged, but the setters run after this default, so new
   		/// WLConfig { ThresholdReservedSmartwatches = 5 } is already Modified. Code that loads data
   		/// and wants Unchanged must set ObjectState back after filling the properties.
   		/// </summary>
   		private ObjectState objectState = ObjectState.Unchanged;
        
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                // The early return stops repeated notifications, and since ObjectState is in the
                // ignore list, setting it never changes itself again.
                if (objectState == value) return;
                objectState = value;
                this.NotifyPropertyChanged("ObjectState");
                // ObjectStateImage has no setter and is derived from ObjectState, so bound views
                // learn of its change only through this extra notification.
                this.NotifyPropertyChanged("ObjectStateImage");
            }
        }
        
        
        [Display(Order = 1)]
        
        public string ObjectStateImage
        {
            get
            {
                // Base pack URI pointing at the image folder of the WpfControls assembly; each
                // case appends a file name.
                var image = "pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    
                    case ObjectState.Modified:
                        return $"{image}Modified.png";
                    case ObjectState.Added:
                        return $"{image}Added.png";
                    case ObjectState.Deleted:
                        return $"{image}Deleted.png";
                    
                    // Unchanged, and any state not listed above, yields null, so no icon is shown.
                    default:
                        return null;
                }
            }
        }
        
        
        int wlOperatorId;
        /// <summary>
        /// Hidden from generated columns and read-only, yet it is not in the ignore list, so
        /// changing it still marks the row Modified.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int WLOperatorId
        { 
            get
            {
                return wlOperatorId;
            }
            
            set
            {
                if (wlOperatorId == value)
                {
                    return;
                }
                wlOperatorId = value;
                this.NotifyPropertyChanged("WLOperatorId");
            }
        }
        
        
        /// <summary>
        /// This name is in the ignore list, so editing it alone never changes ObjectState.
        /// </summary>
        string wlOperatorName;
        [Display(Order = 2)]
        [DisplayName("WLOperator")]
        [DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        
        public string WLOperatorName
        { 
            get
            {
                return wlOperatorName;
            }
            
            set
            {
                if (wlOperatorName == value)
                {
                    return;
                }
                wlOperatorName = value;
                this.NotifyPropertyChanged("WLOperatorName");
            }
        }
        
        
        /// <summary>
        /// Nullable, so a null company compares equal to null and raises no notification; any other
        /// change marks the row Modified.
        /// </summary>
        int? smartwatchNumbersCompany;
        [DisplayName("Smartwatch Numbers Company Id")]
        [DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        
        public int? SmartwatchNumbersCompany
        { 
            get
            {
                return smartwatchNumbersCompany;
            }
            
            set
            {
                if (smartwatchNumbersCompany == value)
                {
                    return;
                }
                smartwatchNumbersCompany = value;
                this.NotifyPropertyChanged("SmartwatchNumbersCompany");
            }
        }
        
        
        /// <summary>
        /// Also in the ignore list, like WLOperatorName, so only a change to the id above counts as
        /// an edit.
        /// </summary>
        string smartwatchNumbersCompanyName;
        [Display(Order = 3)]
        [DisplayName("Smartwatch Numbers Company")]
        [DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        
        public string SmartwatchNumbersCompanyName
        { 
            get
            {
                return smartwatchNumbersCompanyName;
            }
            
            set
            {
                if (smartwatchNumbersCompanyName == value)
                {
                    return;
                }
                smartwatchNumbersCompanyName = value;
                this.NotifyPropertyChanged("SmartwatchNumbersCompanyName");
            }
        }
        
        
        /// <summary>
        /// Editable column; any change from Unchanged marks the row Modified.
        /// </summary>
        int thresholdReservedSmartwatches;
        [Display(Order = 4)]
        [DisplayName("Threshold Reserved Smartwatches")]
        [DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        
        public int ThresholdReservedSmartwatches
        { 
            get
            {
                return thresholdReservedSmartwatches;
            }
            
            set
            {
                if (thresholdReservedSmartwatches == value)
                {
                    return;
                }
                thresholdReservedSmartwatches = value;
                this.NotifyPropertyChanged("ThresholdReservedSmartwatches");
            }
        }
        
        
        /// <summary>
        /// The audit fields from here on are read-only in the view, but setting them in code still
        /// marks an Unchanged row as Modified.
        /// </summary>
        DateTime? created;
        [DisplayName("Created")]
        [DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        
        public DateTime? Created
        { 
            get
            {
                return created;
            }
            
            set
            {
                if (created == value)
                {
                    return;
                }
                created = value;
                this.NotifyPropertyChanged("Created");
            }
        }
        
        
        string createdUser;
        [DisplayName("CreatedUser")]
        [DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        
        public string CreatedUser
        { 
            get
            {
                return createdUser;
            }
            
            set
            {
                if (createdUser == value)
                {
                    return;
                }
                createdUser = value;
                this.NotifyPropertyChanged("CreatedUser");
            }
        }
        
        
        DateTime? lastEdit;
        [DisplayName("LastEdit")]
        [DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        
        public DateTime? LastEdit
        { 
            get
            {
                return lastEdit;
            }
            
            set
            {
                if (lastEdit == value)
                {
                    return;
                }
                lastEdit = value;
                this.NotifyPropertyChanged("LastEdit");
            }
        }
        
        
        string lastEditUser;
        [DisplayName("LastEditUser")]
        [DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        
        public string LastEditUser
        { 
            get
            {
                return lastEditUser;
            }
            
            set
            {
                if (lastEditUser == value)
                {
                    return;
                }
                lastEditUser = value;
                this.NotifyPropertyChanged("LastEditUser");
            }
        }
        
        #endregion      

		#region NotifyPropertyChanged Implementation
        /// <summary>
        /// Setters pass their property names explicitly; CallerMemberName fills the name only when
        /// a caller omits it.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Listeners are notified before the state check, so they see the new value while
            // ObjectState may still read Unchanged.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            var ignoredProperties = new List<string> { "ObjectState", "IsExpanded", "ObjectStateImage", "SmartwatchNumbersCompanyName", "WLOperatorName" };
            // Only an Unchanged row moves to Modified; an Added or Deleted row keeps its state
            // when edited, so an edited Added row stays Added.
            if (!ignoredProperties.Contains(propertyName) && this.ObjectState == ObjectState.Unchanged)
            {
                // Goes through the setter, which calls back here with ObjectState and
                // ObjectStateImage, both ignored, so the recursion ends after one level.
                this.ObjectState = ObjectState.Modified;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
