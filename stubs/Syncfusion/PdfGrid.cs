// Stand-in for Syncfusion.Pdf.Grid: a table of rows and cells drawn on a page, with cell styles;
// a DataSource gives one column per public property, a header row and a row per item. Rows that
// do not fit go on to new pages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf.Grid
{
    public class PdfGrid
    {
        const float Padding = 2;
        static readonly PdfFont defaultFont = new PdfStandardFont(PdfFontFamily.Helvetica, 8);
        static readonly PdfPen defaultPen = new PdfPen(new PdfColor(0, 0, 0), 0.5f);

        object dataSource;

        public PdfGrid()
        {
            Rows = new PdfGridRowCollection(this);
            Headers = new PdfGridRowCollection(this);
        }

        public List<PdfGridColumn> Columns { get; } = new List<PdfGridColumn>();

        public PdfGridRowCollection Rows { get; }

        public PdfGridRowCollection Headers { get; }

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                var items = ((IEnumerable)value).Cast<object>().ToList();
                var itemType = value.GetType().GetInterfaces()
                    .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    .Select(i => i.GetGenericArguments()[0])
                    .FirstOrDefault() ?? items.FirstOrDefault()?.GetType() ?? typeof(object);
                var properties = itemType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
                Columns.Clear();
                Headers.Clear();
                Rows.Clear();
                foreach (var property in properties)
                {
                    Columns.Add(new PdfGridColumn(this));
                }
                var header = Headers.Add();
                for (int i = 0; i < properties.Count; i++)
                {
                    header.Cells[i].Value = properties[i].Name;
                }
                foreach (var item in items)
                {
                    var row = Rows.Add();
                    for (int i = 0; i < properties.Count; i++)
                    {
                        row.Cells[i].Value = properties[i].GetValue(item);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the header rows then the rows from the location down, going on to a new page
        /// when a row does not fit.
        /// </summary>
        public PdfLayoutResult Draw(PdfPage page, PointF location)
        {
            var client = page.GetClientSize();
            var widths = ColumnWidths(client.Width - location.X);
            float top = location.Y;
            float y = top;
            foreach (var row in Headers.Concat(Rows))
            {
                var height = RowHeight(row, widths);
                if (y + height > client.Height && y > top)
                {
                    page = page.Document.Pages.Add();
                    top = y = 0;
                }
                DrawRow(page.Graphics, row, location.X, y, widths, height);
                y += height;
            }
            return new PdfLayoutResult(new RectangleF(location.X, top, widths.Sum(), y - top));
        }

        /// <summary>
        /// Columns without a width share what the others leave; all shrink alike if they are too wide.
        /// </summary>
        float[] ColumnWidths(float available)
        {
            var free = Math.Max(available - Columns.Sum(c => c.Width), 0);
            var unset = Columns.Count(c => c.Width <= 0);
            var widths = Columns.Select(c => c.Width > 0 ? c.Width : free / unset).ToArray();
            var total = widths.Sum();
            return total > available ? widths.Select(w => w * available / total).ToArray() : widths;
        }

        static float RowHeight(PdfGridRow row, float[] widths)
        {
            float height = 0;
            for (int i = 0; i < widths.Length; i++)
            {
                var text = Convert.ToString(row.Cells[i].Value);
                height = Math.Max(height, PdfGraphics.TextHeight(text, row.Font ?? defaultFont, widths[i] - 2 * Padding));
            }
            return height + 2 * Padding;
        }

        static void DrawRow(PdfGraphics graphics, PdfGridRow row, float x, float y, float[] widths, float height)
        {
            var font = row.Font ?? defaultFont;
            var format = row.StringFormat ?? new PdfStringFormat(PdfTextAlignment.Left, PdfVerticalAlignment.Middle);
            var brush = PdfBrushes.Black.ToXBrush(1);
            var pens = new[] { row.Borders.Left, row.Borders.Top, row.Borders.Right, row.Borders.Bottom }
                .Select(p => (p ?? defaultPen).ToXPen()).ToArray();
            for (int i = 0; i < widths.Length; i++)
            {
                var text = Convert.ToString(row.Cells[i].Value);
                var left = x;
                var right = x + widths[i];
                var bounds = new RectangleF(left + Padding, y + Padding, widths[i] - 2 * Padding, height - 2 * Padding);
                graphics.Add((xgraphics, number, count) =>
                {
                    PdfGraphics.DrawText(xgraphics, text, font, brush, bounds, format);
                    if (pens[0] != null) xgraphics.DrawLine(pens[0], left, y, left, y + height);
                    if (pens[1] != null) xgraphics.DrawLine(pens[1], left, y, right, y);
                    if (pens[2] != null) xgraphics.DrawLine(pens[2], right, y, right, y + height);
                    if (pens[3] != null) xgraphics.DrawLine(pens[3], left, y + height, right, y + height);
                });
                x = right;
            }
        }
    }

    public class PdfGridColumn
    {
        public PdfGridColumn(PdfGrid grid)
        {
        }

        /// <summary>
        /// 0 until set: the column then takes a share of the free width.
        /// </summary>
        public float Width { get; set; }
    }

    public class PdfGridRowCollection : List<PdfGridRow>
    {
        readonly PdfGrid grid;

        internal PdfGridRowCollection(PdfGrid grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// Adds a row with one empty cell per column.
        /// </summary>
        public PdfGridRow Add()
        {
            var row = new PdfGridRow();
            foreach (var column in grid.Columns)
            {
                row.Cells.Add(new PdfGridCell());
            }
            Add(row);
            return row;
        }

        /// <summary>
        /// Gives every row the parts of the style that are set.
        /// </summary>
        public void ApplyStyle(PdfGridStyleBase style)
        {
            foreach (var row in this)
            {
                row.Font = style.Font ?? row.Font;
                if (style is PdfGridCellStyle cellStyle)
                {
                    row.StringFormat = cellStyle.StringFormat ?? row.StringFormat;
                    row.Borders.Left = cellStyle.Borders.Left ?? row.Borders.Left;
                    row.Borders.Top = cellStyle.Borders.Top ?? row.Borders.Top;
                    row.Borders.Right = cellStyle.Borders.Right ?? row.Borders.Right;
                    row.Borders.Bottom = cellStyle.Borders.Bottom ?? row.Borders.Bottom;
                }
            }
        }
    }

    public class PdfGridRow
    {
        public List<PdfGridCell> Cells { get; } = new List<PdfGridCell>();

        internal PdfFont Font { get; set; }

        internal PdfStringFormat StringFormat { get; set; }

        internal PdfBorders Borders { get; } = new PdfBorders();
    }

    public class PdfGridCell
    {
        public object Value { get; set; }
    }

    public abstract class PdfGridStyleBase
    {
        public PdfFont Font { get; set; }
    }

    public class PdfGridRowStyle : PdfGridStyleBase
    {
    }

    public class PdfGridCellStyle : PdfGridRowStyle
    {
        public PdfBorders Borders { get; } = new PdfBorders();

        public PdfStringFormat StringFormat { get; set; }
    }

    /// <summary>
    /// The pens of a cell's sides; a side left null keeps the grid's thin black line.
    /// </summary>
    public class PdfBorders
    {
        public PdfPen Left { get; set; }

        public PdfPen Top { get; set; }

        public PdfPen Right { get; set; }

        public PdfPen Bottom { get; set; }
    }
}
