/*
 * Read-only extension type record for grid display, with the `Id` and audit fields marked
 * `ReadOnly` and `WLOperatorId` hidden from generated columns.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
namespace CustomerContracts.Model
{
    public class ExtensionType : INotifyPropertyChanged
    {
        [Display(Order = 2), DisplayName("Id"), ReadOnly(true)]
        public int Id { get; set; }
        [Display(AutoGenerateField = false)]
        public int WLOperatorId { get; set; }
        [Display(Order = 3), DisplayName("Name"), ReadOnly(true)]
        public string Name { get; set; }
        [Display(Order = 4), DisplayName("Created"), ReadOnly(true)]
        public DateTime? Created { get; set; }
        [Display(Order = 5), DisplayName("Created By"), ReadOnly(true)]
        public string CreatedUser { get; set; }
        [Display(Order = 5), DisplayName("Last Edit"), ReadOnly(true)]
        public DateTime? LastEdit { get; set; }
        [Display(Order = 5), DisplayName("Last Edit By"), ReadOnly(true)]
        public string LastEditUser { get; set; }
        /// <summary>
        /// Every property is a plain auto-property that raises no event. This protected method is
        /// the only way to raise `PropertyChanged`, and it can be used from derived types.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
