/*
 * Draws one power-quality report into a PDF: Save creates a fresh instance, Write lays out every
 * section in the order it appears, and the document is then saved to the given path. All helpers
 * share the drawing state: _page and _gfx are the current page and its graphics, and _y is the
 * vertical cursor. Title, Table and Chart call Space before drawing, which opens a new page
 * through NewPage when the next block would cross the bottom margin; Row and Title then move _y
 * down. Every number passes through F.
 */
using System.Globalization;
using System.IO;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.Extensions;
using LiveChartsCore;
using LiveChartsCore.Kernel;
using LiveChartsCore.SkiaSharpView;
using LiveChartsCore.SkiaSharpView.Painting;
using LiveChartsCore.SkiaSharpView.SKCharts;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PrinoFen.Assets;
using PrinoFen.Managers.Services.Quality;
using PrinoFen.ViewModels.Quality.QualityReport.Models;
using SkiaSharp;

namespace PrinoFen.Reports.Quality;

/// <summary>
/// Builds the power-quality PDF of one report period from its report data: the meter and period,
/// the quality indicators against their limits, the dips, overvoltages and interruptions with their
/// events, the frequency deviations, the charts and the 10-minute measurements.
/// </summary>
public class PowerQualityReport
{
    /// <summary>
    /// Margins and content width in points; 30 + 535 leaves 30 points on the right of an A4 page,
    /// about 595 points wide, and every table's column widths add up to at most 535.
    /// </summary>
    private const double Left = 30;
    private const double Top = 40;
    private const double Bottom = 40;
    private const double Width = 535;
    private const double CellPadding = 2;

    /// <summary>
    /// Column headers of the dip and overvoltage tables, in seconds; counts in each summary row are
    /// matched to them by position.
    /// </summary>
    private static readonly string[] DurationBands =
    [
        "0.01 < Δt ≤ 0.2", "0.2 < Δt ≤ 0.5", "0.5 < Δt ≤ 1", "1 < Δt ≤ 5", "5 < Δt ≤ 20", "20 < Δt ≤ 60",
    ];

    private readonly PdfDocument _document = new();
    private readonly XFont _font = new("Arial", 7, XFontStyleEx.Regular, XPdfFontOptions.UnicodeDefault);
    private readonly XFont _boldFont = new("Arial", 7, XFontStyleEx.Bold, XPdfFontOptions.UnicodeDefault);
    private readonly XFont _titleFont = new("Arial", 11, XFontStyleEx.Bold, XPdfFontOptions.UnicodeDefault);
    /// <summary>
    /// Set by NewPage; null until Write opens the first page, so nothing may draw before that.
    /// </summary>
    private PdfPage _page = null!;
    private XGraphics _gfx = null!;
    /// <summary>
    /// Vertical cursor in points from the top of the current page; NewPage resets it to Top.
    /// </summary>
    private double _y;

    /// <summary>
    /// Runs once per process; a resolver that is already set is left in place.
    /// </summary>
    static PowerQualityReport()
    {
        // Core builds of PdfSharp have no platform fonts, as in the network-parameters report.
        if (PdfSharp.Capabilities.Build.IsCoreBuild && PdfSharp.Fonts.GlobalFontSettings.FontResolver == null)
            PdfSharp.Fonts.GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
    }

    /// <summary>
    /// Uses a new instance for each report because the page, graphics and cursor fields belong to
    /// one document.
    /// </summary>
    public static void Save(ReportData data, string path)
    {
        var report = new PowerQualityReport();
        report.Write(data);
        report._document.Save(path);
    }

    private void Write(ReportData data)
    {
        var mace = data.Mace;
        _document.Info.Title = StringResources.QualityReportTitle;
        // NewPage must run before the first Title, since _gfx starts null.
        NewPage();

        Title(StringResources.QualityReportTitle);
        // No header row: a two-column block of 214 and 321 points (40% and 60% of 535).
        Table([Width * 0.4, Width * 0.6], null,
        [
            [SpodesObject.MeterSerial.GetDescription(), data.Serial],
            [SpodesObject.MeterType.GetDescription(), data.MeterType],
            [StringResources.QualityReportTitle, string.Format(StringResources.ReportTitle, mace.StartDate, mace.EndDate)],
        ]);

        Title(StringResources.QualityReportIndicators);
        // Maps a status flag to the passed or failed text; rows sharing a status, such as the
        // δU(+) and δU(−) 100% rows, show the same result.
        var result = (bool ok) => ok ? StringResources.QualityReportPassed : StringResources.QualityReportFailed;
        Table([160, 65, 65, 65, 60, 120],
            [StringResources.QualityReportIndicator, StringResources.PhaseA, StringResources.PhaseB, StringResources.PhaseC,
                StringResources.QualityReportLimit, StringResources.QualityReportResult],
        [
            ["δU(+) 100%, %", F(mace.GreatestPonA), F(mace.GreatestPonB), F(mace.GreatestPonC), "≤ 10", result(mace.VoltageDeviationStatus)],
            ["δU(+) T2, %", F(mace.TtwoPonA), F(mace.TtwoPonB), F(mace.TtwoPonC), "", ""],
            ["δU(−) 100%, %", F(mace.GreatestOonA), F(mace.GreatestOonB), F(mace.GreatestOonC), "≤ 10", result(mace.VoltageDeviationStatus)],
            ["δU(−) T2, %", F(mace.TtwoOonA), F(mace.TtwoOonB), F(mace.TtwoOonC), "", ""],
            ["Plt", F(mace.GreatestKdfA), F(mace.GreatestKdfB), F(mace.GreatestKdfC), "≤ 1.38", result(mace.FlickerStatus)],
            ["KU 95%, %", F(mace.SummaryHarmonic.PhaseA.K95), F(mace.SummaryHarmonic.PhaseB.K95), F(mace.SummaryHarmonic.PhaseC.K95), "≤ 8",
                result(mace.SummaryCoefficientOfHarmonicComponentsStatus)],
            ["KU 100%, %", F(mace.SummaryHarmonic.PhaseA.K100), F(mace.SummaryHarmonic.PhaseB.K100), F(mace.SummaryHarmonic.PhaseC.K100), "≤ 12",
                result(mace.SummaryCoefficientOfHarmonicComponentsStatus)],
        ]);
        Table([160, 195, 60, 120],
            [StringResources.QualityReportIndicator, StringResources.NetworkParametersValue, StringResources.QualityReportLimit,
                StringResources.QualityReportResult],
        [
            ["K2U 95%, %", F(mace.TopK2u), "≤ 2", result(mace.K2UStatus)],
            ["K2U 100%, %", F(mace.GreatestK2u), "≤ 4", result(mace.K2UStatus)],
            ["K2U T1, %", F(mace.TOneK2u), "", ""],
            ["K2U T2, %", F(mace.TtwoK2u), "", ""],
            ["K0U 95%, %", F(mace.TopK0u), "≤ 2", result(mace.K0UStatus)],
            ["K0U 100%, %", F(mace.GreatestK0u), "≤ 4", result(mace.K0UStatus)],
            ["K0U T1, %", F(mace.TOneK0u), "", ""],
            ["K0U T2, %", F(mace.TtwoK0u), "", ""],
            ["Δf 95% (+), Hz", F(mace.TopDf), "≤ 0.2", result(mace.FrequencyDeviationStatus)],
            ["Δf 95% (−), Hz", F(mace.DownDf), "≥ −0.2", result(mace.FrequencyDeviationStatus)],
            ["Δf 100% (+), Hz", F(mace.GreatestDf), "≤ 0.4", result(mace.FrequencyDeviationStatus)],
            ["Δf 100% (−), Hz", F(mace.LowestDf), "≥ −0.4", result(mace.FrequencyDeviationStatus)],
            ["Δf T1, %", F(mace.TOneDf), "", ""],
            ["Δf T2, %", F(mace.TtwoDf), "", ""],
        ]);

        Title(StringResources.HarmonicsTitle);
        // One row per harmonic in mace.Harmonics; the last cell comes from that harmonic's own
        // IsOk.
        Table([40, 50, 50, 50, 50, 50, 50, 45, 45, 105],
            [StringResources.HarmonicGraphName, "KU(n) A 95%", "KU(n) A 100%", "KU(n) B 95%", "KU(n) B 100%", "KU(n) C 95%",
                "KU(n) C 100%", "95%", "100%", StringResources.QualityReportResult],
            mace.Harmonics.Select(h => new[]
            {
                h.Number.ToString(), F(h.PhaseA.K95), F(h.PhaseA.K100), F(h.PhaseB.K95), F(h.PhaseB.K100), F(h.PhaseC.K95),
                F(h.PhaseC.K100), F(h.NormativeValue95), F(h.NormativeValue100), result(h.IsOk()),
            }));

        Events(StringResources.DipTableTitle, "100 − u, %", data.DipSummary, data.DipEvents);
        Events(StringResources.OverstrainTableTitle, "u, %", data.OverstrainSummary, data.OverstrainEvents);

        Title(StringResources.AbortTableTitle);
        // Each abort summary value holds the count at index 0 and the total duration at index 1.
        Table([180, 175, 180], ["Δt, s", StringResources.QualityReportCount, StringResources.QualityReportTotalDuration],
            data.AbortSummary.Select(row => new[] { row.Key, F(row.Value[0]), F(row.Value[1]) }));
        EventList(data.AbortEvents);

        // Four time/deviation pairs a line: from the frequency profile these are a day's or a
        // week's 10-second samples.
        Title(StringResources.FrequencyDeviation);
        // The header repeats the time/Δf pair four times and flattens it to eight cells; each
        // chunk is flattened the same way, and a last line with fewer than four pairs gets empty
        // cells from Row.
        Table([95, 38, 95, 38, 95, 38, 95, 38],
            [.. Enumerable.Repeat(new[] { StringResources.QualityReportTime, "Δf, Hz" }, 4).SelectMany(pair => pair)],
            data.FrequencyEvents.Chunk(4).Select(line => line.SelectMany(pair => pair).ToArray()));

        // The first three charts use step lines; the phase voltage chart at the end joins its
        // points straight and, having three series, is the only one with a legend.
        Chart(StringResources.DipAndOverstrainChartTitle, "U, V", true, ("U", data.DipAndOverstrainChartData));
        Chart(StringResources.VoltageDeviationChartTitle, "δU", true, ("δU", data.DeltaVoltageChart));
        Chart(StringResources.FrequencyDeviation, "Δf, Hz", true, ("Δf", data.FrequencyChartData));
        Chart(StringResources.PqpVoltageChartTitle, "U, V", false,
            ("UA", data.Pqp.Select(r => new DateModel(r.DateTime, r.VoltageA)).ToList()),
            ("UB", data.Pqp.Select(r => new DateModel(r.DateTime, r.VoltageB)).ToList()),
            ("UC", data.Pqp.Select(r => new DateModel(r.DateTime, r.VoltageC)).ToList()));

        Title(SpodesObject.VirtualPqpProfileWithScaler.GetDescription());
        // Twelve columns whose widths add up to 535; each row starts with the record's formatted
        // date.
        Table([75, 40, 40, 40, 42, 42, 42, 40, 40, 40, 47, 47],
            [StringResources.QualityReportTime, "UA, V", "UB, V", "UC, V", "UAB, V", "UBC, V", "UCA, V", "IA, A", "IB, A", "IC, A", "K0U, %", "K2U, %"],
            data.Pqp.Select(r => new[]
            {
                r.Date, F(r.VoltageA), F(r.VoltageB), F(r.VoltageC), F(r.InterphaseVoltageAb), F(r.InterphaseVoltageBc),
                F(r.InterphaseVoltageCa), F(r.AmperageA), F(r.AmperageB), F(r.AmperageC), F(r.ZeroVoltageUnbalanceCoefficient),
                F(r.ReverseVoltageUnbalanceCoefficient),
            }));

        _gfx.Dispose();
    }

    /// <summary>
    /// Up to three decimals without trailing zeros, with the current culture's separator: 1.23456
    /// gives 1.235 and 2.0 gives 2.
    /// </summary>
    private static string F(double value) => value.ToString("0.###", CultureInfo.CurrentCulture);

    /// <summary>
    /// A dip or overvoltage table: counts per voltage band and duration band, then the events.
    /// </summary>
    private void Events(string title, string bandTitle, Dictionary<string, int[]> summary, string[][] events)
    {
        Title(title);
        // The first header cell joins the band label and the duration axis, as in "u, % \ Δt, s";
        // each row is the band key followed by its counts as text.
        Table([95, 73, 73, 73, 73, 73, 75], [$"{bandTitle} \\ Δt, s", .. DurationBands],
            summary.Select(row => new[] { row.Key }.Concat(row.Value.Select(count => count.ToString())).ToArray()));
        EventList(events);
    }

    /// <summary>
    /// Number, start, end, duration, depth and voltage of each event.
    /// </summary>
    private void EventList(string[][] events)
    {
        // Each event array supplies cells by position; missing cells are drawn empty and cells
        // past the sixth are not drawn.
        Table([30, 110, 110, 70, 105, 110],
            ["№", StringResources.QualityReportStart, StringResources.QualityReportEnd, "Δt, s", "δU, %", "U, V"],
            events);
    }

    private void NewPage()
    {
        // Null-conditional because there is no graphics object before the first page; the previous
        // page's graphics are released before the next page gets its own.
        _gfx?.Dispose();
        _page = _document.AddPage();
        _page.Size = PageSize.A4;
        _gfx = XGraphics.FromPdfPage(_page);
        _y = Top;
    }

    private void Space(double height)
    {
        // Breaks only when the block would cross the bottom margin; on A4, about 842 points tall,
        // content runs from 40 to about 802.
        if (_y + height > _page.Height.Point - Bottom)
            NewPage();
    }

    private void Title(string text)
    {
        // Asks for 40 points so a title is not left alone at the foot of a page, then draws it 8
        // points below the cursor.
        Space(40);
        _y += 8;
        _gfx.DrawString(text, _titleFont, XBrushes.Black, Left, _y, XStringFormats.TopLeft);
        _y += _titleFont.GetHeight() + 4;
    }

    /// <summary>
    /// A table with the given column widths; the header, when there is one, is bold on grey and is
    /// repeated on every page the table runs onto.
    /// </summary>
    private void Table(double[] widths, string[]? header, IEnumerable<string[]> rows)
    {
        // All rows have one height, one 7-point line plus padding, because Fit cuts text instead
        // of wrapping it.
        var height = _font.GetHeight() + 2 * CellPadding;
        if (header != null)
        {
            // Room for the header and two rows is checked before the header is drawn, so a header
            // does not end a page by itself.
            Space(3 * height);
            Row(widths, header, true);
        }
        foreach (var row in rows)
        {
            if (_y + height > _page.Height.Point - Bottom)
            {
                NewPage();
                if (header != null)
                    Row(widths, header, true);
            }
            Row(widths, row, false);
        }
        _y += 6;
    }

    private void Row(double[] widths, string[] cells, bool header)
    {
        var font = header ? _boldFont : _font;
        // The height follows the row's own font, so header rows use the bold font's line height.
        var height = font.GetHeight() + 2 * CellPadding;
        var x = Left;
        for (var i = 0; i < widths.Length; i++)
        {
            if (header)
                _gfx.DrawRectangle(XBrushes.LightGray, x, _y, widths[i], height);
            _gfx.DrawRectangle(XPens.Black, x, _y, widths[i], height);
            // Cells missing from a short array, and null cells, are drawn as empty text.
            var text = i < cells.Length ? cells[i] ?? string.Empty : string.Empty;
            _gfx.DrawString(Fit(text, font, widths[i] - 2 * CellPadding), font, XBrushes.Black, x + CellPadding, _y + CellPadding,
                XStringFormats.TopLeft);
            x += widths[i];
        }
        _y += height;
    }

    /// <summary>
    /// Cuts a text that is wider than its cell.
    /// </summary>
    private string Fit(string text, XFont font, double width)
    {
        // Drops one character from the end at a time and measures again; at least one character
        // always stays, even if it is still too wide.
        while (text.Length > 1 && _gfx.MeasureString(text, font).Width > width)
            text = text[..^1];
        return text;
    }

    /// <summary>
    /// Draws the series over time as a chart image across the page; the event charts hold each value
    /// until their next point.
    /// </summary>
    private void Chart(string title, string axisTitle, bool steps, params (string Name, List<DateModel> Points)[] series)
    {
        var chart = new SKCartesianChart
        {
            Width = 1070,
            Height = 400,
            Background = SKColors.White,
            Series = series.Select(s => steps
                ? (ISeries)new StepLineSeries<DateModel>
                {
                    // Fill null and GeometrySize 0 draw only the line, with no area under it and
                    // no point markers.
                    Name = s.Name, Values = s.Points, Mapping = Map, Fill = null, GeometrySize = 0,
                }
                : new LineSeries<DateModel>
                {
                    Name = s.Name, Values = s.Points, Mapping = Map, Fill = null, GeometrySize = 0, LineSmoothness = 0,
                }).ToArray(),
            XAxes = [new Axis { Labeler = value => LiveCharts.AsDate(value).ToString("g"), LabelsRotation = 0, TextSize = 14 }],
            YAxes = [new Axis { Name = axisTitle, NameTextSize = 14, TextSize = 14 }],
            LegendPosition = series.Length > 1 ? LiveChartsCore.Measure.LegendPosition.Bottom : LiveChartsCore.Measure.LegendPosition.Hidden,
        };

        // The chart is rendered off screen and encoded to PNG in memory, then copied into a stream
        // for PdfSharp.
        using var image = chart.GetImage();
        using var png = image.Encode(SKEncodedImageFormat.Png, 100);
        using var stream = new MemoryStream(png.ToArray());

        // Keeps the image's aspect ratio at the full content width: 535 × 400 / 1070 = 200 points.
        var height = Width * chart.Height / chart.Width;
        // The title stays on the page of its chart.
        Space(height + 40);
        // Title's own 40-point check passes here, since Space above already made room for title
        // and chart.
        Title(title);
        using var xImage = XImage.FromStream(stream);
        _gfx.DrawImage(xImage, Left, _y, Width, height);
        _y += height + 6;
    }

    /// <summary>
    /// X is the point's time in ticks, which the axis labeler turns back into a date with
    /// LiveCharts.AsDate and prints in the general short format; the index is not used.
    /// </summary>
    private static Coordinate Map(DateModel point, int index) => new(point.Time.Ticks, point.Value);
}
