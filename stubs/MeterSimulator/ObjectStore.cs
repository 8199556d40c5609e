// Stand-in for an electricity meter (a device): the meter's objects and their values in memory.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Dlms.Client;
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsCommands;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Extensions;
using Dlms.Client.KuznCtr;
using Dlms.Client.Types.Date;
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Notification;

namespace MeterSimulator;

/// <summary>
/// One COSEM object: its class, logical name and attribute values with their declared types.
/// </summary>
internal class CosemObject
{
    public CosemObject(ushort classId, string obis)
    {
        ClassId = classId;
        Obis = obis;
    }

    public ushort ClassId { get; }

    public string Obis { get; }

    public Dictionary<byte, ApduObject> Values { get; } = new();

    public Dictionary<byte, DlmsDataType> Types { get; } = new();

    /// <summary>
    /// The CLR type of the driver's attribute (T of DlmsAttribute&lt;T&gt;), to read seed values
    /// such as dates.
    /// </summary>
    public Dictionary<byte, Type> ValueTypes { get; } = new();

    /// <summary>
    /// Profiles: rows captured before this meter time are gone (reset method).
    /// </summary>
    public DateTime ResetAt { get; set; } = DateTime.MinValue;

    /// <summary>
    /// Image transfer: the blocks received since the transfer was initiated, and its size.
    /// </summary>
    public SortedDictionary<uint, byte[]> ImageBlocks { get; } = new();

    public uint ImageSize { get; set; }

    /// <summary>
    /// Values of attribute 2 that the profiles capture in turn, one per row (a journal's events).
    /// </summary>
    public List<ApduObject> Rows { get; } = new();
}

/// <summary>
/// Knows every object of the driver file (through 002's RenrilioDriver) and keeps its values:
/// seed values where the seed file gives them, the type's zero otherwise. GET returns what is
/// stored, SET stores, ACTION does what the method means. The clock runs, and profile buffers are
/// built from their capture objects.
/// </summary>
internal class ObjectStore
{
    private static readonly DlmsDataType[] Numbers =
    {
        DlmsDataType.Int8, DlmsDataType.Long, DlmsDataType.Unsigned, DlmsDataType.LongUnsigned, DlmsDataType.DoubleLong,
        DlmsDataType.DoubleLongUnsigned, DlmsDataType.Int64, DlmsDataType.UInt64, DlmsDataType.Enum, DlmsDataType.Bcd,
    };

    private const string CurrentAssociation = "0.0.40.0.0.255";

    private readonly object _sync = new();
    private readonly Meter _meter;
    private readonly Dictionary<(ushort, string), CosemObject> _objects = new();
    private readonly Dictionary<SpodesObject, CosemObject> _byName = new();
    private TimeSpan _clockOffset;
    private uint _notificationId;

    public ObjectStore(Meter meter)
    {
        _meter = meter;
    }

    /// <summary>
    /// The meter's clock: the machine's local time moved by the last clock SET or shift.
    /// </summary>
    public DateTime Now => DateTime.Now + _clockOffset;

    public int Count => _objects.Count;

    public void Load(string driverPath, string seedPath)
    {
        var driver = RenrilioDriver.Load(driverPath, "NME", Path.GetFileName(driverPath)).GetAwaiter().GetResult()
            ?? throw new InvalidDataException($"{driverPath} holds no driver");
        var model = driver.RestoreObjectModel(driver.AllObjects.Keys.Max()!);
        foreach (var dlmsObject in model.Objects)
        {
            // Virtual objects (profiles with scalers, meter type) have no logical name of their own.
            if (string.IsNullOrEmpty(dlmsObject.Obis))
                continue;

            var key = ((ushort)dlmsObject.ObjectType, dlmsObject.Obis);
            var cosem = Add(key.Item1, key.Item2);
            _byName.TryAdd(dlmsObject.SpodesObject, cosem);

            foreach (var attribute in dlmsObject.GetAttributes())
            {
                if (cosem.Types.ContainsKey(attribute.Index))
                    continue;
                var type = attribute.GetType();
                if (type.IsGenericType)
                    cosem.ValueTypes[attribute.Index] = type.GetGenericArguments()[0];
                cosem.Types[attribute.Index] = attribute.DataType;
                cosem.Values[attribute.Index] = Zero(cosem, attribute.Index, attribute.DataType);
            }

            if (cosem.ClassId == (ushort)ObjectType.ProfileGeneric)
            {
                // capture_period and profile_entries: not in 002's class, but they shape the buffer.
                foreach (var (index, value) in new (byte, uint)[] { (4, 0), (8, 1) })
                {
                    if (cosem.Types.TryAdd(index, DlmsDataType.DoubleLongUnsigned))
                        cosem.Values[index] = new ApduObject(DlmsDataType.DoubleLongUnsigned, value);
                }
            }
        }

        // Every meter has its current association, the object of HLS pass 3/4 and change_HLS_secret.
        Add((ushort)ObjectType.AssociationLogicalName, CurrentAssociation);

        if (File.Exists(seedPath))
            Seed(seedPath);

        // The server system title of a security setup is the meter's own.
        foreach (var setup in _objects.Values.Where(o => o.ClassId == (ushort)ObjectType.SecuritySetup && o.Types.ContainsKey(5)))
            setup.Values[5] = new ApduObject(setup.Types[5], _meter.Options.SystemTitle);
    }

    /// <summary>
    /// The object with this class and logical name, created with its logical_name attribute when new.
    /// </summary>
    private CosemObject Add(ushort classId, string obis)
    {
        if (!_objects.TryGetValue((classId, obis), out var cosem))
        {
            cosem = new CosemObject(classId, obis);
            cosem.Values[1] = new ApduObject(DlmsDataType.OctetString, obis.Split('.').Select(byte.Parse).ToArray());
            cosem.Types[1] = DlmsDataType.OctetString;
            _objects[(classId, obis)] = cosem;
        }
        return cosem;
    }

    private ApduObject Zero(CosemObject cosem, byte index, DlmsDataType type)
    {
        cosem.ValueTypes.TryGetValue(index, out var valueType);
        bool scaler = (cosem.ClassId is 3 or 4 && index == 3) || (cosem.ClassId == 5 && index == 4);
        return type switch
        {
            // Registers without a seed scaler: scaler 0, unit 255 (count).
            DlmsDataType.Structure when scaler => Structure(new ApduObject(DlmsDataType.Int8, 0), new ApduObject(DlmsDataType.Enum, 255)),
            DlmsDataType.Array or DlmsDataType.Structure => new ApduObject(type, new ApduStructure(new List<ApduObject>())),
            DlmsDataType.Boolean => new ApduObject(type, false),
            DlmsDataType.OctetString when valueType == typeof(DlmsDateTime) => new ApduObject(type, Unspecified(12)),
            DlmsDataType.OctetString when valueType == typeof(DlmsDate) => new ApduObject(type, Unspecified(5)),
            DlmsDataType.OctetString when valueType == typeof(DlmsTime) => new ApduObject(type, Unspecified(4)),
            DlmsDataType.DateTime => new ApduObject(type, Unspecified(12)),
            DlmsDataType.Date => new ApduObject(type, Unspecified(5)),
            DlmsDataType.Time => new ApduObject(type, Unspecified(4)),
            DlmsDataType.BitString or DlmsDataType.OctetString or DlmsDataType.VisibleString or DlmsDataType.Utf8String =>
                new ApduObject(type, Array.Empty<byte>()),
            DlmsDataType.Float32 or DlmsDataType.Float64 => new ApduObject(type, 0),
            _ when Numbers.Contains(type) => new ApduObject(type, 0),
            _ => new ApduObject(DlmsDataType.None),
        };
    }

    /// <summary>
    /// A date, time or date-time whose every field is "not specified".
    /// </summary>
    private static byte[] Unspecified(int length)
    {
        var bytes = Enumerable.Repeat((byte)0xFF, length).ToArray();
        if (length == 12)
        {
            bytes[9] = 0x80;
            bytes[10] = 0x00;
        }
        return bytes;
    }

    private static ApduObject Structure(params ApduObject[] items) =>
        new(DlmsDataType.Structure, new ApduStructure(items.ToList()));

    /// <summary>
    /// The seed is a JSON object keyed by SpodesObject name, or by a pattern for a family of names
    /// (see Match); later keys override earlier ones. A plain value is attribute 2; an object
    /// gives attributes by number, and "rows" the values attribute 2 takes in the profiles' rows. Strings become octet-strings (ASCII, or "hex:…"; "now" or a date
    /// for date attributes); a register scaler is [scaler, unit]; profile capture objects are
    /// ["Name" or "Name:attribute", …]; any other structure or array is written with its types, e.g.
    /// {"Structure": [{"Unsigned": 1}, {"OctetString": "hex:00"}]}.
    /// </summary>
    private void Seed(string path)
    {
        using var document = JsonDocument.Parse(File.ReadAllText(path),
            new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
        foreach (var property in document.RootElement.EnumerateObject())
        {
            try
            {
                foreach (var cosem in Match(property.Name).Select(p => p.Value).Distinct())
                {
                    if (property.Value.ValueKind == JsonValueKind.Object && !IsTyped(property.Value))
                    {
                        foreach (var attribute in property.Value.EnumerateObject())
                        {
                            if (attribute.Name == "rows")
                                cosem.Rows.AddRange(attribute.Value.EnumerateArray().Select(row =>
                                    FromJson(row, cosem.Types.GetValueOrDefault((byte)2), cosem.ValueTypes.GetValueOrDefault((byte)2))));
                            else
                                SeedAttribute(cosem, byte.Parse(attribute.Name), attribute.Value);
                        }
                    }
                    else
                    {
                        SeedAttribute(cosem, 2, property.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Seed: {property.Name}: {ex.Message}");
            }
        }
    }

    /// <summary>
    /// The driver's objects whose SpodesObject name matches: exactly, or as a pattern where '*' is
    /// any text and [..] a character class. In SpodesObject order; none is an error.
    /// </summary>
    private List<KeyValuePair<SpodesObject, CosemObject>> Match(string name)
    {
        var pattern = new Regex("^" + Regex.Escape(name).Replace("\\*", ".*").Replace("\\[", "[") + "$");
        var matches = _byName.Where(p => pattern.IsMatch(p.Key.ToString()) ||
            (Enum.TryParse<SpodesObject>(name, out var exact) && exact == p.Key)).OrderBy(p => p.Key).ToList();
        if (matches.Count == 0)
            throw new InvalidDataException($"{name} is not an object of the driver");
        return matches;
    }

    private void SeedAttribute(CosemObject cosem, byte index, JsonElement json)
    {
        var type = cosem.Types.GetValueOrDefault(index, DlmsDataType.None);
        cosem.ValueTypes.TryGetValue(index, out var valueType);
        bool scaler = (cosem.ClassId is 3 or 4 && index == 3) || (cosem.ClassId == 5 && index == 4);
        ApduObject value;
        if (cosem.ClassId == (ushort)ObjectType.ProfileGeneric && index == 3 && json.ValueKind == JsonValueKind.Array)
        {
            value = new ApduObject(DlmsDataType.Array, new ApduStructure(json.EnumerateArray().SelectMany(CaptureObjects).ToList()));
        }
        else if (scaler && json.ValueKind == JsonValueKind.Array)
        {
            var pair = json.EnumerateArray().ToArray();
            value = Structure(new ApduObject(DlmsDataType.Int8, pair[0].GetInt32()), new ApduObject(DlmsDataType.Enum, pair[1].GetInt32()));
        }
        else
        {
            value = FromJson(json, type, valueType);
        }
        cosem.Values[index] = value;
        cosem.Types.TryAdd(index, value.DataType);
    }

    /// <summary>
    /// "Name" or "Name:attribute", the name exact or a pattern for a family of objects.
    /// </summary>
    private IEnumerable<ApduObject> CaptureObjects(JsonElement json)
    {
        var parts = json.GetString()!.Split(':');
        return Match(parts[0]).Select(p => Structure(
            new ApduObject(DlmsDataType.LongUnsigned, p.Value.ClassId),
            new ApduObject(DlmsDataType.OctetString, p.Value.Obis.Split('.').Select(byte.Parse).ToArray()),
            new ApduObject(DlmsDataType.Int8, parts.Length > 1 ? sbyte.Parse(parts[1]) : 2),
            new ApduObject(DlmsDataType.LongUnsigned, 0)));
    }

    private static bool IsTyped(JsonElement json) =>
        json.ValueKind == JsonValueKind.Object && json.EnumerateObject().Count() == 1 &&
        Enum.GetNames<DlmsDataType>().Contains(json.EnumerateObject().First().Name);

    private ApduObject FromJson(JsonElement json, DlmsDataType type, Type? valueType)
    {
        if (IsTyped(json))
        {
            var typed = json.EnumerateObject().First();
            return FromJson(typed.Value, Enum.Parse<DlmsDataType>(typed.Name), null);
        }
        switch (json.ValueKind)
        {
            case JsonValueKind.True:
            case JsonValueKind.False:
                return new ApduObject(DlmsDataType.Boolean, json.GetBoolean());
            case JsonValueKind.Number:
                if (type is DlmsDataType.Float32 or DlmsDataType.Float64)
                    return new ApduObject(type, json.GetDouble());
                return new ApduObject(Numbers.Contains(type) ? type : DlmsDataType.DoubleLongUnsigned, json.GetInt64());
            case JsonValueKind.Array:
                var items = json.EnumerateArray().Select(item => FromJson(item, DlmsDataType.None, null)).ToList();
                return new ApduObject(type == DlmsDataType.Structure ? type : DlmsDataType.Array, new ApduStructure(items));
            case JsonValueKind.String:
                var text = json.GetString()!;
                byte[] bytes;
                if (type == DlmsDataType.DateTime || valueType == typeof(DlmsDateTime))
                    bytes = new DlmsDateTime(text == "now" ? Now : DateTime.Parse(text)).GetBytes().ToArray();
                else if (type == DlmsDataType.Date || valueType == typeof(DlmsDate))
                    bytes = new DlmsDate(DateTime.Parse(text)).GetBytes().ToArray();
                else if (type == DlmsDataType.Time || valueType == typeof(DlmsTime))
                    bytes = new DlmsTime(TimeSpan.Parse(text)).GetBytes().ToArray();
                else if (text.StartsWith("hex:"))
                    bytes = Convert.FromHexString(text[4..]);
                else
                    bytes = Encoding.ASCII.GetBytes(text);
                var stringType = type is DlmsDataType.VisibleString or DlmsDataType.Utf8String or DlmsDataType.DateTime
                    or DlmsDataType.Date or DlmsDataType.Time or DlmsDataType.BitString ? type : DlmsDataType.OctetString;
                return new ApduObject(stringType, bytes);
            default:
                return new ApduObject(DlmsDataType.None);
        }
    }

    public (ErrorCode, ApduObject?) Get(ushort classId, string obis, byte index, byte selector, ApduObject? parameters)
    {
        lock (_sync)
        {
            if (!_objects.TryGetValue((classId, obis), out var cosem))
                return (ErrorCode.ObjectUndefined, null);
            ActivateDueCalendars();
            return Read(cosem, index, selector, parameters);
        }
    }

    private (ErrorCode, ApduObject?) Read(CosemObject cosem, byte index, byte selector = 0, ApduObject? parameters = null)
    {
        if (cosem.ClassId == (ushort)ObjectType.Clock && index == 2)
            return (ErrorCode.Ok, Time(cosem, Now));
        if (cosem.ClassId == (ushort)ObjectType.ProfileGeneric && index == 2)
            return (ErrorCode.Ok, Buffer(cosem, selector, parameters));
        if (cosem.ClassId == (ushort)ObjectType.ProfileGeneric && index == 7)
            return (ErrorCode.Ok, new ApduObject(DlmsDataType.DoubleLongUnsigned, RowTimes(cosem).Count));
        return cosem.Values.TryGetValue(index, out var value) ? (ErrorCode.Ok, value) : (ErrorCode.ObjectUnavailable, null);
    }

    /// <summary>
    /// A date-time in the type the clock declares for its time attribute.
    /// </summary>
    private ApduObject Time(CosemObject? clock, DateTime time)
    {
        var type = clock?.Types.GetValueOrDefault((byte)2, DlmsDataType.OctetString) ?? DlmsDataType.OctetString;
        return new ApduObject(type == DlmsDataType.DateTime ? type : DlmsDataType.OctetString, new DlmsDateTime(time).GetBytes().ToArray());
    }

    public ErrorCode Set(ushort classId, string obis, byte index, ApduObject value)
    {
        lock (_sync)
        {
            if (!_objects.TryGetValue((classId, obis), out var cosem))
                return ErrorCode.ObjectUndefined;
            if (cosem.Types.TryGetValue(index, out var declared) && declared != value.DataType)
            {
                var coerced = Coerce(value, declared);
                if (coerced == null)
                    return ErrorCode.TypeUnmatched;
                value = coerced;
            }
            if (cosem.ClassId == (ushort)ObjectType.Clock && index == 2)
            {
                _clockOffset = new DlmsDateTime((byte[])value.Value!).ToSystemDateTime() - DateTime.Now;
                return ErrorCode.Ok;
            }
            // The secret of an association is the low-level password.
            if (cosem.ClassId == (ushort)ObjectType.AssociationLogicalName && index == 7)
                _meter.Options.LowPassword = Encoding.ASCII.GetString((byte[])value.Value!);
            cosem.Values[index] = value;
            cosem.Types.TryAdd(index, value.DataType);
            // A limiter compares with its normal threshold while no emergency profile is active.
            if (cosem.ClassId == (ushort)ObjectType.Limiter && index == 4 && cosem.Values.GetValueOrDefault((byte)10)?.Value is not true)
                cosem.Values[3] = value;
            return ErrorCode.Ok;
        }
    }

    /// <summary>
    /// A value of another type is stored in the declared one when it can be: numbers into numbers,
    /// dates and times (which 002 writes with their own tags) into octet-strings.
    /// </summary>
    private static ApduObject? Coerce(ApduObject value, DlmsDataType declared)
    {
        try
        {
            if (Numbers.Contains(declared) && Numbers.Contains(value.DataType))
                return new ApduObject(declared, value.Value);
            if (declared == DlmsDataType.OctetString && value.Value is byte[] bytes)
                return new ApduObject(declared, bytes);
        }
        catch (OverflowException)
        {
        }
        return null;
    }

    /// <summary>
    /// Meter time of each row, oldest first: one per capture period back from now, as many as
    /// profile_entries, none from before the last reset. A profile without a period holds one row.
    /// </summary>
    private List<DateTime> RowTimes(CosemObject profile)
    {
        uint period = Convert.ToUInt32(profile.Values[4].Value);
        var entries = period == 0 ? 1 : Convert.ToInt32(profile.Values[8].Value);
        var now = Now;
        var newest = period == 0 ? now : new DateTime(now.Ticks - now.Ticks % (period * TimeSpan.TicksPerSecond));
        var times = new List<DateTime>();
        for (int i = entries - 1; i >= 0; i--)
        {
            var time = newest.AddSeconds(-(double)period * i);
            if (time > profile.ResetAt)
                times.Add(time);
        }
        return times;
    }

    /// <summary>
    /// The buffer: an array of rows, each a structure of the captured values (the clock column is
    /// the row's time, others the current value of the captured attribute). Selector 1 keeps the
    /// rows from..to and the selected columns; selector 2 keeps entries and columns by number.
    /// </summary>
    private ApduObject Buffer(CosemObject profile, byte selector, ApduObject? parameters)
    {
        var captures = ((ApduStructure)profile.Values[3].Value!).Objects
            .Select(c => ((ApduStructure)c.Value!).Objects).ToList();
        var times = RowTimes(profile);
        // sort_method 2 (LIFO) gives the newest row first; the frequency ring gives its rows by slot.
        if (Convert.ToInt32(profile.Values.GetValueOrDefault((byte)5)?.Value ?? 1) == 2)
            times.Reverse();
        if (_byName.TryGetValue(SpodesObject.StemFrequencyProfile, out var ring) && ring == profile)
            times = times.OrderBy(t => Slot(ring, t)).ToList();
        var columns = Enumerable.Range(0, captures.Count).ToList();
        var arguments = (parameters?.Value as ApduStructure)?.Objects;

        if (selector == 1 && arguments != null)
        {
            var from = new DlmsDateTime((byte[])arguments[1].Value!).ToSystemDateTime();
            var to = new DlmsDateTime((byte[])arguments[2].Value!).ToSystemDateTime();
            times = times.Where(t => t >= from && t <= to).ToList();
            var selected = ((ApduStructure)arguments[3].Value!).Objects;
            if (selected.Count > 0)
                columns = columns.Where(i => selected.Any(s => SameCapture(((ApduStructure)s.Value!).Objects, captures[i]))).ToList();
        }
        else if (selector == 2 && arguments != null)
        {
            int fromEntry = Math.Max(1, Convert.ToInt32(arguments[0].Value));
            int toEntry = Convert.ToInt32(arguments[1].Value);
            toEntry = toEntry == 0 ? times.Count : Math.Min(toEntry, times.Count);
            times = times.Skip(fromEntry - 1).Take(Math.Max(0, toEntry - fromEntry + 1)).ToList();
            int fromColumn = Math.Max(1, Convert.ToInt32(arguments[2].Value));
            int toColumn = Convert.ToInt32(arguments[3].Value);
            toColumn = toColumn == 0 ? captures.Count : Math.Min(toColumn, captures.Count);
            columns = columns.Skip(fromColumn - 1).Take(Math.Max(0, toColumn - fromColumn + 1)).ToList();
        }

        var clock = _objects.Values.FirstOrDefault(o => o.ClassId == (ushort)ObjectType.Clock);
        var period = Convert.ToInt64(profile.Values[4].Value) * TimeSpan.TicksPerSecond;
        var rows = times.Select(time => Structure(columns.Select(i => Captured(captures[i], time, clock, period == 0 ? 0 : time.Ticks / period)).ToArray())).ToList();
        return new ApduObject(DlmsDataType.Array, new ApduStructure(rows));
    }

    private static bool SameCapture(List<ApduObject> a, List<ApduObject> b) =>
        Convert.ToUInt16(a[0].Value) == Convert.ToUInt16(b[0].Value) &&
        ((byte[])a[1].Value!).SequenceEqual((byte[])b[1].Value!) &&
        Convert.ToInt32(a[2].Value) == Convert.ToInt32(b[2].Value);

    private ApduObject Captured(List<ApduObject> capture, DateTime time, CosemObject? clock, long ordinal)
    {
        var classId = Convert.ToUInt16(capture[0].Value);
        var obis = ((byte[])capture[1].Value!).ParseObis();
        var index = Convert.ToByte(capture[2].Value);
        if (classId == (ushort)ObjectType.Clock && index == 2)
            return Time(clock, time);
        if (classId == (ushort)ObjectType.ProfileGeneric || !_objects.TryGetValue((classId, obis), out var cosem))
            return new ApduObject(DlmsDataType.None);
        if (index == 2 && _byName.TryGetValue(SpodesObject.StemFrequencyIndexProfileIndexObject, out var sample) && sample == cosem &&
            _byName.TryGetValue(SpodesObject.StemFrequencyProfile, out var frequency))
            return new ApduObject(cosem.Types[2], (ushort)(Slot(frequency, time) + 1));
        if (index == 2 && cosem.Rows.Count > 0)
            return cosem.Rows[(int)(ordinal % cosem.Rows.Count)];
        return Read(cosem, index).Item2 ?? new ApduObject(DlmsDataType.None);
    }

    /// <summary>
    /// The frequency profile is a ring: the sample taken at a time lies in slot (sample number mod
    /// entries), and entry n of the buffer is slot n - 1. The frequency index profile records, per
    /// row, the entry of the sample taken at the row's time.
    /// </summary>
    private static long Slot(CosemObject frequency, DateTime time) =>
        time.Ticks / (Convert.ToInt64(frequency.Values[4].Value) * TimeSpan.TicksPerSecond) % Convert.ToInt64(frequency.Values[8].Value);

    public (ErrorCode, ApduObject?) Action(ushort classId, string obis, byte method, ApduObject? parameter, Association association)
    {
        lock (_sync)
        {
            if (!_objects.TryGetValue((classId, obis), out var cosem))
                return (ErrorCode.ObjectUndefined, null);
            var error = ErrorCode.Ok;
            switch ((ObjectType)classId)
            {
                case ObjectType.Register:
                case (ObjectType)4:
                case ObjectType.DemandRegister:
                    // reset: the value (and a demand register's last average) back to zero
                    if (method == 1)
                    {
                        foreach (var index in new byte[] { 2, 3 }.Where(i => cosem.Types.TryGetValue(i, out var t) && Numbers.Contains(t)))
                            cosem.Values[index] = Zero(cosem, index, cosem.Types[index]);
                    }
                    break;
                case ObjectType.ProfileGeneric:
                    if (method == 1)
                        cosem.ResetAt = Now;
                    break;
                case ObjectType.Clock:
                    Clock(method, parameter);
                    break;
                case ObjectType.ScriptTable:
                    Script(cosem, Convert.ToInt32(parameter?.Value ?? 0));
                    break;
                case ObjectType.AssociationLogicalName:
                    if (method == 2)
                        error = ChangeHlsSecret((byte[])parameter!.Value!, association);
                    break;
                case ObjectType.ImageTransfer:
                    error = Image(cosem, method, parameter);
                    break;
                case ObjectType.ActivatyCalendar:
                    // activate_passive_calendar: the passive tables (6–9) become the active ones (2–5).
                    if (method == 1)
                        ActivateCalendar(cosem, Now);
                    break;
                case ObjectType.PushSetup:
                    if (method == 1)
                        _meter.PushRequested = true;
                    break;
                case ObjectType.SecuritySetup:
                    if (method == 1)
                        cosem.Values[2] = Coerce(parameter!, cosem.Types[2]) ?? parameter!;
                    if (method == 2)
                        error = KeyTransfer(parameter!, association);
                    break;
                case ObjectType.DisconnectControl:
                    Disconnect(cosem, method);
                    break;
                case ObjectType.NtpSetup:
                    // synchronize: the clock takes the time server's (this machine's) time.
                    if (method == 1)
                        _clockOffset = TimeSpan.Zero;
                    break;
            }
            return (error, null);
        }
    }

    /// <summary>
    /// The passive tables (6–9) become the active ones (2–5), and the date of the last calendar
    /// activation is recorded.
    /// </summary>
    private void ActivateCalendar(CosemObject calendar, DateTime time)
    {
        for (byte i = 2; i <= 5; i++)
        {
            if (calendar.Values.TryGetValue((byte)(i + 4), out var passive))
                calendar.Values[i] = passive;
        }
        if (calendar == _byName.GetValueOrDefault(SpodesObject.Calendar))
            SetByName(SpodesObject.LastCalendarActivationDate, new DlmsDateTime(time).GetBytes().ToArray());
    }

    /// <summary>
    /// A calendar whose passive_calendar_activation_time (10) has come is activated, and the time is
    /// then cleared ("not specified"), so it runs once.
    /// </summary>
    private void ActivateDueCalendars()
    {
        foreach (var calendar in _objects.Values.Where(o => o.ClassId == (ushort)ObjectType.ActivatyCalendar))
        {
            if (calendar.Values.GetValueOrDefault((byte)10)?.Value is not byte[] { Length: 12 } bytes)
                continue;
            var time = new DlmsDateTime(bytes);
            if ((time.Undefined & (DateTimeUndefined.Year | DateTimeUndefined.Month | DateTimeUndefined.Day)) != 0 ||
                time.ToSystemDateTime() > Now)
                continue;
            ActivateCalendar(calendar, time.ToSystemDateTime());
            calendar.Values[10] = new ApduObject(calendar.Values[10].DataType, Unspecified(12));
        }
    }

    /// <summary>
    /// 1 adjust_to_quarter, 4 adjust_to_minute, 6 shift_time by the given seconds.
    /// </summary>
    private void Clock(byte method, ApduObject? parameter)
    {
        var now = Now;
        switch (method)
        {
            case 1:
                var quarter = TimeSpan.FromMinutes(15).Ticks;
                _clockOffset += new DateTime((now.Ticks + quarter / 2) / quarter * quarter) - now;
                break;
            case 4:
                var minute = TimeSpan.TicksPerMinute;
                _clockOffset += new DateTime((now.Ticks + minute / 2) / minute * minute) - now;
                break;
            case 6:
                _clockOffset += TimeSpan.FromSeconds(Convert.ToInt32(parameter!.Value));
                break;
        }
    }

    /// <summary>
    /// The impulse-mode scripts set the output and telemetry modes that read back as the script's
    /// number; the gateway scripts switch the gateway to the type of their number (active unless
    /// deactivated); the current-readings reset starts the cumulative energy registers from zero;
    /// other scripts only succeed.
    /// </summary>
    private void Script(CosemObject script, int id)
    {
        if (script == _byName.GetValueOrDefault(SpodesObject.GatewayTypeScriptTable))
        {
            SetByName(SpodesObject.GatewayType, id);
            SetByName(SpodesObject.GatewayConnectionStatus, id == 1 ? 0 : 1);
            return;
        }
        if (script == _byName.GetValueOrDefault(SpodesObject.CurrentReadingsResetTable))
        {
            foreach (var register in _byName.Where(p => p.Key.ToString().StartsWith("Cumulative")).Select(p => p.Value)
                .Where(o => o.ClassId == (ushort)ObjectType.Register && o.Types.TryGetValue(2, out var t) && Numbers.Contains(t)))
                register.Values[2] = Zero(register, 2, register.Types[2]);
            return;
        }
        if (!_byName.TryGetValue(SpodesObject.ImpulseMode, out var impulseMode) || impulseMode != script)
            return;
        (int output, int telemetry)[] modes = { (0, 1), (0, 2), (1, 0), (2, 1), (2, 2) };
        if (id < 1 || id > modes.Length)
            return;
        SetByName(SpodesObject.OutputMode, modes[id - 1].output);
        SetByName(SpodesObject.TelemetryMode, modes[id - 1].telemetry);
    }

    private void SetByName(SpodesObject name, object value, byte index = 2)
    {
        if (_byName.TryGetValue(name, out var cosem) && cosem.Types.TryGetValue(index, out var type))
            cosem.Values[index] = new ApduObject(type, value);
    }

    /// <summary>
    /// change_HLS_secret: the client sends the new secret AES-encrypted with the current password of
    /// its association (001 SecureHelper, mechanism SHA256 = High); decrypting it gives the new
    /// high password.
    /// </summary>
    private ErrorCode ChangeHlsSecret(byte[] value, Association association)
    {
        if (value.Length != 16)
            return ErrorCode.TypeUnmatched;
        var current = association.Mechanism == SecurityMechanism.Low ? _meter.Options.LowPassword : _meter.Options.HighPassword;
        var key = new byte[16];
        Encoding.ASCII.GetBytes(current).Take(16).ToArray().CopyTo(key, 0);
        using var aes = Aes.Create();
        aes.Key = key;
        var secret = aes.DecryptEcb(value, PaddingMode.None);
        _meter.Options.HighPassword = Encoding.ASCII.GetString(secret).TrimEnd('\0');
        Console.WriteLine($"High password changed to {_meter.Options.HighPassword}");
        return ErrorCode.Ok;
    }

    /// <summary>
    /// Image transfer: 1 initiate (identifier, size), 2 block (number, bytes), 3 verify (all bytes
    /// there), 4 activate (after a good verification). The status is attribute 6.
    /// </summary>
    private ErrorCode Image(CosemObject image, byte method, ApduObject? parameter)
    {
        var arguments = (parameter?.Value as ApduStructure)?.Objects;
        switch (method)
        {
            case 1:
                if (image.Values.TryGetValue(5, out var enabled) && enabled.Value is false)
                    return ErrorCode.ReadWriteDenied;
                image.ImageBlocks.Clear();
                image.ImageSize = Convert.ToUInt32(arguments![1].Value);
                SetStatus(image, 1);
                break;
            case 2:
                image.ImageBlocks[Convert.ToUInt32(arguments![0].Value)] = (byte[])arguments[1].Value!;
                break;
            case 3:
                var complete = image.ImageBlocks.Values.Sum(b => (long)b.Length) == image.ImageSize;
                SetStatus(image, complete ? 3 : 4);
                SetByName(SpodesObject.FirmwareVerifyingStatus, complete ? 3 : 4);
                break;
            case 4:
                var verified = image.Values.TryGetValue(6, out var status) && Convert.ToInt32(status.Value) == 3;
                SetStatus(image, verified ? 6 : 7);
                if (verified)
                {
                    RunImage(image);
                    Console.WriteLine($"Image of {image.ImageSize} bytes activated on {image.Obis}");
                }
                break;
        }
        return ErrorCode.Ok;
    }

    /// <summary>
    /// The activated image runs: an image starts with its version (four bytes, as stubs/UpdateServers
    /// makes them), which the software version then reports, the main unit's (PU) in its first four
    /// bytes and the measuring module's (MI) in the last four.
    /// </summary>
    private void RunImage(CosemObject image)
    {
        var half = image == _byName.GetValueOrDefault(SpodesObject.PuImageTransfer) ? 0
            : image == _byName.GetValueOrDefault(SpodesObject.MiImageTransfer) ? 4 : -1;
        if (half < 0 || !_byName.TryGetValue(SpodesObject.SoftwareVersion, out var software) ||
            software.Values.GetValueOrDefault((byte)2)?.Value is not byte[] { Length: 8 } current)
            return;
        var version = (byte[])current.Clone();
        image.ImageBlocks.Values.SelectMany(b => b).Take(4).ToArray().CopyTo(version, half);
        software.Values[2] = new ApduObject(DlmsDataType.OctetString, version);
    }

    private static void SetStatus(CosemObject image, int status) =>
        image.Values[6] = new ApduObject(image.Types.GetValueOrDefault((byte)6, DlmsDataType.Enum), status);

    /// <summary>
    /// remote_disconnect (1) and remote_reconnect (2) as the Blue Book state machine does them:
    /// mode 0 stays connected; reconnect connects at once in modes 1, 3 and 5 and makes the relay
    /// ready for a manual reconnection in modes 2, 4 and 6.
    /// </summary>
    private static void Disconnect(CosemObject control, byte method)
    {
        var mode = control.Values.TryGetValue(4, out var value) ? Convert.ToInt32(value.Value) : 0;
        if (mode == 0)
            return;
        int state = method == 1 ? 0 : mode % 2 == 1 ? 1 : 2;
        control.Values[2] = new ApduObject(DlmsDataType.Boolean, state == 1);
        control.Values[3] = new ApduObject(control.Types.GetValueOrDefault((byte)3, DlmsDataType.Enum), state);
    }

    /// <summary>
    /// global_key_transfer: each key arrives wrapped with the current KEK, AES key wrap (RFC 3394)
    /// for suite 0 and Kuznyechik key export (4-byte counter, then the export) for suite 3. The new
    /// keys serve the next association.
    /// </summary>
    private ErrorCode KeyTransfer(ApduObject parameter, Association association)
    {
        var options = _meter.Options;
        var updates = new List<Action>();
        foreach (var item in ((ApduStructure)parameter.Value!).Objects)
        {
            var pair = ((ApduStructure)item.Value!).Objects;
            var id = Convert.ToInt32(pair[0].Value);
            var wrapped = (byte[])pair[1].Value!;
            if (wrapped.Length is 24 or 40)
            {
                var key = AesUnwrap(options.AesKek, wrapped);
                if (key == null)
                    return ErrorCode.ReadWriteDenied;
                if (id == 0) updates.Add(() => options.AesKey = key);
                if (id == 2) updates.Add(() => options.AesAuthKey = key);
                if (id == 3) updates.Add(() => options.AesKek = key);
            }
            else
            {
                // The client builds the IV from its own system title, 001's default one when the
                // association carried none.
                var title = association.ClientTitle.Length == 8 ? association.ClientTitle : new DlmsSession().Cipher.SystemTitle;
                var iv = title.Concat(wrapped.Take(4)).Concat(new byte[4]).ToArray();
                var key = KuznechikKeyWrapping.Import(iv, options.KuznKek.Skip(32).ToArray(), options.KuznKek.Take(32).ToArray(), wrapped.Skip(4).ToArray());
                if (key == null)
                    return ErrorCode.ReadWriteDenied;
                if (id == 0) updates.Add(() => options.KuznKey = key);
                if (id == 3) updates.Add(() => options.KuznKek = key);
            }
        }
        updates.ForEach(update => update());
        Console.WriteLine($"Keys changed: AES key {Convert.ToHexString(options.AesKey)}, AES auth key {Convert.ToHexString(options.AesAuthKey)}, " +
            $"AES KEK {Convert.ToHexString(options.AesKek)}, Kuzn key {Convert.ToHexString(options.KuznKey)}, Kuzn KEK {Convert.ToHexString(options.KuznKek)}");
        return ErrorCode.Ok;
    }

    /// <summary>
    /// RFC 3394 key unwrap, the inverse of 001's AesKeyWrapping.Encrypt; null when the check value
    /// does not come out as A6…A6 (wrong KEK).
    /// </summary>
    private static byte[]? AesUnwrap(byte[] kek, byte[] wrapped)
    {
        int n = wrapped.Length / 8 - 1;
        var a = wrapped.Take(8).ToArray();
        var r = wrapped.Skip(8).Chunk(8).ToArray();
        using var aes = Aes.Create();
        aes.Key = kek;
        for (int j = 5; j >= 0; j--)
        {
            for (int i = n; i >= 1; i--)
            {
                ulong t = (ulong)(n * j + i);
                for (int k = 0; k < 8; k++)
                    a[7 - k] ^= (byte)(t >> (8 * k));
                var b = aes.DecryptEcb(a.Concat(r[i - 1]).ToArray(), PaddingMode.None);
                a = b.Take(8).ToArray();
                r[i - 1] = b.Skip(8).ToArray();
            }
        }
        return a.All(x => x == 0xA6) ? r.SelectMany(x => x).ToArray() : null;
    }

    /// <summary>
    /// The pushed notification in the format PushSetup's send_destination_and_method names (its
    /// third element: 0 A-XDR data-notification, 1 XML in a general block transfer). The body is
    /// {source = the meter's HDLC address, the TamperMode bits}.
    /// </summary>
    public byte[] BuildNotification(uint source)
    {
        lock (_sync)
        {
            var push = _objects.Values.FirstOrDefault(o => o.ClassId == (ushort)ObjectType.PushSetup);
            var method = (push?.Values.GetValueOrDefault((byte)3)?.Value as ApduStructure)?.Objects;
            bool xml = method is { Count: > 2 } && Convert.ToInt32(method[2].Value) == 1;
            uint events = _byName.TryGetValue(SpodesObject.TamperMode, out var tamper) ? Convert.ToUInt32(tamper.Values[2].Value ?? 0u) : 0;
            var id = ++_notificationId;
            var now = Now;

            if (xml)
            {
                var apdu = new ApduXml
                {
                    Notification = new Notification
                    {
                        IdAndPriority = id,
                        Date = now,
                        Body = new NotificationBody { Value = new DataValue { Array = new[] { source, events } } },
                    },
                };
                using var stream = new MemoryStream();
                new XmlSerializer(typeof(ApduXml)).Serialize(stream, apdu);
                var text = stream.ToArray();
                // General-block-transfer: last block, block 1, nothing acknowledged, the document.
                var block = new List<byte> { (byte)CommandTag.GeneralBlockTransfer, 0x80, 0, 1, 0, 0 };
                HdlcDataHelper.AddLength(block, text.Length);
                block.AddRange(text);
                return block.ToArray();
            }

            var notification = new List<byte> { (byte)CommandTag.DataNotification };
            notification.AddUint32ValueWithoutSize(id);
            notification.Add(12);
            notification.AddRange(new DlmsDateTime(now).GetBytes());
            notification.AddRange(Structure(new ApduObject(DlmsDataType.DoubleLongUnsigned, source),
                new ApduObject(DlmsDataType.DoubleLongUnsigned, events)).GetData());
            return notification.ToArray();
        }
    }
}
