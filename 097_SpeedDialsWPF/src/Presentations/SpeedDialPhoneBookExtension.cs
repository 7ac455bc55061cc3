/*
 * Holds one assignment of a SIP extension to a speed-dial phone book as an editable row, keeping
 * both ids hidden and showing their names. It also carries two lists, SIPExtensions and
 * PhoneBooks; replacing either one is announced but never marks the row Modified. Setters skip
 * equal values and go through NotifyPropertyChanged, which raises the change and ObjectStateImage.
 * It turns an Unchanged row into Modified except for the names in its filter, which here include
 * Id and both lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SIPExtensionSystem.Contracts.DTOs;
using WpfControls.Attributes;
using WpfControls;
using WpfControls.Layout;

namespace SpeedDialsWPF.Presentations
{
    public class SpeedDialPhoneBookExtension : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Added or Deleted must be assigned from outside; later edits keep that state, because
        /// only Unchanged is promoted.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                if (objectState == value)
                    return;
                objectState = value;
                NotifyPropertyChanged("ObjectState");
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                string imageRootPath = @"pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return imageRootPath + "Modified.png";
                    case ObjectState.Added:
                        return imageRootPath + "Added.png";
                    case ObjectState.Deleted:
                        return imageRootPath + "Deleted.png";
                    default:
                        return null;
                }
            }
        }

        int id;
        [ReadOnly(true)]
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                if (id == value)
                    return;
                id = value;
                NotifyPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Hidden int id paired with the visible SpeedDialPhoneBookName; the two are set
        /// independently, so nothing here keeps them consistent.
        /// </summary>
        int speedDialPhoneBookId;
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int SpeedDialPhoneBookId
        {
            get
            {
                return speedDialPhoneBookId;
            }
            set
            {
                if (speedDialPhoneBookId == value)
                    return;
                speedDialPhoneBookId = value;
                NotifyPropertyChanged("SpeedDialPhoneBookId");
            }
        }

        /// <summary>
        /// Has no ReadOnly attribute, unlike the id fields, so generated views may allow it to be
        /// edited.
        /// </summary>
        string speedDialPhoneBookName;
        [Display(Order = 3)]
        [DisplayName("Phonebook")]
        public string SpeedDialPhoneBookName
        {
            get
            {
                return speedDialPhoneBookName;
            }
            set
            {
                if (speedDialPhoneBookName == value)
                    return;
                speedDialPhoneBookName = value;
                NotifyPropertyChanged("SpeedDialPhoneBookName");
            }
        }

        int sipExtensionId;
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int SIPExtensionId
        {
            get
            {
                return sipExtensionId;
            }
            set
            {
                if (sipExtensionId == value)
                    return;
                sipExtensionId = value;
                NotifyPropertyChanged("SIPExtensionId");
            }
        }

        string sipExtensionName;
        /// <summary>
        /// Order 2 puts the extension name before the phone book name (Order 3) in generated views.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Extension")]
        public string SIPExtensionName
        {
            get
            {
                return sipExtensionName;
            }
            set
            {
                if (sipExtensionName == value)
                    return;
                sipExtensionName = value;
                NotifyPropertyChanged("SIPExtensionName");
            }
        }

        /// <summary>
        /// Uses the same reference-only guard as the other list: mutating the list raises nothing,
        /// and a new instance raises SIPExtensions without marking the row Modified.
        /// </summary>
        [Display(AutoGenerateField = false)]
        List<SIPExtensionSimpleDTO> sipExtensions = new List<SIPExtensionSimpleDTO>();
        public List<SIPExtensionSimpleDTO> SIPExtensions
        {
            get
            {
                return sipExtensions;
            }
            set
            {
                if (sipExtensions == value)
                    return;
                sipExtensions = value;
                NotifyPropertyChanged("SIPExtensions");
            }
        }

        [Display(AutoGenerateField = false)]
        List<SpeedDialPhoneBook> phoneBooks = new List<SpeedDialPhoneBook>();
        public List<SpeedDialPhoneBook> PhoneBooks
        {
            get
            {
                return phoneBooks;
            }
            set
            {
                if (phoneBooks == value)
                    return;
                phoneBooks = value;
                NotifyPropertyChanged("PhoneBooks");
            }
        }


        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The nested call raises ObjectStateImage first. Inside it the name equals
            // ObjectStateImage, which both ends the recursion and is filtered.
            if (propertyName != "ObjectStateImage")
                NotifyPropertyChanged("ObjectStateImage");

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

            // Id is filtered here, so assigning Id leaves the state alone, whereas in SpeedDial
            // and SpeedDialPhoneBook setting Id marks the row Modified.
            List<string> notificationFilter = new List<string>() { "ObjectState", "IsExpanded", "ObjectStateImage", "Id", "PhoneBooks", "SIPExtensions" };

            // Example: setting SIPExtensionName on an Unchanged row raises ObjectStateImage,
            // SIPExtensionName, ObjectStateImage, ObjectState and leaves the row Modified; the
            // same on an Added row raises only the first two.
            if (!notificationFilter.Contains(propertyName))
                if (ObjectState == ObjectState.Unchanged)
                    ObjectState = ObjectState.Modified;
        }

    }
}
