namespace Dlms.Client.LinkInterface;

/// <summary>
/// Настройки модема для установки CSD-соединения.
/// </summary>
public class CsdModemSettings
{
    /// <summary>
    /// AT-команды инициализации модема. Выполняются по порядку, каждая должна
    /// завершиться словом OK. Набор номера выполняется отдельно после них.
    /// </summary>
    public List<string> InitCommands { get; set; } = new List<string>
    {
        "ATZ",
        "AT+CBST=71,0,1"  // хардкод: CSD 9600 бод
    };

    /// <summary>
    /// Сколько ждать ответа OK на каждую AT-команду, мс.
    /// </summary>
    public int CommandTimeoutMs { get; set; } = 3000;  // хардкод: 3 с на команду

    /// <summary>
    /// Сколько ждать успешного дозвона (CONNECT), мс. CSD через сотового
    /// оператора может устанавливаться медленно — 60 с.
    /// </summary>
    public int DialTimeoutMs { get; set; } = 60000;  // хардкод: 60 с на дозвон

    /// <summary>
    /// Разорвать CSD-соединение при закрытии порта.
    /// </summary>
    public bool HangupOnClose { get; set; } = true;
}
