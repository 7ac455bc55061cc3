/*
 * Wraps a MailboxDTO for grid display. State flags become icon bytes, dates and counts become
 * text, and four editable settings sit behind setters that raise HasChanges. The constructor
 * copies everything once, so later DTO changes are not seen. The greeting flags are kept for
 * IsGreetingSet lookups.
 */
using jalvoTra.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Linq.Expressions;

namespace jalvoTra.Voicemail
{
    public class MailboxPresenter
    {
        /// <summary>
        /// Filled in the constructor with exactly Busy, Unavail and Temp.
        /// </summary>
        private Dictionary<GreetingType, bool> _isGreetingSet = new Dictionary<GreetingType, bool>();
        private string _email;
        private bool _missedCallsSMS;
        private bool _newMessagesSMS;
        private bool _newMessagesEmail;

        /// <summary>
        /// Any of the four editable setters sets this, even when the value is unchanged, and
        /// nothing here clears it.
        /// </summary>
        internal bool HasChanges { get; set; } = false;

        public MailboxPresenter(MailboxDTO dto)
        {
            Mailbox = dto.MailboxID;
            PinSet = SetStateImage(dto.PinSet);
            Name = dto.Name;
            _email = dto.Email;
            _missedCallsSMS = dto.MissedCallSMS;
            _newMessagesSMS = dto.NewMessageSMS;
            _newMessagesEmail = dto.NewMessagesEmail;
            // Gives the date in default formatting followed by the source in brackets, or an empty
            // string when no PIN change date exists.
            PinChanged = dto.PinChangedDate.HasValue ? $"{dto.PinChangedDate} ({dto.PinChangedSource})" : "";
            BusyMsg = SetStateImage(dto.HasBusyMessage);
            _isGreetingSet.Add(GreetingType.Busy, dto.HasBusyMessage);
            UnavailMsg = SetStateImage(dto.HasUnavailableMessage);
            _isGreetingSet.Add(GreetingType.Unavail, dto.HasUnavailableMessage);
            TempMsg = SetStateImage(dto.HasTempMessage);
            _isGreetingSet.Add(GreetingType.Temp, dto.HasTempMessage);
            // The warning icon appears only when BlockedDate lies less than 5 hours before
            // DateTime.UtcNow. For example, a block 3 hours ago shows it, while one 6 hours ago
            // gives null.
            IsBlocked = dto.BlockedDate.HasValue && DateTime.UtcNow - dto.BlockedDate.Value < TimeSpan.FromHours(5) ? blocked.Value : null;
            // Total adds new and old, e.g. 2 new and 5 old gives "New: 2, Total: 7".
            MessageOverview = $"New: {dto.NewMessages}, Total: {dto.NewMessages + dto.OldMessages}";
        }

        /// <summary>
        /// Any key other than the three added in the constructor makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public bool IsGreetingSet(GreetingType type)
        {
            return _isGreetingSet[type];
        }

        /// <summary>
        /// Encodes the resource image as BMP bytes for the grid cells.
        /// </summary>
        private static byte[] ToByteArray(Image image)
        {
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Bmp);
                return ms.ToArray();
            }
        }

        private byte[] SetStateImage(bool set)
            => set ? stateSet.Value : stateUnset.Value;

        private static Lazy<byte[]> stateSet
            => new Lazy<byte[]>(() => ToByteArray(Resources.state_set));

        private static Lazy<byte[]> stateUnset
            => new Lazy<byte[]>(() => ToByteArray(Resources.state_unset));

        private static Lazy<byte[]> blocked
            => new Lazy<byte[]>(() => ToByteArray(Resources.dialog_warning));

        public string Mailbox { get; }
        public byte[] IsBlocked { get; private set; }
        public byte[] PinSet { get; private set; }
        public string Name { get; }

        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                HasChanges = true;
                _email = value;
            }
        }

        public string PinChanged { get; }

        public bool MissedCallsSMS
        {
            get
            {
                return _missedCallsSMS;
            }
            set
            {
                HasChanges = true;
                _missedCallsSMS = value;
            }
        }

        public bool NewMessagesSMS
        {
            get
            {
                return _newMessagesSMS;
            }
            set
            {
                HasChanges = true;
                _newMessagesSMS = value;
            }
        }

        public bool NewMessagesEmail
        {
            get
            {
                return _newMessagesEmail;
            }
            set
            {
                HasChanges = true;
                _newMessagesEmail = value;
            }
        }

        public byte[] BusyMsg { get; private set; }
        public byte[] UnavailMsg { get; private set; }
        public byte[] TempMsg { get; private set; }

        public string MessageOverview { get; private set; }
    }
}
