using Avalonia;
using Avalonia.Controls;
using Avalonia.Media.Imaging;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PrinoFen.ViewModels.PassportInformation;

namespace PrinoFen.Reports;

/// <summary>
/// Drawing helpers for the PDF reports.
/// </summary>
public static class PdfHelper
{
    private const double Left = 20;
    private const double Top = 50;
    private const double Bottom = 40;
    private const double TitleWidth = 220;
    private const double ValueWidth = 130;
    private const double CellPadding = 3;
    private const double FontSize = 8;

    /// <summary>
    /// Renders the control, as it is laid out now, into a PNG stream positioned at its start. As
    /// in the network-parameters screenshot, 96 DPI makes one pixel one layout unit.
    /// </summary>
    public static MemoryStream RenderControlToStream(Control control, int width, int height)
    {
        using var bitmap = new RenderTargetBitmap(new PixelSize(width, height), new Vector(96, 96));
        bitmap.Render(control);

        var ms = new MemoryStream();
        bitmap.Save(ms);
        ms.Position = 0;
        return ms;
    }

    /// <summary>
    /// Adds an A4 page with a two-column Title/Value table on its left part (the right part is
    /// left for an image) and returns it. Rows that do not fit go on further pages. A row
    /// without a value is a group header and is written in bold.
    /// </summary>
    public static PdfPage DrawTable(PdfDocument document, List<InformationListItem> items)
    {
        var firstPage = AddPage(document);
        var page = firstPage;
        var gfx = XGraphics.FromPdfPage(page);
        var font = new XFont("Arial", FontSize, XFontStyleEx.Regular, XPdfFontOptions.UnicodeDefault);
        var boldFont = new XFont("Arial", FontSize, XFontStyleEx.Bold, XPdfFontOptions.UnicodeDefault);
        var lineHeight = font.GetHeight();
        var y = Top;

        try
        {
            foreach (var item in items)
            {
                var isHeader = string.IsNullOrEmpty(item.Value);
                var titleLines = WrapText(gfx, item.Title ?? string.Empty, isHeader ? boldFont : font, TitleWidth - 2 * CellPadding);
                var valueLines = WrapText(gfx, item.Value ?? string.Empty, font, ValueWidth - 2 * CellPadding);
                var rowHeight = Math.Max(titleLines.Count, valueLines.Count) * lineHeight + 2 * CellPadding;

                if (y + rowHeight > page.Height.Point - Bottom && y > Top)
                {
                    gfx.Dispose();
                    page = AddPage(document);
                    gfx = XGraphics.FromPdfPage(page);
                    y = Top;
                }

                if (isHeader)
                    gfx.DrawRectangle(XBrushes.LightGray, Left, y, TitleWidth + ValueWidth, rowHeight);
                gfx.DrawRectangle(XPens.Black, Left, y, TitleWidth, rowHeight);
                gfx.DrawRectangle(XPens.Black, Left + TitleWidth, y, ValueWidth, rowHeight);

                DrawLines(gfx, titleLines, isHeader ? boldFont : font, Left + CellPadding, y + CellPadding, lineHeight);
                DrawLines(gfx, valueLines, font, Left + TitleWidth + CellPadding, y + CellPadding, lineHeight);

                y += rowHeight;
            }
        }
        finally
        {
            gfx.Dispose();
        }

        return firstPage;
    }

    /// <summary>
    /// Draws the image (PNG or JPEG) into the given box on the page, in points from the top left.
    /// </summary>
    public static void DrawImage(PdfPage page, Stream stream, double x, double y, double width, double height)
    {
        stream.Position = 0;
        using var image = XImage.FromStream(stream);
        using var gfx = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append);
        gfx.DrawImage(image, x, y, width, height);
    }

    private static PdfPage AddPage(PdfDocument document)
    {
        var page = document.AddPage();
        page.Size = PageSize.A4;
        return page;
    }

    private static void DrawLines(XGraphics gfx, List<string> lines, XFont font, double x, double y, double lineHeight)
    {
        foreach (var line in lines)
        {
            gfx.DrawString(line, font, XBrushes.Black, x, y, XStringFormats.TopLeft);
            y += lineHeight;
        }
    }

    /// <summary>
    /// Breaks the text into lines no wider than <paramref name="width"/>, at spaces where it can and
    /// inside a word only where the word alone is too wide.
    /// </summary>
    private static List<string> WrapText(XGraphics gfx, string text, XFont font, double width)
    {
        var lines = new List<string>();
        foreach (var paragraph in text.Split('\n'))
        {
            var line = string.Empty;
            foreach (var word in paragraph.TrimEnd('\r').Split(' '))
            {
                var candidate = line.Length == 0 ? word : line + " " + word;
                if (gfx.MeasureString(candidate, font).Width <= width)
                {
                    line = candidate;
                    continue;
                }

                if (line.Length > 0)
                    lines.Add(line);
                line = word;
                while (line.Length > 1 && gfx.MeasureString(line, font).Width > width)
                {
                    var cut = line.Length - 1;
                    while (cut > 1 && gfx.MeasureString(line[..cut], font).Width > width)
                        cut--;
                    lines.Add(line[..cut]);
                    line = line[cut..];
                }
            }
            lines.Add(line);
        }
        return lines;
    }
}
