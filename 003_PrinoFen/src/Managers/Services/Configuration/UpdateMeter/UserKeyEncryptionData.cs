/*
 * Bundles three byte arrays into one positional record.
 */
namespace PrinoFen.Managers.Services.Configuration.UpdateMeter;


/// <summary>
/// Record equality compares these arrays by reference, not by contents.
/// </summary>
internal record UserKeyEncryptionData(byte[] Data, byte[] EncryptedKey, byte[] IV);
