/*
 * Covers converters that map APDU values to model types and back, plus the scaler profile that
 * scales profile rows. Helpers build structures and arrays of ApduObject items in the shape a
 * decoded meter reply has. In the profile test, ParseValue turns the stored values into rows keyed
 * by capture object. Apply on a scaler profile then matches columns by OBIS and replaces register
 * values with scaled values carrying units.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using Dlms.InteractionLevel.Extensions;
using Xunit;

namespace PrinoFen.Tests.Interaction;

public class ConvertersTests
{
    /// <summary>
    /// Structure and Array differ only in the DlmsDataType tag; both wrap an ApduStructure of the
    /// given items.
    /// </summary>
    private static ApduObject Struct(params ApduObject[] items) => new(DlmsDataType.Structure, new ApduStructure(items.ToList()));

    private static ApduObject Array(params ApduObject[] items) => new(DlmsDataType.Array, new ApduStructure(items.ToList()));

    /// <summary>
    /// The scaler goes in as Int8 and the unit as Enum, the two fields of a scaler-unit structure.
    /// </summary>
    private static ApduObject ScalerUnit(sbyte scaler, byte unit) => Struct(new(DlmsDataType.Int8, scaler), new(DlmsDataType.Enum, unit));

    [Fact]
    public void ScalerUnit_KeepsNegativeScalerAndUnitCode()
    {
        // The converter runs here with null as its second argument.
        var scalerUnit = new DlmsRegisterScalerUnitStructureConverter().Convert(ScalerUnit(-2, 35), null!);

        Assert.Equal(-2, scalerUnit.Scaler);
        Assert.Equal(DlmsUnit.ElectricPotential, scalerUnit.Unit);
    }

    [Fact]
    public void Obis_RoundTripsThroughOctetString()
    {
        var converter = new OctetStringToObisTypeConverter();

        // Each dotted part becomes one byte, so 99 is 0x63 and 255 is 0xFF. Converting the APDU
        // back gives the same text.
        var apdu = converter.Convert("1.0.99.1.0.255");

        Assert.Equal(DlmsDataType.OctetString, apdu.DataType);
        Assert.Equal(new byte[] { 1, 0, 99, 1, 0, 255 }, (byte[])apdu.Value!);
        Assert.Equal("1.0.99.1.0.255", converter.Convert(apdu));
    }

    [Fact]
    public void ActionSchedule_WritesTimeBeforeDateAndReadsBack()
    {
        var converter = new ActionScheduleDlmsDateTimeArrayTypeConverter();
        var at = new DateTime(2024, 3, 1, 6, 30, 0);

        var apdu = converter.Convert(new[] { new DlmsDateTime(at) }, null!);

        // Each array entry is a structure: element 0 is 4 bytes long, the size of an encoded time,
        // and element 1 is 5 bytes, the size of an encoded date.
        var entry = ((ApduStructure)((ApduStructure)apdu.Value!).Objects[0].Value!).Objects;
        Assert.Equal(4, ((byte[])entry[0].Value!).Length);
        Assert.Equal(5, ((byte[])entry[1].Value!).Length);
        Assert.Equal(at, converter.Convert(apdu, null!).Single().ToSystemDateTime());
    }

    [Fact]
    public void ProfileRow_ClockColumnIsDateAndRegisterColumnGetsItsScaler()
    {
        var clock = new DlmsCaptureObjectStructure(ObjectType.Clock, "0.0.1.0.0.255", 2, 0);
        var voltage = new DlmsCaptureObjectStructure(ObjectType.Register, "1.0.32.7.0.255", 2, 0);
        var time = new DateTime(2024, 5, 6, 7, 30, 0);
        var profile = new DlmsProfileGeneric("1.0.99.1.0.255", SpodesObject.LoadProfile);
        profile.CaptureObjects.Value = [clock, voltage];
        // One row: the clock column is an octet string holding the encoded date-time, and the
        // voltage column is the raw value 2301.
        profile.Values.Value = Array(Struct(
            new(DlmsDataType.OctetString, new DlmsDateTime(time).GetBytes().ToArray()),
            new(DlmsDataType.LongUnsigned, 2301)));
        // The scaler profile captures attribute 3 of the register; columns are matched by OBIS.
        var scalers = new DlmsScalerProfile("1.0.94.7.4.255", SpodesObject.VoltageA);
        scalers.CaptureObjects.Value = [new DlmsCaptureObjectStructure(ObjectType.Register, "1.0.32.7.0.255", 3, 0)];
        scalers.Values.Value = Array(Struct(ScalerUnit(-1, 35)));

        // Traced: scaler -1 turns 2301 into 230.1, and unit 35 becomes ElectricPotential. The
        // clock column stays a DlmsDateTime holding the row's time.
        var row = scalers.Apply(profile.ParseValue()).Single();

        Assert.Equal(time, ((DlmsDateTime)row[clock]).ToSystemDateTime());
        var value = (ScalableValue)row[voltage];
        Assert.Equal(230.1, value.DoubleValue, 6);
        Assert.Equal(DlmsUnit.ElectricPotential, value.Unit);
    }

    [Fact]
    public void MeterType_ComesFromEmbeddedTableOrStaysANumber()
    {
        var converter = new StemMeterTypeConverter();

        // Code 1 is found in the embedded table. The unknown code 42 falls back to its decimal
        // text.
        Assert.Equal("СТЭМ-300", converter.Convert(new ApduObject(DlmsDataType.DoubleLongUnsigned, 1u), null!));
        Assert.Equal("42", converter.Convert(new ApduObject(DlmsDataType.DoubleLongUnsigned, 42u), null!));
    }

    [Fact]
    public void Captions_AreReadFromEmbeddedResources()
    {
        // Both captions come from embedded resources, so a missing or renamed entry changes these
        // strings.
        Assert.Equal("kV", DlmsUnit.ElectricPotential.GetScalerDescription(AdditionalScaler.Kilo));
        Assert.Equal("Backlight always on", LcdSettings.Constant.GetDescription());
    }
}
