/*
 * Fills a card document template and an email body from one set of bookmark values, then writes
 * the document to disk. PrintInternal sets the salesman company's logo, rewrites the tags in
 * emailBody in place, adds a QR picture for an eSIM activation code, turns each value into a
 * document bookmark and returns the path from DocumentCommon.SaveDocument.
 */
using DocumentHelper;
using Mobiles.Contracts.DTOs;
using CompanyDTO = Mobiles.Contracts.DTOs.CompanyDTO;
using QRCoder;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace jalvoTra.DocumentGenerator
{
    public class CardGenerator
    {
        public string PrintInternal(Document document, DocumentFormatExt extension, MobileDTO mobile, MobileCardDTO card, CompanyDTO mobileCompany, CompanyDTO salesmanCompany, Dictionary<string, string> bookmarkValues, ref string emailBody)
        {
            mobileCompany = mobileCompany ?? new CompanyDTO();
            salesmanCompany = salesmanCompany ?? new CompanyDTO();

            document.LogoFilePath = DocumentCommon.GetLogoPath(salesmanCompany.Id);
            document.TempFileDelete = true;

            List<Bookmark> bookmarks = new List<Bookmark>();
            document.Bookmarks = bookmarks;

            // A missing card or SIM becomes an empty SimCardDTO, so the eSIM check below runs
            // without a null test.
            var sim = card != null && card.SimCard != null ? card.SimCard : new SimCardDTO();

            if (!string.IsNullOrWhiteSpace(emailBody))
            {
                foreach (var bookmark in bookmarkValues)
                {
                    emailBody = emailBody.ReplaceTagsToContent(bookmark.Key, bookmark.Value);
                }
            }

            if (sim.Type == Mobiles.Contracts.Enums.SimCardType.Esim)
            {
                QRCodeGenerator qrGenerator = new QRCodeGenerator();
                var qrCodeData = qrGenerator.CreateQrCode(sim.ESimCard.ActivationCode, QRCodeGenerator.ECCLevel.Q);
                var qrCode = new QRCode(qrCodeData);
                // Each QR module is drawn 20 pixels wide, and the bitmap is stored as PNG bytes
                // under the "imagetemplate" picture bookmark.
                Bitmap qrCodeImage = qrCode.GetGraphic(20);
                document.PictureBookmarks.Add(new PictureBookmark { KeyName = "imagetemplate", PictureBytes = DocumentCommon.ImageToByteArray(qrCodeImage) });
            }
            foreach (var item in bookmarkValues)
            {
                // Email tags keep their delimiters while document bookmarks drop them, so the key
                // "<%Name%>" becomes the bookmark "Name".
                DocumentCommon.CreateBookmark(item.Key.Replace("<%", "").Replace("%>", ""), item.Value, bookmarks);
            }

            string resultFile = DocumentCommon.SaveDocument(document, extension);

            return resultFile;
        }
    }
}
