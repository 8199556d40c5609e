// Stand-in for the Csv package, which no registry here serves: writes rows as CSV text.
using System.Text;

namespace Csv;

/// <summary>
/// Writes CSV text. A cell that holds the separator, a double quote or a line break is put in
/// double quotes, with its own quotes doubled. Lines end with CR LF.
/// </summary>
public static class CsvWriter
{
    /// <summary>
    /// Writes the header line (unless <paramref name="skipHeaderRow"/>) and then one line per row.
    /// The header array sets the column count: shorter rows are padded with empty cells.
    /// </summary>
    public static string WriteToText(string[] headers, IEnumerable<string[]> lines, char separator = ',', bool skipHeaderRow = false)
    {
        var builder = new StringBuilder();

        if (!skipHeaderRow)
            WriteLine(builder, headers, headers.Length, separator);

        foreach (var line in lines)
            WriteLine(builder, line, headers.Length, separator);

        return builder.ToString();
    }

    private static void WriteLine(StringBuilder builder, string[] cells, int columns, char separator)
    {
        var count = Math.Max(cells.Length, columns);
        for (var i = 0; i < count; i++)
        {
            if (i > 0)
                builder.Append(separator);
            if (i < cells.Length)
                WriteCell(builder, cells[i], separator);
        }
        builder.Append("\r\n");
    }

    private static void WriteCell(StringBuilder builder, string? cell, char separator)
    {
        if (string.IsNullOrEmpty(cell))
            return;

        if (cell.IndexOfAny([separator, '"', '\r', '\n']) < 0)
        {
            builder.Append(cell);
            return;
        }

        builder.Append('"').Append(cell.Replace("\"", "\"\"")).Append('"');
    }
}
