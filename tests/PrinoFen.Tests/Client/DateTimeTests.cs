/*
 * Checks how the date and time types decode and re-encode their byte forms, and how the list
 * extensions read lengths and big-endian numbers. Each test builds bytes from a spaced hex string
 * through Hex. It feeds them to a DlmsDateTime, DlmsDate or DlmsTime constructor, or to a
 * List<byte>. It then compares the decoded fields, flags or GetBytes output with the input.
 */
using Dlms.Client.Extensions;
using Dlms.Client.Types.Date;
using Xunit;

namespace PrinoFen.Tests.Client;

public class DateTimeTests
{
    /// <summary>
    /// Spaces only group the fields for reading. They are stripped before Convert.FromHexString,
    /// which needs an even count of hex digits.
    /// </summary>
    private static byte[] Hex(string hex) => Convert.FromHexString(hex.Replace(" ", ""));

    [Fact]
    public void DateTime_Decode_ReadsBigEndianYearAndSignedDeviation()
    {
        // Traced: 07E8 is 2024, then month 03 and day 0F (15), then 0C 1E 2D is 12:30:45. 32 gives
        // 50 hundredths, FF88 read as a signed 16-bit value gives -120, and the status byte is 80.
        var value = new DlmsDateTime(Hex("07E8 03 0F 05 0C 1E 2D 32 FF88 80"));

        Assert.Equal(new DateTime(2024, 3, 15, 12, 30, 45), value.ToSystemDateTime());
        Assert.Equal(50, value.Hundredths);
        Assert.Equal(-120, value.Deviation);
        Assert.Equal(ClockStatus.DaylightSavingActive, value.Status);
        Assert.Equal(DateTimeUndefined.None, value.Undefined);
        Assert.Equal(DateTimeExtra.None, value.Extra);
    }

    [Fact]
    public void DateTime_UndefinedAndLastDayMarkers_SurviveRoundTrip()
    {
        // FFFF and FF leave year and month undefined, and FE in the day field is the last-day
        // marker. FF marks the day of week and the hundredths undefined, and 8000 does the same
        // for the deviation. GetBytes must write every marker back byte for byte instead of
        // filling in defaults.
        var bytes = Hex("FFFF FF FE FF 00 00 00 FF 8000 00");

        var value = new DlmsDateTime(bytes);

        Assert.Equal(DateTimeUndefined.Year | DateTimeUndefined.Month | DateTimeUndefined.DayOfWeek
            | DateTimeUndefined.Ms | DateTimeUndefined.Deviation, value.Undefined);
        Assert.Equal(DateTimeExtra.LastDay, value.Extra);
        Assert.Equal(bytes, value.GetBytes());
    }

    [Fact]
    public void Date_DstAndSecondLastDayMarkers_SurviveRoundTrip()
    {
        // Month byte FE and day byte FD decode to the DstBegin and LastDay2 flags, and the
        // trailing FF leaves the day of week undefined.
        var bytes = Hex("07E8 FE FD FF");

        var value = new DlmsDate(bytes);

        Assert.Equal(DateTimeExtra.DstBegin | DateTimeExtra.LastDay2, value.Extra);
        Assert.Equal(DateTimeUndefined.DayOfWeek, value.Undefined);
        Assert.Equal(bytes, value.GetBytes());
    }

    [Fact]
    public void Time_UndefinedField_IsWrittenBackAsFF()
    {
        var value = new DlmsTime(Hex("0C FF 00 FF"));

        Assert.Equal(DateTimeUndefined.Minute | DateTimeUndefined.Ms, value.Undefined);
        Assert.Equal(Hex("0C FF 00 FF"), value.GetBytes());
    }

    // Billing period: Undefined = All must leave the day of month and the time of day written,
    // so the schedule entry means "day N (or last day) of every month at 00:00".
    [Theory]
    [InlineData(DateTimeExtra.None, "FFFF FF 0F FF")]
    [InlineData(DateTimeExtra.LastDayOfMonthSpecified, "FFFF FF FE FF")]
    public void ScheduleEntry_AllUndefined_KeepsDayAndTime(DateTimeExtra extra, string expectedDate)
    {
        // Although every field is flagged undefined, the expected date keeps day 0F (15), or FE
        // when Extra asks for the last day, and the time stays 00 00 00. Only year, month and day
        // of week become FF.
        var period = new DlmsDateTime { Year = 2024, Month = 5, Day = 15, DayOfWeek = 3, Undefined = DateTimeUndefined.All, Extra = extra };

        Assert.Equal(Hex(expectedDate), new DlmsDate(period).GetBytes());
        Assert.Equal(Hex("00 00 00 FF"), new DlmsTime(period).GetBytes());
    }

    [Theory]
    [InlineData("05 AA", 5)]
    [InlineData("81 80 AA", 0x80)]
    [InlineData("82 01 00 AA", 0x100)]
    [InlineData("84 00 01 00 00 AA", 0x10000)]
    public void GetObjectCount_ReadsAxdrLengthForms(string hex, int expected)
    {
        // GetObjectCount consumes the length prefix from the list, so only the AA sentinel
        // remains. For example, 82 says two length bytes follow, and 01 00 gives 0x100 = 256.
        var data = Hex(hex).ToList();

        Assert.Equal(expected, data.GetObjectCount());
        Assert.Equal(new byte[] { 0xAA }, data);
    }

    [Fact]
    public void Pops_AreBigEndian_FromFrontAndBack()
    {
        // PopLastUInt16 takes the final ABCD first. The front pops then see 1234 and 56789ABC, and
        // the list is left empty.
        var data = Hex("1234 56789ABC ABCD").ToList();

        Assert.Equal(0xABCD, data.PopLastUInt16());
        Assert.Equal(0x1234, data.PopUInt16());
        Assert.Equal(0x56789ABCu, data.PopUInt32());
        Assert.Empty(data);
    }
}
