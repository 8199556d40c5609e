/*
 * Two reads: ReadHarmonicProfile returns a CurrentHarmonicProfile, ReadCurrentQuality a
 * CurrentQualityModel.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Quality;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IQualityValuesService
{
    Task<CurrentHarmonicProfile> ReadHarmonicProfile(DlmsManager dlmsManager);

    Task<CurrentQualityModel> ReadCurrentQuality(DlmsManager dlmsManager);
}
