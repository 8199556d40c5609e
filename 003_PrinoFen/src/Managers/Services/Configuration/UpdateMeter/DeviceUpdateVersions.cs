/*
 * An immutable value-equal record holding one device update's title and identifier.
 */
namespace PrinoFen.Managers.Services.Configuration.UpdateMeter;

public record DeviceUpdateVersions(string Title, string Id);
