// Stand-in for Syncfusion.Pdf: the document, its pages and its page template. What is drawn is kept
// per page and written by the served PdfSharpCore when the document is saved.
using System.Collections.Generic;
using System.IO;
using PdfSharpCore.Drawing;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf
{
    public class PdfDocument
    {
        public PdfDocument()
        {
            Pages = new PdfPageCollection(this);
        }

        public PdfPageCollection Pages { get; }

        public PdfDocumentTemplate Template { get; } = new PdfDocumentTemplate();

        /// <summary>
        /// Writes the pages, each with the bottom template (its page number and page count filled),
        /// as a PDF into the stream, which stays open.
        /// </summary>
        public void Save(Stream stream)
        {
            var document = new PdfSharpCore.Pdf.PdfDocument();
            for (int i = 0; i < Pages.Count; i++)
            {
                var page = document.AddPage();
                page.Width = XUnit.FromPoint(PdfPage.Width);
                page.Height = XUnit.FromPoint(PdfPage.Height);
                using (var graphics = XGraphics.FromPdfPage(page))
                {
                    var state = graphics.Save();
                    graphics.TranslateTransform(PdfPage.Margin, PdfPage.Margin);
                    Pages[i].Graphics.Replay(graphics, i + 1, Pages.Count);
                    graphics.Restore(state);
                    if (Template.Bottom != null)
                    {
                        graphics.TranslateTransform(PdfPage.Margin, PdfPage.Height - Template.Bottom.Bounds.Height);
                        Template.Bottom.Graphics.Replay(graphics, i + 1, Pages.Count);
                    }
                }
            }
            document.Save(stream, false);
        }

        /// <summary>
        /// Nothing is held open: Save has written everything.
        /// </summary>
        public void Close(bool completely)
        {
        }
    }

    public class PdfPageCollection
    {
        readonly PdfDocument document;
        readonly List<PdfPage> pages = new List<PdfPage>();

        internal PdfPageCollection(PdfDocument document)
        {
            this.document = document;
        }

        public int Count
        {
            get { return pages.Count; }
        }

        public PdfPage this[int index]
        {
            get { return pages[index]; }
        }

        public PdfPage Add()
        {
            var page = new PdfPage(document);
            pages.Add(page);
            return page;
        }
    }

    /// <summary>
    /// An A4 page; drawing coordinates start inside its margins.
    /// </summary>
    public class PdfPage
    {
        internal const float Width = 595;
        internal const float Height = 842;
        internal const float Margin = 40;

        internal PdfPage(PdfDocument document)
        {
            Document = document;
        }

        internal PdfDocument Document { get; }

        public PdfGraphics Graphics { get; } = new PdfGraphics();

        public SizeF GetClientSize()
        {
            return new SizeF(Width - 2 * Margin, Height - 2 * Margin);
        }
    }

    public class PdfDocumentTemplate
    {
        /// <summary>
        /// Drawn at the foot of every page.
        /// </summary>
        public PdfPageTemplateElement Bottom { get; set; }
    }

    public class PdfPageTemplateElement
    {
        public PdfPageTemplateElement(RectangleF bounds)
        {
            Bounds = bounds;
        }

        public RectangleF Bounds { get; }

        public PdfGraphics Graphics { get; } = new PdfGraphics();
    }
}

namespace Syncfusion.Pdf.Tables
{
    /// <summary>
    /// Anchor: TestReportViewModel imports this namespace and uses nothing from it.
    /// </summary>
    public class PdfLightTable
    {
    }
}
