using Mobiles.Contracts.DTOs;

namespace Mobiles.Presentation
{
    /// <summary>
    /// A planned event of a mobile as the screens edit it.
    /// </summary>
    public class MobileEvent : MobileEventDTO
    {
        public MobileEvent()
        {
        }

        public MobileEvent(MobileEventDTO dto)
        {
            Id = dto.Id;
            TaskId = dto.TaskId;
            Note = dto.Note;
            ExecutionDate = dto.ExecutionDate;
            HandledDate = dto.HandledDate;
            Attempts = dto.Attempts;
            MobileId = dto.MobileId;
            EventType = dto.EventType;
            ScheduledBy = dto.ScheduledBy;
            Status = dto.Status;
            Created = dto.Created;
            DataBlob = dto.DataBlob;
            RatingLockSkip = dto.RatingLockSkip;
        }

        /// <summary>
        /// True for an event made in this session and not saved yet.
        /// </summary>
        public bool JustAdded { get; set; }

        /// <summary>
        /// The payload as a number (an addon id, a subscription type, a call limit, ...); null when
        /// the payload is empty or not a number.
        /// </summary>
        public int? DataBlobAsInt
        {
            get => int.TryParse(DataBlob, out int value) ? value : (int?)null;
            set => DataBlob = value?.ToString();
        }
    }
}
