/*
 * Holds an offer's Id, OfferId, Position and TemplateId as a grid row with change tracking. Each
 * setter ignores equal values and reports real changes to NotifyPropertyChanged, which raises
 * PropertyChanged and then moves an Unchanged record to Modified. The ObjectState setter also
 * notifies ObjectStateImage, so the derived icon column refreshes. Id is read-only, OfferId is
 * both hidden and read-only, and Position and TemplateId are editable.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace OfferSystem.Presentations {
    public class OfferTemplate : INotifyPropertyChanged
    {
        /// <summary>
        /// Hidden from generated columns; the state shows only as the icon in ObjectStateImage. New
        /// instances start Unchanged.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public WpfControls.Layout.ObjectState ObjectState
        {
            get
            {
                return objectState;
            }
            set
            {
                // An equal value returns early. A new one notifies under the names ObjectState and
                // ObjectStateImage, which the ignore list excludes, so the setter does not re-enter itself.
                if (objectState == value)
                    return;
                objectState = value;
                NotifyPropertyChanged(nameof(ObjectState));
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }
        WpfControls.Layout.ObjectState objectState = WpfControls.Layout.ObjectState.Unchanged;

        /// <summary>
        /// Null when the state has no matching icon, e.g. Unchanged.
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            // Derived on each read and stored nowhere. It refreshes only through the second
            // notification in the ObjectState setter.
            get
            {
                string s = "pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case WpfControls.Layout.ObjectState.Modified:
                        return s + "Modified.png";
                    case WpfControls.Layout.ObjectState.Added:
                        return s + "Added.png";
                    case WpfControls.Layout.ObjectState.Deleted:
                        return s + "Deleted.png";
                }
                return null;
            }
        }

        [Display(Order = 2)]
        [DisplayName("Id")]
        [WpfControls.Attributes.DisplayViewLength()]
        [ReadOnly(true)]
        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                // Equal values return without events, so assigning the same Id again keeps the
                // record Unchanged.
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged(nameof(Id));
                }
            }
        }
        int id;

        /// <summary>
        /// Hidden and read-only in the grid. Setting it from code still promotes an Unchanged
        /// record.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int OfferId
        {
            get
            {
                return offerId;
            }

            set
            {
                if (offerId != value)
                {
                    offerId = value;
                    NotifyPropertyChanged(nameof(OfferId));
                }
            }
        }
        int offerId;

        [Display(Order = 3)]
        [DisplayName("Position")]
        [WpfControls.Attributes.DisplayViewLength()]
        public int Position
        {
            get
            {
                return position;
            }

            set
            {
                if (position != value)
                {
                    position = value;
                    NotifyPropertyChanged(nameof(Position));
                }
            }
        }
        int position;

        /// <summary>
        /// TemplateId has no Display attribute, so it gets no Order. It has no ReadOnly attribute
        /// either, so the grid may edit it.
        /// </summary>
        [DisplayName("Template Id")]
        [WpfControls.Attributes.DisplayViewLength()]
        public int TemplateId
        {
            get
            {
                return templateId;
            }

            set
            {
                if (templateId != value)
                {
                    templateId = value;
                    NotifyPropertyChanged(nameof(TemplateId));
                }
            }
        }
        int templateId;


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Notify first, then promote Unchanged to Modified; the names in the list never mark the
        /// record.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            var ignores = new System.Collections.Generic.List<string> {
                nameof(ObjectState),
                nameof(WpfControls.Layout.IExpandData.IsExpanded),
                nameof(ObjectStateImage)
            };
            // Example: changing TemplateId from 3 to 4 on an Unchanged record passes this check
            // and ends with the record Modified. A later change from 4 to 5 only raises
            // TemplateId.
            if (!ignores.Contains(propertyName))
                if (ObjectState == WpfControls.Layout.ObjectState.Unchanged)
                    ObjectState = WpfControls.Layout.ObjectState.Modified;
        }
    }
}
