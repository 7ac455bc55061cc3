// Stand-in for Outlook's COM interop assembly (Microsoft.Office.Interop.Outlook): the members used
// to read the contacts folder. Where an Outlook is installed, each object wraps its COM object,
// reached by late binding through its ProgID; where none is (Outlook is a desktop program these
// machines lack), the Application's contacts folder is one kept in memory (LocalContacts), empty
// unless its caller adds contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderOutbox = 4,
        olFolderSentMail = 5,
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderJournal = 11,
        olFolderNotes = 12,
        olFolderTasks = 13,
        olFolderDrafts = 16
    }

    /// <summary>The running (or started) Outlook, or the one kept in memory.</summary>
    public class Application
    {
        private readonly dynamic com;

        /// <summary>The contacts folder of the Outlook kept in memory, where none is installed.</summary>
        public static List<ContactItem> LocalContacts { get; } = new List<ContactItem>();

        public Application()
        {
            // Mono has no COM activation (GetTypeFromProgID throws there).
            var type = Environment.OSVersion.Platform == PlatformID.Win32NT ? Type.GetTypeFromProgID("Outlook.Application", false) : null;
            if (type != null)
                com = Activator.CreateInstance(type);
        }

        public NameSpace GetNamespace(string type)
        {
            return new NameSpace(com?.GetNamespace(type));
        }
    }

    public class NameSpace
    {
        private readonly dynamic com;

        internal NameSpace(object com) { this.com = com; }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            return new MAPIFolder(com?.GetDefaultFolder((int)folderType));
        }
    }

    public class MAPIFolder
    {
        private readonly dynamic com;

        internal MAPIFolder(object com) { this.com = com; }

        public Items Items => new Items(com == null ? (IEnumerable)Application.LocalContacts.ToList() : ((IEnumerable)com.Items).Cast<object>().Select(item => new ContactItem(item)));
    }

    /// <summary>The items of a folder; enumerating a contacts folder gives its contacts.</summary>
    public class Items : IEnumerable
    {
        private readonly IEnumerable items;

        internal Items(IEnumerable items) { this.items = items; }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class ContactItem
    {
        public ContactItem() { }

        internal ContactItem(object com)
        {
            dynamic contact = com;
            FullName = contact.FullName;
            MobileTelephoneNumber = contact.MobileTelephoneNumber;
            BusinessTelephoneNumber = contact.BusinessTelephoneNumber;
            HomeTelephoneNumber = contact.HomeTelephoneNumber;
        }

        public string FullName { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
    }
}
