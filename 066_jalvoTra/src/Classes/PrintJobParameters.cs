/*
 * Carries the settings for one print or send job: program and job, record IDs, file type, mail
 * addresses, subject and body, attachment paths, signature options, login row and company. Only
 * AttachAttachmentsToTask gets a value in the constructor. Every other property keeps its type
 * default until set, so RecordIds and AttachmentFilePaths start out null.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WebOrderModel;
using WebOrderModel.WCFServiceClasses;

namespace jalvoTra.Classes
{
    public class PrintJobParameters
    {
        public PrintJobParameters()
        {
            // Attachements should be gathered by default
            AttachAttachmentsToTask = true;
        }

        public string Title { get; set; }

        public int PrintJob { get; set; }

        public string ProgramName { get; set; }
        
        public bool AttachAttachmentsToTask { get; set; }

        public EnumPrintFileType FileType { get; set; }

        public int[] RecordIds { get; set; }

        public string From { get; set; }

        public string To { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public string CC { get; set; }

        public string BCC { get; set; }

        public List<string> AttachmentFilePaths { get; set; }

        public jalvoTra.Emails.SignatureType SignaturType { get; set; }

        public bool addSignatureToBody { get; set; }

        public bool addSignatureToHtmlBody { get; set; }

        public DataRow RowLogin { get; set; }

        public int Company { get; set; }

        public bool PrintSync { get; set; }
    }
}
