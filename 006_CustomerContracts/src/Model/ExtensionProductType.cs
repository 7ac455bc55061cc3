using CustomerContracts.Layout;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
namespace CustomerContracts.Model
{
    public class ExtensionProductType : INotifyPropertyChanged
    {
        private ObjectState objectState = ObjectState.Unchanged;
        [Display(Order = 2), DisplayName("Id"), ReadOnly(true)]
        public int Id {  get; set; }
        [Display(AutoGenerateField = false)]
        public int WLOperatorId { get; set; }
        [Display(AutoGenerateField = false)]
        public int ProductId {  get; set; }
        [Display(AutoGenerateField = false)]
        public int ExtensionTypeId { get; set; }
        private string productName;
        [Display(Order = 3), DisplayName("Product"), ReadOnly(true)]
        public string ProductName
        {
            get { return productName; }
            set
            {
                if (productName != value)
                {
                    productName = value;
                    NotifyPropertyChanged();
                }
            }
        }
        private string extensionName;
        [Display(Order = 4), DisplayName("Extension Type"), ReadOnly(true)]
        public string ExtensionName
        {
            get { return extensionName; }
            set
            {
                if (extensionName != value)
                {
                    extensionName = value;
                    NotifyPropertyChanged();
                }
            }
        }
        [Display(Order = 5), DisplayName("Created"), ReadOnly(true)]
        public DateTime Created { get; set; }
        [Display(Order = 6), DisplayName("Created By"), ReadOnly(true)]
        public string CreatedUser { get; set; }
        [Display(Order = 7), DisplayName("Last Edit"), ReadOnly(true)]
        public DateTime? LastEdit { get; set; }
        [Display(Order = 8), DisplayName("Last Edit By"), ReadOnly(true)]
        public string LastEditUser { get; set; }
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            // The field is set first so that the `ObjectStateImage` setter, which ignores its
            // argument, maps the new state. For example, Added gives the image path ending in
            // "Added.png".
            set { if (objectState != value) { objectState = value; ObjectStateImage = value.ToString(); NotifyPropertyChanged(); } }
        }
        private string objectStateImage;
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get { return objectStateImage; }
            set
            {
                // Modified, Added and Deleted each pick an image; every other state clears it to
                // null.
                string path = "pack://application:,,,/Mobiles;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        objectStateImage = path + "Modified.png"; break;
                    case ObjectState.Added:
                        objectStateImage = path + "Added.png"; break;
                    case ObjectState.Deleted:
                        objectStateImage = path + "Deleted.png"; break;
                    default:
                        objectStateImage = null; break;
                }

                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// `ExtensionType` carries no `Display` order and is hidden from generated columns. It is
        /// separate from the `ExtensionTypeId` and `ExtensionName` values stored on this row.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public virtual ExtensionType ExtensionType { get; set; }
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // This only raises the event. Editing `ProductName` or `ExtensionName` notifies but
            // leaves `ObjectState` as it was.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
