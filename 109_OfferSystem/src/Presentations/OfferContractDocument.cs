/*
 * Describes one file attached to a contract: its id, contract id, file id, file name and creation
 * time, as a bindable object. Each setter skips equal values and otherwise raises PropertyChanged.
 * Nothing here tracks an edit state. Only Id, FileName and Created are meant for generated
 * columns.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;

namespace OfferSystem.Presentations
{
    public class OfferContractDocument : INotifyPropertyChanged
    {
        #region public properties

        private int id;
        [Display(Order = 1)]
        [DisplayName("Id")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public int Id 
        { 
            get => id;
            set
            {
                if (id == value) return;
                id = value;
                NotifyPropertyChanged(nameof(Id));
            }
        }

        private int contractId;
        /// <summary>
        /// Hidden from generated columns and read-only. It is an int, so it is stored and compared
        /// as a number.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int ContractId 
        { 
            get => contractId;
            set
            {
                if (contractId == value) return;
                contractId = value;
                NotifyPropertyChanged(nameof(ContractId));
            }
        }

        private int fileId;
        /// <summary>
        /// Hidden like ContractId. Only FileName names the file for display.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int FileId 
        { 
            get => fileId;
            set
            {
                if (fileId == value) return;
                fileId = value;
                NotifyPropertyChanged(nameof(FileId));
            }
        }

        private string fileName;
        /// <summary>
        /// Captioned "Name" and placed second, between Id and Created.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Name")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public string FileName 
        { 
            get => fileName;
            set
            {
                if (fileName == value) return;
                fileName = value;
                NotifyPropertyChanged(nameof(FileName));
            }
        }

        private System.DateTime created;
        [Display(Order = 3)]
        [DisplayViewLength]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public System.DateTime Created 
        { 
            get => created;
            set
            {
                if (created == value) return;
                created = value;
                NotifyPropertyChanged(nameof(Created));
            }
        }

        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Plain notification with no side effects. An equal assignment never reaches it because
        /// each setter returns first.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
