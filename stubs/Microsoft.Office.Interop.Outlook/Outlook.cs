// Stand-in for Outlook's COM interop assembly (Microsoft.Office.Interop.Outlook): the members used
// to read the contacts folder. Each object wraps the COM object of an installed Outlook, reached by
// late binding through its ProgID; where Outlook is not installed, creating the Application fails
// as the interop assembly does.
using System;
using System.Collections;
using System.Runtime.InteropServices;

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

    /// <summary>The running (or started) Outlook.</summary>
    public class Application
    {
        private readonly dynamic com;

        public Application()
        {
            var type = Type.GetTypeFromProgID("Outlook.Application", false);
            if (type == null)
                throw new COMException("Retrieving the COM class factory for component Outlook.Application failed: Outlook is not installed.", unchecked((int)0x80040154));
            com = Activator.CreateInstance(type);
        }

        public NameSpace GetNamespace(string type)
        {
            return new NameSpace(com.GetNamespace(type));
        }
    }

    public class NameSpace
    {
        private readonly dynamic com;

        internal NameSpace(object com) { this.com = com; }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            return new MAPIFolder(com.GetDefaultFolder((int)folderType));
        }
    }

    public class MAPIFolder
    {
        private readonly dynamic com;

        internal MAPIFolder(object com) { this.com = com; }

        public Items Items => new Items(com.Items);
    }

    /// <summary>The items of a folder; enumerating a contacts folder gives its contacts.</summary>
    public class Items : IEnumerable
    {
        private readonly dynamic com;

        internal Items(object com) { this.com = com; }

        public IEnumerator GetEnumerator()
        {
            foreach (object item in (IEnumerable)com)
                yield return new ContactItem(item);
        }
    }

    public class ContactItem
    {
        private readonly dynamic com;

        internal ContactItem(object com) { this.com = com; }

        public string FullName => (string)com.FullName;
        public string MobileTelephoneNumber => (string)com.MobileTelephoneNumber;
        public string BusinessTelephoneNumber => (string)com.BusinessTelephoneNumber;
        public string HomeTelephoneNumber => (string)com.HomeTelephoneNumber;
    }
}
