/*
 * Holds one text line of an offer (position, template reference, template name and free text) as a
 * grid row with change tracking. Every setter stores only differing values and hands its name to
 * NotifyPropertyChanged, which raises PropertyChanged and then moves an Unchanged record to
 * Modified. The ObjectState setter notifies ObjectState and ObjectStateImage, which are excluded
 * from promotion, so the icon updates without re-entering the setter. OfferId is hidden, Id is
 * read-only, and the remaining columns are editable.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace OfferSystem.Presentations {
    public class OfferTextLine : INotifyPropertyChanged
    {
        /// <summary>
        /// Hidden from generated columns. The early return below keeps equal assignments silent,
        /// and the two notifications never promote the state again because both names are ignored.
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
                if (objectState == value)
                    return;
                objectState = value;
                NotifyPropertyChanged(nameof(ObjectState));
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }
        WpfControls.Layout.ObjectState objectState = WpfControls.Layout.ObjectState.Unchanged;

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            // Derived from ObjectState on each read: Modified, Added and Deleted map to their icon
            // files in the WpfControls assembly, and any other state returns null, so no icon is
            // shown.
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
                // Equal values raise nothing. A new Id, even one set only by code since the grid
                // can't edit it, marks an Unchanged line Modified.
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged(nameof(Id));
                }
            }
        }
        int id;

        /// <summary>
        /// Hidden and read-only, so only code sets OfferId; setting it still counts as a change for
        /// ObjectState.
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
        /// TemplateId carries no Display attribute, so it has no Order and stays editable in the
        /// grid.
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

        [Display(Order = 4)]
        [DisplayName("Template")]
        [WpfControls.Attributes.DisplayViewLength()]
        public string Template
        {
            get
            {
                return template;
            }

            set
            {
                // Trace: an Unchanged line with Template "X" set to "Y" stores "Y", raises
                // Template, then becomes Modified and raises ObjectState and ObjectStateImage.
                if (template != value)
                {
                    template = value;
                    NotifyPropertyChanged(nameof(Template));
                }
            }
        }
        string template;

        [Display(Order = 5)]
        [DisplayName("Text")]
        [WpfControls.Attributes.DisplayViewLength()]
        public string Text
        {
            get
            {
                return text;
            }

            set
            {
                // String != compares contents, so a new string instance with the same text raises
                // nothing; null versus empty counts as a change.
                if (text != value)
                {
                    text = value;
                    NotifyPropertyChanged(nameof(Text));
                }
            }
        }
        string text;


        /// <summary>
        /// Each changed name reaches subscribers; with none attached, ?. skips the call.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the change, then marks the line Modified if it was Unchanged; it skips the
        /// state, the icon and IsExpanded.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            // Rebuilt on every call. Any name not listed here, including an empty string from an
            // outside caller, promotes an Unchanged line.
            var ignores = new System.Collections.Generic.List<string> {
                nameof(ObjectState),
                nameof(WpfControls.Layout.IExpandData.IsExpanded),
                nameof(ObjectStateImage)
            };
            if (!ignores.Contains(propertyName))
                if (ObjectState == WpfControls.Layout.ObjectState.Unchanged)
                    ObjectState = WpfControls.Layout.ObjectState.Modified;
        }
    }
}
