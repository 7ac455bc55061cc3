/*
 * Wraps a storage movement detail DTO as a grid row with two columns. One is a status string held
 * by this object; the other is the unique ID read from the DTO.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using Telerik.Windows.Controls;
using WpfControls.Attributes;
using Warehouse.Contracts.DTO;
using Warehouse.Core.Mappers;

namespace Warehouse.Presentations
{
    public class TransactionDetail
    {
        public TransactionDetail(StorageMovementDetailDTO data)
        {
            this.data = data;
        }

        [Display(AutoGenerateField = false)]
        public StorageMovementDetailDTO Data { get => data; set => data = value; }
        StorageMovementDetailDTO data;

        /// <summary>
        /// Starts empty and is never derived from the DTO. It holds only what a caller assigns, and
        /// changing it does not notify the view.
        /// </summary>
        private string moveStatus = "";

        [Display(Order = 1), DisplayName("Status"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string MoveStatus { get => moveStatus; set => moveStatus = value; }

        [Display(Order = 2), DisplayName("Unique ID"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), DisplayAlignment(TextAlignment.Right)]
        public string UniqueID { get => data.UniqueID; }
    }
}
