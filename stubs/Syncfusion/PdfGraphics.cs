// Stand-in for Syncfusion.Pdf.Graphics: drawing on a page (text, images), fonts, brushes, pens,
// string formats and the page number/count fields of a footer. Each drawing is kept and replayed
// on a PdfSharpCore page when the document is saved.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using Syncfusion.Drawing;

namespace Syncfusion.Pdf.Graphics
{
    public class PdfGraphics
    {
        // Used to measure text while laying it out, before any page is written.
        static readonly XGraphics measure = XGraphics.CreateMeasureContext(new XSize(PdfPage.Width, PdfPage.Height), XGraphicsUnit.Point, XPageDirection.Downwards);

        readonly List<Action<XGraphics, int, int>> drawings = new List<Action<XGraphics, int, int>>();
        float transparency = 1;

        public void SetTransparency(float alpha)
        {
            transparency = alpha;
        }

        public void DrawString(string s, PdfFont font, PdfBrush brush, PointF point)
        {
            var xbrush = brush.ToXBrush(transparency);
            Add((graphics, number, count) => graphics.DrawString(s ?? "", font.XFont, xbrush, point.X, point.Y, XStringFormats.TopLeft));
        }

        public void DrawString(string s, PdfFont font, PdfBrush brush, RectangleF layoutRectangle)
        {
            DrawString(s, font, brush, layoutRectangle, new PdfStringFormat(PdfTextAlignment.Left));
        }

        public void DrawString(string s, PdfFont font, PdfBrush brush, RectangleF layoutRectangle, PdfStringFormat format)
        {
            var xbrush = brush.ToXBrush(transparency);
            Add((graphics, number, count) => DrawText(graphics, s, font, xbrush, layoutRectangle, format));
        }

        /// <summary>
        /// Draws the image at its own size; an image made from no stream draws nothing.
        /// </summary>
        public void DrawImage(PdfImage image, float x, float y)
        {
            if (image.Image != null)
            {
                Add((graphics, number, count) => graphics.DrawImage(image.Image, x, y));
            }
        }

        internal void Add(Action<XGraphics, int, int> drawing)
        {
            drawings.Add(drawing);
        }

        internal void Replay(XGraphics graphics, int pageNumber, int pageCount)
        {
            foreach (var drawing in drawings)
            {
                drawing(graphics, pageNumber, pageCount);
            }
        }

        /// <summary>
        /// Breaks the text into lines, at spaces where it can, so that each fits the width.
        /// </summary>
        internal static List<string> Wrap(string text, PdfFont font, float width)
        {
            var lines = new List<string>();
            foreach (var paragraph in (text ?? "").Split('\n'))
            {
                string line = null;
                foreach (var word in paragraph.Split(' '))
                {
                    var longer = line == null ? word : line + " " + word;
                    if (line != null && measure.MeasureString(longer, font.XFont).Width > width)
                    {
                        lines.Add(line);
                        line = word;
                    }
                    else
                    {
                        line = longer;
                    }
                    // A word wider than the width alone is broken between letters.
                    while (line.Length > 1 && measure.MeasureString(line, font.XFont).Width > width)
                    {
                        var fits = line.Length - 1;
                        while (fits > 1 && measure.MeasureString(line.Substring(0, fits), font.XFont).Width > width)
                        {
                            fits--;
                        }
                        lines.Add(line.Substring(0, fits));
                        line = line.Substring(fits);
                    }
                }
                lines.Add(line ?? "");
            }
            return lines;
        }

        internal static float TextHeight(string text, PdfFont font, float width)
        {
            return Wrap(text, font, width).Count * (float)font.XFont.GetHeight();
        }

        internal static void DrawText(XGraphics graphics, string text, PdfFont font, XBrush brush, RectangleF bounds, PdfStringFormat format)
        {
            var lines = Wrap(text, font, bounds.Width);
            var lineHeight = font.XFont.GetHeight();
            var y = bounds.Y;
            if (format.LineAlignment == PdfVerticalAlignment.Middle)
            {
                y += (bounds.Height - (float)(lines.Count * lineHeight)) / 2;
            }
            foreach (var line in lines)
            {
                var x = bounds.X;
                if (format.Alignment == PdfTextAlignment.Center)
                {
                    x += (bounds.Width - (float)graphics.MeasureString(line, font.XFont).Width) / 2;
                }
                graphics.DrawString(line, font.XFont, brush, x, y, XStringFormats.TopLeft);
                y += (float)lineHeight;
            }
        }
    }

    public enum PdfFontFamily
    {
        Helvetica
    }

    public enum PdfFontStyle
    {
        Regular,
        Bold
    }

    public enum PdfTextAlignment
    {
        Left,
        Center
    }

    public enum PdfVerticalAlignment
    {
        Top,
        Middle
    }

    public abstract class PdfFont
    {
        internal XFont XFont { get; set; }
    }

    /// <summary>
    /// PdfSharpCore draws with the machine's TrueType fonts: Helvetica is drawn with DejaVu Sans
    /// (Debian's fonts-dejavu-core).
    /// </summary>
    public class PdfStandardFont : PdfFont
    {
        const string SansFamily = "DejaVu Sans";

        public PdfStandardFont(PdfFontFamily fontFamily, float size)
            : this(fontFamily, size, PdfFontStyle.Regular)
        {
        }

        public PdfStandardFont(PdfFontFamily fontFamily, float size, PdfFontStyle style)
        {
            XFont = new XFont(SansFamily, size, style == PdfFontStyle.Bold ? XFontStyle.Bold : XFontStyle.Regular,
                new XPdfFontOptions(PdfFontEncoding.Unicode));
        }
    }

    public struct PdfColor
    {
        readonly byte r;
        readonly byte g;
        readonly byte b;

        public PdfColor(byte red, byte green, byte blue)
        {
            r = red;
            g = green;
            b = blue;
        }

        public static implicit operator PdfColor(Xamarin.Forms.Color color)
        {
            return new PdfColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255));
        }

        internal XColor ToXColor(float alpha)
        {
            return XColor.FromArgb((int)(alpha * 255), r, g, b);
        }
    }

    public abstract class PdfBrush
    {
        internal abstract XBrush ToXBrush(float alpha);
    }

    public class PdfSolidBrush : PdfBrush
    {
        readonly PdfColor color;

        public PdfSolidBrush(PdfColor color)
        {
            this.color = color;
        }

        internal override XBrush ToXBrush(float alpha)
        {
            return new XSolidBrush(color.ToXColor(alpha));
        }
    }

    public static class PdfBrushes
    {
        public static PdfBrush Black
        {
            get { return new PdfSolidBrush(new PdfColor(0, 0, 0)); }
        }

        public static PdfBrush Gray
        {
            get { return new PdfSolidBrush(new PdfColor(128, 128, 128)); }
        }
    }

    public class PdfPen
    {
        readonly PdfColor color;
        readonly float width;

        public PdfPen(PdfColor color, float width)
        {
            this.color = color;
            this.width = width;
        }

        /// <summary>
        /// No line for a pen of width 0.
        /// </summary>
        internal XPen ToXPen()
        {
            return width > 0 ? new XPen(color.ToXColor(1), width) : null;
        }
    }

    public class PdfStringFormat
    {
        public PdfStringFormat(PdfTextAlignment alignment)
            : this(alignment, PdfVerticalAlignment.Top)
        {
        }

        public PdfStringFormat(PdfTextAlignment alignment, PdfVerticalAlignment lineAlignment)
        {
            Alignment = alignment;
            LineAlignment = lineAlignment;
        }

        internal PdfTextAlignment Alignment { get; }

        internal PdfVerticalAlignment LineAlignment { get; }
    }

    public abstract class PdfImage
    {
        internal XImage Image { get; set; }
    }

    public class PdfBitmap : PdfImage
    {
        /// <summary>
        /// Reads the picture (JPEG, PNG…) from the stream; a null stream gives an image that draws nothing.
        /// </summary>
        public PdfBitmap(Stream stream)
        {
            if (stream != null)
            {
                var bytes = new MemoryStream();
                stream.CopyTo(bytes);
                Image = XImage.FromStream(() => new MemoryStream(bytes.ToArray()));
            }
        }
    }

    public abstract class PdfAutomaticField
    {
        internal abstract string GetValue(int pageNumber, int pageCount);
    }

    public class PdfPageNumberField : PdfAutomaticField
    {
        public PdfPageNumberField(PdfFont font, PdfBrush brush)
        {
        }

        internal override string GetValue(int pageNumber, int pageCount)
        {
            return pageNumber.ToString();
        }
    }

    public class PdfPageCountField : PdfAutomaticField
    {
        public PdfPageCountField(PdfFont font, PdfBrush brush)
        {
        }

        internal override string GetValue(int pageNumber, int pageCount)
        {
            return pageCount.ToString();
        }
    }

    /// <summary>
    /// A text whose {0}, {1}… are the values of its fields on the page it is drawn on.
    /// </summary>
    public class PdfCompositeField
    {
        readonly PdfFont font;
        readonly PdfBrush brush;
        readonly string text;
        readonly PdfAutomaticField[] fields;

        public PdfCompositeField(PdfFont font, PdfBrush brush, string text)
            : this(font, brush, text, new PdfAutomaticField[0])
        {
        }

        public PdfCompositeField(PdfFont font, PdfBrush brush, string text, params PdfAutomaticField[] list)
        {
            this.font = font;
            this.brush = brush;
            this.text = text;
            fields = list;
        }

        public RectangleF Bounds { get; set; }

        public void Draw(PdfGraphics graphics, PointF location)
        {
            var xbrush = brush.ToXBrush(1);
            var width = Bounds.Width > 0 ? Bounds.Width : float.MaxValue;
            var bounds = new RectangleF(location.X, location.Y, width, Bounds.Height);
            graphics.Add((xgraphics, number, count) =>
            {
                var value = fields.Length == 0 ? text : string.Format(text, fields.Select(f => (object)f.GetValue(number, count)).ToArray());
                PdfGraphics.DrawText(xgraphics, value, font, xbrush, bounds, new PdfStringFormat(PdfTextAlignment.Left));
            });
        }
    }

    public class PdfLayoutResult
    {
        internal PdfLayoutResult(RectangleF bounds)
        {
            Bounds = bounds;
        }

        /// <summary>
        /// Where the drawing ended, on the last page it reached.
        /// </summary>
        public RectangleF Bounds { get; }
    }
}
