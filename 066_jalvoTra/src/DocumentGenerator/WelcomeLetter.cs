/*
 * Builds a welcome or notification letter for one mobile number as a PDF from an ERP document
 * template, then may print it and queue an email. PrintInternal picks the template record from the
 * letter type, or the eSim record when the number's active main card is an eSim. It then fills
 * bookmarks, a QR code picture for eSim and an add-on table, renders the PDF once, and routes it
 * by letter type. JalvoTraDocument loads the email fields of one template record, and
 * WelcomeLetter keeps these per record id for the life of the instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using jalvoTra.Properties;
using Mobiles.Contracts.DTOs;
using CompanyDTO = Mobiles.Contracts.DTOs.CompanyDTO;
using Mobiles.Contracts.Enums;

namespace jalvoTra.DocumentGenerator
{
    public class WelcomeLetter
    {
        /// <summary>
        /// Created on the first call and kept across calls, so a template row is read at most once
        /// per instance and record id.
        /// </summary>
        private Dictionary<int, JalvoTraDocument> _erpDocument = null;

        /// <summary>
        /// A null mobile returns with no output, and a null company or subscription is replaced by
        /// an empty DTO. printOut only matters for the welcome types and sendEmail only for the
        /// types in the email switch. bookmarkValues feeds both the document bookmarks and the body
        /// tags, and a null dictionary makes the foreach throw.
        /// </summary>
        public void PrintInternal(MobileDTO mobile, CompanyDTO mobileCompany, SubscriptionDTO mobileSubscription, EnumERPDocument letterType,
            bool printOut, Dictionary<string, string> bookmarkValues, bool sendEmail = true)
        {
            if (mobile == null)
            {
                return;
            }

            if (mobileCompany == null)
                mobileCompany = new CompanyDTO();

            if (mobileSubscription == null)
                mobileSubscription = new SubscriptionDTO();

            if (_erpDocument == null)
                _erpDocument = new Dictionary<int, JalvoTraDocument>();

            // The card used is the first main card that is still open, carries the mobile's own
            // number and has a non-blank ICC. When none matches, simCard is null and the letter
            // keeps the requested type.
            var simCard = mobile.Cards
                .FirstOrDefault(c => c.Type == CardType.Main
                                     && !c.Closed.HasValue
                                     && c.MSISDN == mobile.MobileNumber
                                     && !string.IsNullOrWhiteSpace(c.ICC));

            int recID = (int)letterType;
            bool isESim = false;
            if (simCard?.SimCard != null)
            {
                if (simCard.SimCard.Type == SimCardType.eSim)
                {
                    // Both the record id and the letter type switch here, so the template, file
                    // name, print and email branches all follow the eSim letter.
                    recID = 959; //Welcome Letter eSim
                    letterType = EnumERPDocument.Letters_VelkomstErhvervNy_ESim;
                    isESim = true;
                }
            }

            if (!_erpDocument.ContainsKey(recID))
                _erpDocument[recID] = new JalvoTraDocument(letterType);

            string emailTo = _erpDocument[recID].EmailTo;
            string emailSubject = _erpDocument[recID].EmailSubject;
            string emailFrom = _erpDocument[recID].EmailFrom;

            var doc = DocumentCommon.CreateDocumentFromRecId(recID);
            doc.LogoFilePath = DocumentCommon.GetLogoPath(mobileCompany.Id);
            emailSubject = emailSubject.ReplaceTagsToContent("<%Mobile%>", mobile.MobileNumber);
            // This is the name for types not listed below. For example, a welcome letter for
            // 12345678 becomes "Velkomst 12345678.pdf", and doc.FileName then holds "Velkomst
            // 12345678".
            string fileName = mobile.MobileNumber + ".pdf";

            switch (letterType)
            {
                case EnumERPDocument.Letters_VelkomstErhverv:
                case EnumERPDocument.Letters_VelkomstErhvervNy:
                case EnumERPDocument.Letters_VelkomstErhvervPortering:
                case EnumERPDocument.Letters_VelkomstErhvervMigration:
                case EnumERPDocument.Letters_VelkomstErhvervNy_ESim:
                    fileName = "Velkomst " + mobile.MobileNumber + ".pdf";
                    break;
                case EnumERPDocument.Letters_EmailDobbeltNy:
                case EnumERPDocument.Letters_EmailDobbeltPortering:
                    fileName = "EmailDobbelt " + mobile.MobileNumber + ".pdf";
                    break;
                case EnumERPDocument.Letters_EmailSendt:
                    fileName = "Email " + mobile.MobileNumber + ".pdf";
                    break;
            }
            doc.FileName = Path.GetFileNameWithoutExtension(fileName);
            doc.TempFileDelete = true;

            var addres = mobile.Address.StreetName + " " + mobile.Address.HouseNumber + Environment.NewLine
                     + mobile.Address.PostalCode + " " + mobile.Address.DistrictName;

            // doc holds this same list object, which is then passed to CreateBookmark for each
            // entry of bookmarkValues.
            var bookMarkList = new List<DocumentHelper.Bookmark>();
            doc.Bookmarks = bookMarkList;
            if (isESim)
            {
                var qrGenerator = new QRCoder.QRCodeGenerator();
                // The activation code is encoded at error correction level Q, and GetGraphic(20)
                // draws each module 20 pixels wide. The eSim mail goes to UserEmail, while other
                // letters use EmailAddress.
                var qrCodeData = qrGenerator.CreateQrCode(simCard.SimCard.ESimCard.ActivationCode, QRCoder.QRCodeGenerator.ECCLevel.Q);
                var qrCode = new QRCoder.QRCode(qrCodeData);
                var qrCodeImage = qrCode.GetGraphic(20);

                emailTo = emailTo.ReplaceTagsToContent("<%EmailTo%>", mobile.UserEmail);

                doc.PictureBookmarks.Add(
                    new DocumentHelper.PictureBookmark
                    {
                        KeyName = "imagetemplate",
                        PictureBytes = DocumentCommon.ImageToByteArray(qrCodeImage)
                    });
            }
            else
            {
                emailTo = emailTo.ReplaceTagsToContent("<%EmailTo%>", mobile.EmailAddress);
            }
            foreach (var bookMarkValue in bookmarkValues)
            {
                DocumentCommon.CreateBookmark(bookMarkValue.Key, bookMarkValue.Value, bookMarkList);
            }

            var addonList = new DocumentHelper.BookmarkTable
            {
                TableName = "SubscriptionAddons"
            };
            // One row per add-on, with fees formatted to two decimals in the current culture, e.g.
            // 49.5 becomes "49.50".
            foreach (var mobileAddonSubscription in mobile.SubscriptionAddons)
            {
                var row = new DocumentHelper.BookmarkRow();

                row.Bookmarks.Add(new DocumentHelper.Bookmark { Name = "lineAddonName", Value = mobileAddonSubscription.SubscriptionAddon.Name });
                row.Bookmarks.Add(new DocumentHelper.Bookmark { Name = "lineAddonSetupFee", Value = String.Format("{0:0.00}", mobileAddonSubscription.SubscriptionAddon.SetupFee) });
                row.Bookmarks.Add(new DocumentHelper.Bookmark { Name = "lineAddonRate", Value = String.Format("{0:0.00}", mobileAddonSubscription.SubscriptionAddon.Rate) });

                addonList.BookmarkRows.Add(row);
            }
            doc.BookmarkTables = new List<DocumentHelper.BookmarkTable> { addonList };

            // The same bytes serve printing and the email attachment.
            var pdfBytes = DocumentCommon.CreateDocument(doc, DocumentHelper.DocumentFormatExt.PDF);

            // Letters_VelkomstErhverv can be printed but is absent from the email list below.
            switch (letterType)
            {
                case EnumERPDocument.Letters_VelkomstErhverv:
                case EnumERPDocument.Letters_VelkomstErhvervNy:
                case EnumERPDocument.Letters_VelkomstErhvervPortering:
                case EnumERPDocument.Letters_VelkomstErhvervMigration:
                case EnumERPDocument.Letters_VelkomstErhvervNy_ESim:
                    if (printOut)
                    {
                        Printing.SendToPrinter(pdfBytes);
                    }
                    break;
            }

            if (sendEmail)
            {
                switch (letterType)
                {
                    case EnumERPDocument.Letters_EmailSendt:
                    case EnumERPDocument.Letters_EmailDobbeltNy:
                    case EnumERPDocument.Letters_EmailDobbeltPortering:
                    case EnumERPDocument.Letters_VelkomstErhvervNy:
                    case EnumERPDocument.Letters_VelkomstErhvervPortering:
                    case EnumERPDocument.Letters_VelkomstErhvervMigration:
                    case EnumERPDocument.Letters_VelkomstErhvervNy_ESim:
                        // Each bookmark key is also replaced as a tag in the body.
                        var emailBody = _erpDocument[recID].EmailBody;

                        foreach (var bookMarkValue in bookmarkValues)
                        {
                            emailBody = emailBody.ReplaceTagsToContent(bookMarkValue.Key, bookMarkValue.Value);
                        }

                        // Only eSim mail attaches the PDF, named from doc.FileName plus ".pdf".
                        // The HTML flag is judged from the finished body.
                        Helper.ZalmenixData.SendQMail(mobileCompany.Id, "ipoffice.WelcomeLetter",
                        mobile.Id,
                        emailSubject, emailBody, emailFrom,
                        emailTo,
                        "", "", Helper.IsHtml(emailBody),
                        isESim == true ? new List<string> { doc.FileName + ".pdf" }.ToArray() : null,
                        isESim == true ? new List<byte[]> { pdfBytes }.ToArray() : null);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Reads the four email fields once from the row that Helper.GetErpDocument returns for the
    /// given type.
    /// </summary>
    class JalvoTraDocument
    {
        public string EmailTo { get; set; }
        public string EmailSubject { get; set; }
        public string EmailFrom { get; set; }
        public string EmailBody { get; set; }

        public JalvoTraDocument(EnumERPDocument recID)
        {
            DataRow row = Helper.GetErpDocument(recID);
            EmailTo = row.GetText("EmailTo");
            EmailSubject = row.GetText("emailSubject");
            EmailFrom = row.GetText("EmailFrom");
            EmailBody = row.GetText("EmailBody");
        }
    }
}
