/*
 * Holds one available update's id and title; the positional order is Id then Title, the reverse of
 * DeviceUpdateVersions.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrinoFen.Managers.Services.Configuration.UpdateMeter;

[SuppressMessage("ReSharper", "NotAccessedPositionalProperty.Local")]
[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Local")]
internal record GetAvailableUpdateQueryResponse(string Id, string Title);
