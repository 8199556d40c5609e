/*
 * Two-way conversion between an ApduObject and a typed value T, each direction also given the
 * DlmsManager.
 */
using Dlms.Client.Apdu;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters;

public interface CustomDlmsTypeConverter<T>
{
    T Convert(ApduObject data, DlmsManager manager);

    ApduObject Convert(T value, DlmsManager manager);
}
