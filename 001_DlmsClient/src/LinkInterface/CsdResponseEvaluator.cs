namespace Dlms.Client.LinkInterface;

/// <summary>
/// Чистая логика разбора накопленного ответа модема.
/// Вынесена из порта, чтобы тестироваться без железа.
/// </summary>
public static class CsdResponseEvaluator
{
    /// <summary>
    /// Маркеры окончательной неудачи — увидев любой из них, дальше ждать
    /// бессмысленно: модем так ответил.
    /// </summary>
    public static readonly string[] ErrorMarkers = new[]
    {
        "NO CARRIER",
        "BUSY",
        "NO ANSWER",
        "NO DIALTONE",
        "ERROR"
    };

    /// <summary>
    /// Анализирует накопленный ответ. Success, если в ответе есть ожидаемый
    /// маркер; если не найден, но встретился маркер ошибки — Error; иначе Pending.
    /// </summary>
    public static AtEvaluation Evaluate(string accumulated, string expected)
    {
        // Case-insensitive substring match over the whole accumulated text, so echoed commands and
        // line breaks do not matter.
        if (accumulated.Contains(expected, StringComparison.OrdinalIgnoreCase))
        {
            return new AtEvaluation(AtResult.Success, null);
        }

        // Markers are checked in array order, and the first one found is reported. "ERROR" is also
        // contained in longer replies.
        foreach (var marker in ErrorMarkers)
        {
            if (accumulated.Contains(marker, StringComparison.OrdinalIgnoreCase))
            {
                return new AtEvaluation(AtResult.Error, marker);
            }
        }

        return new AtEvaluation(AtResult.Pending, null);
    }
}
