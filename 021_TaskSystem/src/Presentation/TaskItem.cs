/*
 * Holds one task line as a bindable row for a WPF grid. Each settable property keeps a backing
 * field, returns early when the new value equals the stored one, and otherwise raises
 * PropertyChanged through NotifyPropertyChanged. That same method also moves ObjectState from
 * Unchanged to Modified, so the item marks itself as edited the first time any tracked property
 * really changes. The Display and ReadOnly attributes decide which properties a generated grid
 * shows, in what column order, and that they cannot be edited there. The email members are
 * computed on each read from EmailInformation and raise no notifications of their own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;
using WpfControls.DataGridHelper;
using WpfControls.Layout;

namespace TaskSystem.Presentation
{
    public class TaskItem : INotifyPropertyChanged
    {
        #region --- Fields ---

        private int id;
        private int wlOperatorId;
        private int taskId;
        private string requestTaskStatus;
        private string comment;
        private string commentText;
        private int? mailNo;
        private string sentTo;
        private string emailTo;
        private int? requestTaskId;
        private int? requestTaskStatusId;
        private DateTime? created;
        private string createdUser;
        private DateTime? lastEdit;
        private string lastEditUser;
        /// <summary>
        /// Starts as Unchanged, so filling a new item through its setters leaves it Modified unless
        /// ObjectState is assigned again afterwards.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;

        #endregion

        #region --- Properties ---

        /// <summary>
        /// Hidden from generated columns. Its setter passes the name "ObjectState", which is in
        /// NotifyPropertyChanged's exempt list, so changing the state never changes the state
        /// again. Setting it back to Unchanged after a save therefore stays in place.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => this.objectState;
            set
            {
                // Guard used by every setter: equal values raise no event and leave ObjectState
                // untouched. For strings this compares text, and for nullable fields null equals
                // only null.
                if (this.objectState == value)
                    return;
                this.objectState = value;
                this.NotifyPropertyChanged("ObjectState");
            }
        }

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int Id
        {
            get => this.id;
            set
            {
                if (this.id == value)
                    return;
                this.id = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int WLOperatorId
        {
            get => this.wlOperatorId;
            set
            {
                if (this.wlOperatorId == value)
                    return;
                this.wlOperatorId = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int TaskId
        {
            get => this.taskId;
            set
            {
                if (this.taskId == value)
                    return;
                this.taskId = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public string RequestTaskStatus
        {
            get => this.requestTaskStatus;
            set
            {
                if (this.requestTaskStatus == value)
                    return;
                this.requestTaskStatus = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// True only when RequestTaskStatus holds non-whitespace text. For example, null, "" and "
        /// " all give false. It is computed on each read and raises no PropertyChanged when
        /// RequestTaskStatus changes.
        /// </summary>
        public bool RequestTaskStatusSet
        {
            get
            {
                return !string.IsNullOrWhiteSpace(this.RequestTaskStatus);
            }
        }

        /// <summary>
        /// Hidden from the grid. CommentText is the column shown under the header "Comment".
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public string Comment
        {
            get => this.comment;
            set
            {
                if (this.comment == value)
                    return;
                this.comment = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The Order values 2 to 6 on the visible properties place the columns as CommentText,
        /// MailNo, SentTo, EmailTo, RequestTaskId.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Comment")]
        [ReadOnly(true)]
        public string CommentText
        {
            get => this.commentText;
            set
            {
                if (this.commentText == value)
                    return;
                this.commentText = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(Order = 3)]
        [DisplayName("Mail No")]
        [ReadOnly(true)]
        public int? MailNo
        {
            get => this.mailNo;
            set
            {
                if (this.mailNo == value)
                    return;
                this.mailNo = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(Order = 4)]
        [DisplayName("Sent To")]
        [ReadOnly(true)]
        public string SentTo
        {
            get => this.sentTo;
            set
            {
                if (this.sentTo == value)
                    return;
                this.sentTo = value;
                this.NotifyPropertyChanged();
            }
        } 

        [Display(Order = 5)]
        [DisplayName("Email To")]
        [ReadOnly(true)]
        public string EmailTo
        {
            get => this.emailTo;
            set
            {
                if (this.emailTo == value)
                    return;
                this.emailTo = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(Order = 6)]
        [DisplayName("Request Task Id")]
        [ReadOnly(true)]
        public int? RequestTaskId
        {
            get => this.requestTaskId;
            set
            {
                if (this.requestTaskId == value)
                    return;
                this.requestTaskId = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int? RequestTaskStatusId
        {
            get => this.requestTaskStatusId;
            set
            {
                if (this.requestTaskStatusId == value)
                    return;
                this.requestTaskStatusId = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public string EmailFrom
        {
            get
            {
                return EmailInformation?.EmailFrom;
            }
        }

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public string EmailFromImage
        {
            get
            {
                // Gives an empty string when there is no EmailInformation, and otherwise a pack
                // URI to an image resource in the TaskSystem assembly. The image path is returned
                // even when EmailFrom is empty, so it can be set while EmailFromSet is false.
                return EmailInformation == null ? "" : @"pack://application:,,,/TaskSystem;component/Images/Reply_email_icon.png";
            }
        }

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public bool EmailFromSet
        {
            get
            {
                // False when EmailInformation is null or its EmailFrom is null or empty. Unlike
                // RequestTaskStatusSet, a whitespace-only address counts as set.
                return EmailInformation == null ? false : !string.IsNullOrEmpty(EmailInformation.EmailFrom);
            }
        }

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public DateTime? Created
        {
            get => this.created;
            set
            {
                if (this.created == value)
                    return;
                this.created = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get => this.createdUser;
            set
            {
                if (this.createdUser == value)
                    return;
                this.createdUser = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public DateTime? LastEdit
        {
            get => this.lastEdit;
            set
            {
                if (this.lastEdit == value)
                    return;
                this.lastEdit = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get => this.lastEditUser;
            set
            {
                if (this.lastEditUser == value)
                    return;
                this.lastEditUser = value;
                this.NotifyPropertyChanged();
            }
        } 
        #endregion

        /// <summary>
        /// Plain auto-property. Assigning it raises no PropertyChanged and does not change
        /// ObjectState, so views bound to EmailFrom, EmailFromImage or EmailFromSet are not told to
        /// re-read.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public TaskItemEmailInformationDTO EmailInformation { get; set; }

        #region --- NotifyPropertyChanged ---

        /// <summary>
        /// CallerMemberName fills in the calling property's name. The event is raised before the
        /// state check, so handlers for that property still see the old ObjectState. When the state
        /// then flips, a second PropertyChanged follows for "ObjectState".
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // Names in this list never mark the item as edited. Only Unchanged moves to Modified,
            // and any other state is left as it is. Example: setting MailNo from null to 5 on an
            // Unchanged item raises "MailNo", then "ObjectState", and the state becomes Modified.
            if (!new List<string>() { "ObjectState", "IsExpanded", "ObjectStateImage" }.Contains(propertyName) && 
                this.ObjectState == ObjectState.Unchanged)
                this.ObjectState = ObjectState.Modified;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
