/*
 * Builds a network-parameters PDF. GetDocument renders the chart control to an image stream,
 * installs a fallback font resolver on PdfSharp core builds when none is set, then draws the
 * passport table and the data table. The chart is placed on the page the data table returns. One
 * Save writes the file and opens it; the other returns the bytes in a FileRecord named after
 * GroupNPName.
 */
using System.Diagnostics;
using System.IO;
using Avalonia.Controls;
using PrinoFen.Assets;
using PrinoFen.ViewModels.GroupOperations;
using PrinoFen.ViewModels.PassportInformation;
using PdfSharp.Pdf;

namespace PrinoFen.Reports.NetworkParameters
{
    public class NetworkParametersReport
    {
        public void Save(List<InformationListItem> data, List<InformationListItem> passportData, Control chart, string path)
        {
            var document = GetDocument(data, passportData, chart, true);

            document?.Save(path);

            // With UseShellExecute the path opens in the system's default handler for PDF files.
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }

        public FileRecord Save(List<InformationListItem> data, List<InformationListItem> passportData, Control chart)
        {
            var document = GetDocument(data, passportData, chart, true);

            using var ms = new MemoryStream();
            document?.Save(ms);

            return new FileRecord(ms.ToArray(), $"{StringResources.GroupNPName}.pdf");
        }

        private PdfDocument GetDocument(List<InformationListItem> data, List<InformationListItem> passportData, Control chart, bool needChart)
        {
            MemoryStream? chartMs = null;

            if (needChart)
            {
                chartMs = PdfHelper.RenderControlToStream(chart, (int)chart.Bounds.Width, (int)chart.Bounds.Height);
            }

            // The resolver is set only when none exists, so a resolver installed elsewhere is
            // kept.
            if (PdfSharp.Capabilities.Build.IsCoreBuild &&
                PdfSharp.Fonts.GlobalFontSettings.FontResolver == null)
            {
                PdfSharp.Fonts.GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
            }

            PdfDocument document = new PdfDocument { Info = { Title = StringResources.NetworkParametersTitle } };

            PdfHelper.DrawTable(document, passportData);
            var page = PdfHelper.DrawTable(document, data);

            // The chart goes onto the data table's page, not the passport table's.
            if (chartMs != null)
                PdfHelper.DrawImage(page, chartMs, 380, 50, 200, 200);

            return document;
        }
    }
}
