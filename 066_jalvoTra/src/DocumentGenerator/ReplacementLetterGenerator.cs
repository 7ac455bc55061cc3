/*
 * Fills a letter document passed in by the caller. Each entry of bookmarkValues becomes a bookmark
 * and, when an email body is given, also replaces its tag in that body. For an eSIM card, a QR
 * code of the activation code is added as a picture before the document is saved.
 */
using DocumentHelper;
using Mobiles.Contracts.DTOs;
using CompanyDTO = Mobiles.Contracts.DTOs.CompanyDTO;
using Mobiles.Contracts.Enums;
using QRCoder;
using System.Collections.Generic;
using System.Drawing;

namespace jalvoTra.DocumentGenerator
{
    public class ReplacementLetterGenerator
    {
        public string PrintInternal(Document document, DocumentFormatExt extension, MobileDTO mobile, MobileCardDTO replacementCard, CompanyDTO mobileCompany, CompanyDTO salesmanCompany, Dictionary<string, string> bookmarkValues, ref string emailBody)
        {
            // Null companies are replaced with new empty DTOs so that salesmanCompany.Id can be
            // read for the logo.
            if (mobileCompany == null) mobileCompany = new CompanyDTO();
            if (salesmanCompany == null) salesmanCompany = new CompanyDTO();
            document.LogoFilePath = DocumentCommon.GetLogoPath(salesmanCompany.Id);

            var bookmarks = new System.Collections.Generic.List<Bookmark>();
            document.Bookmarks = bookmarks;

            foreach (var kh in bookmarkValues)
            {
                // Bookmark names drop the tag markers, so key "<%Name%>" becomes bookmark "Name".
                // The email body below is matched on the full key.
                DocumentCommon.CreateBookmark(kh.Key.Replace("<%","").Replace("%>",""), kh.Value, bookmarks);
            }

            if (!string.IsNullOrWhiteSpace(emailBody))
            {
                foreach (var kh in bookmarkValues)
                {
                    emailBody = emailBody.ReplaceTagsToContent(kh.Key, kh.Value);
                }
            }
            
            if (replacementCard.SimCard.Type == SimCardType.ESim)
            {
              QRCodeGenerator qrGenerator = new QRCodeGenerator();
              QRCodeData qrCodeData = qrGenerator.CreateQrCode(replacementCard.SimCard.ESimCard.ActivationCode, QRCodeGenerator.ECCLevel.Q);
              QRCode qrCode = new QRCode(qrCodeData);
              // GetGraphic(20) draws each QR module 20 pixels wide, and the bitmap's bytes fill
              // the "imagetemplate" picture bookmark.
              Bitmap qrCodeImage = qrCode.GetGraphic(20);   

              document.PictureBookmarks.Add(new PictureBookmark()
              {
                  KeyName = "imagetemplate",
                  PictureBytes = DocumentCommon.ImageToByteArray(qrCodeImage)
              });  
            }
            
            return DocumentCommon.SaveDocument(document, extension);
        }

    }
}
