/*
 * Holds one extension row for WPF grids, and each setter raises PropertyChanged only when the
 * value really changes. Every notification first re-announces ObjectStateImage so a bound status
 * icon refreshes. The first real change of an Unchanged row moves ObjectState to Modified, while
 * Added and Deleted rows keep their state. The DataAnnotations attributes choose which columns are
 * generated, set their order and headers, and make them read-only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace PhoneActionAutomations.Presentations
{
    /// <summary>
    /// One extension (number) an automation listens on, tracked by the same ObjectState rules as
    /// its parent.
    /// </summary>
    public class PhoneAutomationExtension : INotifyPropertyChanged
    {
        /// <summary>
        /// New rows start Unchanged, so filling a row through its setters marks it Modified unless
        /// ObjectState is set back afterwards.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState { get => objectState; set { if (objectState == value) return; objectState = value; NotifyPropertyChanged(nameof(ObjectState)); } }
        [Display(Order = 1)]
        public string ObjectStateImage {
            get
            {
                // A WPF pack URI into the WpfControls assembly's Images folder; each state appends
                // its own icon file name.
                string basePath = "pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified: return basePath + "Modified.png";
                    case ObjectState.Added: return basePath + "Added.png";
                    case ObjectState.Deleted: return basePath + "Deleted.png";
                    // Unchanged, and any state not listed, has no icon, so bindings receive null.
                    default:
                        return null;
                }
            }
        }

        private int id;
        [DisplayName("Id")]
        [Display(Order = 2)]
        [ReadOnly(true)]
        public int Id { get => id; set { if (id == value) return; id = value; NotifyPropertyChanged(nameof(Id)); } }

        private int phoneAutomationId;
        [Display(AutoGenerateField = false)]
        public int PhoneAutomationId { get => phoneAutomationId; set { if (phoneAutomationId == value) return; phoneAutomationId = value; NotifyPropertyChanged(nameof(PhoneAutomationId)); } }

        private decimal extension;
        [Display(Order = 3)]
        [DisplayName("Extension")]
        [ReadOnly(true)]
        public decimal Extension { get => extension; set { if (extension == value) return; extension = value; NotifyPropertyChanged(nameof(Extension)); } }

        private DateTime created;
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created { get => created; set { if (created == value) return; created = value; NotifyPropertyChanged(nameof(Created)); } }

        private string createdUser;
        [DisplayName("Created User")]
        [ReadOnly(true)]
        public string CreatedUser { get => createdUser; set { if (createdUser == value) return; createdUser = value; NotifyPropertyChanged(nameof(CreatedUser)); } }

        private DateTime lastEdit;
        [DisplayName("Last Edit")]
        [ReadOnly(true)]
        public DateTime LastEdit { get => lastEdit; set { if (lastEdit == value) return; lastEdit = value; NotifyPropertyChanged(nameof(LastEdit)); } }

        private string lastEditUser;
        [DisplayName("Last Edit User")]
        [ReadOnly(true)]
        public string LastEditUser { get => lastEditUser; set { if (lastEditUser == value) return; lastEditUser = value; NotifyPropertyChanged(nameof(LastEditUser)); } }

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Announces the icon first for every other property. The name check stops this call
            // from recursing on itself forever.
            if (propertyName != nameof(ObjectStateImage))
            { NotifyPropertyChanged(nameof(ObjectStateImage)); }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // No IsExpanded property exists in this class, but the name is listed anyway, so a
            // notification under that name never marks the row Modified.
            var skippedProperties = new List<string>
            {
                nameof(ObjectState),
                "IsExpanded",
                nameof(ObjectStateImage)
            };

            // Example: on an Unchanged row, setting Extension from 100 to 101 raises
            // ObjectStateImage (still null), then Extension. ObjectState then becomes Modified,
            // which raises ObjectStateImage again, now the Modified icon, and then ObjectState.
            // ObjectState is in the skipped list, so the chain stops there.
            if (!skippedProperties.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            { ObjectState = ObjectState.Modified; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
