/*
 * Defines the typed results that the dialogs return: a generic wrapper pairing a Windows Forms
 * DialogResult response with a data payload, plus the payload classes for move, withhold, reserve,
 * number search and new-series dialogs.
 */
using NumberCentral.Contracts.DTO;
using NumberCentral.Contracts.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace NumberCentral.Dialogs.DialogResults
{
    /// <summary>
    /// Base class for all DialogResults. Contains response enum and Data container.
    /// </summary>
    public class DialogResult<TData>
    {
        /// <summary>
        /// Both values are fixed here; the protected setters let only this class or a subclass
        /// change them afterwards.
        /// </summary>
        public DialogResult(DialogResult response, TData data)
        {
            Response = response;
            Data = data;
        }

        /// <summary>
        /// The container for the data passed from the closed dialog back to the caller.
        /// </summary>
        public DialogResult Response { get; protected set; }
        public TData Data { get; protected set; }
    }

    public class MoveWLResult
    {
        /// <summary>
        /// These properties are private, so nothing outside MoveWLResult can read or set them.
        /// </summary>
        private bool Success { get; set; }
        private int OldWLID { get; set; }
        private int NewWLID { get; set; }
        /// <summary>
        /// This NumberDTO comes from Mobiles.Contracts.DTOs, not the NumberCentral.Contracts.DTO
        /// type used by ReserveResult.
        /// </summary>
        private List<Mobiles.Contracts.DTOs.NumberDTO> MovedNumbers { get; set; }
    }

    public class WithholdResult
    { }
    
    public class ReserveResult
    {
        /// <summary>
        /// Leaves ReservedNumbers null; the other constructor stores the given list itself.
        /// </summary>
        public ReserveResult()
        { }
        public ReserveResult(List<NumberDTO> numbers)
        {
                ReservedNumbers = numbers;
        }
        public List<NumberDTO> ReservedNumbers { get; set; }
    }

    public class NumberSearchResult
    {
        public long SelectedNumber { get; set; }
    }

    public class NewNumberSerie
    {
        public int RangeFrom { get; set; }
        public int RangeTo { get; set; }
        public string RangeHolderCPSId { get; set; }
        public NetworkOperator NetworkOperator { get; set; }
    }
}
