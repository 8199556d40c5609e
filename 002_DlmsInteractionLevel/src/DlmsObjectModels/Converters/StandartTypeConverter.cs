/*
 * Provides generic conversions between an APDU value and common CLR types for attributes that need
 * no custom converter. The read method chooses a branch from T alone. The write method chooses
 * from the pair of T and the requested DLMS tag, and returns null for any pair it does not list.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Types.Date;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class StandartTypeConverter
    {
        /// <summary>
        /// Branches are tested in order, and the first match for T decides the conversion.
        /// </summary>
        public static T ConvertType<T>(ApduObject data)
        {
            var type = typeof(T);
            if (type != null)
            {
                if (type == typeof(ApduObject))
                {
                    return (T)System.Convert.ChangeType(data, typeof(T));
                }
                else if (type == typeof(string))
                {
                    // Uses the value's own ToString, so a byte array gives its type name rather
                    // than its contents. A null Value throws NullReferenceException.
                    return (T)System.Convert.ChangeType(((object)data.Value).ToString(), typeof(T));
                }
                else if (type == typeof(uint) || type == typeof(ushort) || type == typeof(byte))
                {
                    // This is an unboxing cast, so the boxed value must already be exactly T. A
                    // boxed byte read as uint throws InvalidCastException.
                    return (T)data.Value;
                }
                else if (type == typeof(int) || type == typeof(long))
                {
                    // ChangeType accepts any convertible number and throws OverflowException when
                    // the value does not fit.
                    return (T)System.Convert.ChangeType(data.Value, typeof(T));
                }
                else if (type == typeof(DlmsDateTime))
                {
                    // The octet string bytes are handed to the date-time type to decode.
                    return (T)System.Convert.ChangeType(new DlmsDateTime((byte[])data.Value), typeof(T));
                }
                else if (type == typeof(DlmsTime))
                {
                    return (T)System.Convert.ChangeType(new DlmsTime((byte[])data.Value), typeof(T));
                }
                else if (type == typeof(bool))
                {
                    return (T)data.Value;
                }
                else if (type == typeof(byte[]))
                {
                    return (T)data.Value;
                }
                else if (type.IsEnum)
                {
                    // Unboxing to an enum needs a boxed value of the enum's underlying integral
                    // type.
                    return (T)data.Value;
                }
            }

            // A T that matches no branch gives default(T): 0, false or null.
            return default;
        }

        /// <summary>
        /// The DLMS tag chosen is the requested one only where a branch pairs it with T. For
        /// example, an int asked for as Int32 matches no branch and returns null.
        /// </summary>
        public static ApduObject ConvertType<T>(T data, DlmsDataType dlmsDataType)
        {
            var type = typeof(T);
            if (type != null)
            {
                if (type == typeof(long) && dlmsDataType == DlmsDataType.Int32)
                {
                    // A long outside the int range throws OverflowException from ChangeType.
                    int longData = (int)System.Convert.ChangeType(data, typeof(int));
                    return new ApduObject(DlmsDataType.Int32, longData);
                }
                else if (type == typeof(long) && dlmsDataType == DlmsDataType.UInt32)
                {
                    uint longData = (uint)System.Convert.ChangeType(data, typeof(uint));
                    return new ApduObject(DlmsDataType.UInt32, longData);
                }
                else if
                    ((type == typeof(int) && dlmsDataType == DlmsDataType.Int16)
                    || (type == typeof(short) && dlmsDataType == DlmsDataType.Int16))
                {
                    // An int above 32767 throws OverflowException.
                    short longData = (short)System.Convert.ChangeType(data, typeof(short));
                    return new ApduObject(DlmsDataType.Int16, longData);
                }
                else if (type == typeof(byte) && dlmsDataType == DlmsDataType.Unsigned)
                {
                    byte longData = (byte)System.Convert.ChangeType(data, typeof(byte));
                    return new ApduObject(DlmsDataType.Unsigned, longData);
                }
                else if
                        (type == typeof(ushort) && dlmsDataType == DlmsDataType.LongUnsigned
                        || (type == typeof(int) && dlmsDataType == DlmsDataType.LongUnsigned)
                        || (type == typeof(long) && dlmsDataType == DlmsDataType.LongUnsigned))
                {
                    // A long or int above 65535, such as 70000, throws OverflowException.
                    ushort longData = (ushort)System.Convert.ChangeType(data, typeof(ushort));
                    return new ApduObject(DlmsDataType.LongUnsigned, longData);
                }
                else if (type.IsEnum)
                {
                    // Every enum is sent with the Enum tag whatever tag is requested, and a member
                    // above 255 throws OverflowException.
                    byte longData = (byte)System.Convert.ChangeType(data, typeof(byte));
                    return new ApduObject(DlmsDataType.Enum, longData);
                }
                else if (type == typeof(DlmsDateTime))
                {
                    var dlmsDateTime = data as DlmsDateTime;
                    // A date-time is sent as an octet string, while DlmsTime below uses the Time
                    // tag.
                    return new ApduObject(DlmsDataType.OctetString, dlmsDateTime.GetBytes().ToArray());
                }
                else if (type == typeof(DlmsTime))
                {
                    var dlmsTime = data as DlmsTime;

                    return new ApduObject(DlmsDataType.Time, dlmsTime.GetBytes().ToArray());
                }
                else if (type == typeof(uint))
                {
                    // The requested tag is ignored for uint, and the value is always sent as
                    // UInt32.
                    uint longData = (uint)System.Convert.ChangeType(data, typeof(uint));
                    return new ApduObject(DlmsDataType.UInt32, longData);
                }
                else if (type == typeof(bool) && dlmsDataType == DlmsDataType.Boolean)
                {
                    bool longData = (bool)System.Convert.ChangeType(data, typeof(bool));
                    return new ApduObject(DlmsDataType.Boolean, longData);
                }
                else if (type == typeof(byte[]) && dlmsDataType == DlmsDataType.OctetString)
                {
                    var longData = (byte[])System.Convert.ChangeType(data, typeof(byte[]));
                    return new ApduObject(DlmsDataType.OctetString, longData);
                }
            }
            // Every unlisted type and tag pair ends here.
            return null;
        }
    }
}
