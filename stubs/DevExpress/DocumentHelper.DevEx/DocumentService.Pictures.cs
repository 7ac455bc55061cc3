// Stand-in for the document part of the commercial document library (DocumentHelper.DevEx.DocumentService):
// puts the document's pictures (PNG bytes) at their bookmarks of the Word template (DocumentFormat.OpenXml).
// Needs DocumentHelper.Document.PictureBookmarks (016); DocumentService must be made partial and CreateDocument
// must call AddPictures(word.MainDocumentPart, document) before saving.
using System.Drawing;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;

namespace DocumentHelper.DevEx
{
    public partial class DocumentService
    {
        /// <summary>Pixels to the document's unit (EMU) at 96 dpi.</summary>
        private const long EmuPerPixel = 9525;

        /// <summary>Each picture is put after every bookmark of its name, at its own size in pixels.</summary>
        private static void AddPictures(MainDocumentPart main, Document document)
        {
            uint id = 1;
            foreach (var picture in document.PictureBookmarks.Where(p => p.PictureBytes != null && p.PictureBytes.Length > 0))
            {
                foreach (var start in main.Document.Body.Descendants<BookmarkStart>().Where(b => b.Name == picture.KeyName).ToList())
                {
                    var imagePart = main.AddImagePart(ImagePartType.Png);
                    using (var stream = new MemoryStream(picture.PictureBytes))
                    {
                        imagePart.FeedData(stream);
                    }

                    long cx, cy;
                    using (var stream = new MemoryStream(picture.PictureBytes))
                    using (var image = Image.FromStream(stream))
                    {
                        cx = image.Width * EmuPerPixel;
                        cy = image.Height * EmuPerPixel;
                    }

                    start.InsertAfterSelf(new Run(Inline(main.GetIdOfPart(imagePart), cx, cy, id++, picture.KeyName)));
                }
            }
        }

        private static Drawing Inline(string relationshipId, long cx, long cy, uint id, string name)
        {
            return new Drawing(
                new DW.Inline(
                    new DW.Extent { Cx = cx, Cy = cy },
                    new DW.DocProperties { Id = id, Name = name },
                    new DW.NonVisualGraphicFrameDrawingProperties(new A.GraphicFrameLocks { NoChangeAspect = true }),
                    new A.Graphic(
                        new A.GraphicData(
                            new PIC.Picture(
                                new PIC.NonVisualPictureProperties(
                                    new PIC.NonVisualDrawingProperties { Id = 0U, Name = name + ".png" },
                                    new PIC.NonVisualPictureDrawingProperties()),
                                new PIC.BlipFill(
                                    new A.Blip { Embed = relationshipId },
                                    new A.Stretch(new A.FillRectangle())),
                                new PIC.ShapeProperties(
                                    new A.Transform2D(new A.Offset { X = 0L, Y = 0L }, new A.Extents { Cx = cx, Cy = cy }),
                                    new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle })))
                        { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" }))
                {
                    DistanceFromTop = 0U, DistanceFromBottom = 0U, DistanceFromLeft = 0U, DistanceFromRight = 0U
                });
        }
    }
}
