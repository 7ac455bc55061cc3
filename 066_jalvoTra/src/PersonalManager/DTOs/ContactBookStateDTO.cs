/*
 * A contact book's email and whether its token has been set, plus a list of synchronization error
 * messages.
 */
using System.Collections.Generic;

namespace jalvoTra.PersonalManager.DTOs
{
    public class ContactBookStateDTO
    {
        public string Email { get; set; }

        public bool TokenSet { get; set; }
    }

    public class SynchronizationResultDTO
    {
        public List<string> Errors { get; set; }
    }
}
