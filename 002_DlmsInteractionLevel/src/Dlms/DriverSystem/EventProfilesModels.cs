/*
 * Describes a driver's event profiles: one optional dictionary per profile from uint keys to that
 * profile's event enum, plus lists of available and resettable profile objects.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;

namespace Dlms.DriverSystem;

public class EventProfilesModels
{
    /// <summary>
    /// A null dictionary means the driver supplies no key-to-event mapping for that profile.
    /// </summary>
    public Dictionary<uint, OnOffProfileEvent>? OnOffProfile { get; set; }
    public Dictionary<uint, ExternalInfluencesProfileEvent>? ExternalInfluencesProfile { get; set; }

    public Dictionary<uint, CommunicationProfileEvent>? CommunicationProfile { get; set; }
    public Dictionary<uint, AccessControlProfileEvent>? AccessControlProfile { get; set; }
    public Dictionary<uint, TgProfileEvent>? TgProfile { get; set; }
    public Dictionary<uint, AmperageProfileEvent>? AmperageProfile { get; set; }
    public Dictionary<uint, SelfDiagnosisProfileEvent>? SelfDiagnosisProfile { get; set; }
    public Dictionary<uint, DataCorrectionProfileEvent>? DataCorrectionProfile { get; set; }
    public Dictionary<uint, StemNetworkQualityProfileEvent>? StemNetworkQualityProfile { get; set; }
    public Dictionary<uint, VoltageProfileEvent>? VoltageProfile { get; set; }

    public SpodesObject[]? AvailableProfiles { get; set; }

    public SpodesObject[]? ResettableProfiles { get; set; }
}
