/*
 * Groups one archive's bar-chart and item object lists with a map from object to scaler-unit
 * structure; any member may be null.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Types;

namespace Dlms.DriverSystem;

public class ArchiveSettings
{
    public SpodesObject[]? BarCharts { get; set; }
    public SpodesObject[]? Items { get; set; }

    public Dictionary<SpodesObject, DlmsRegisterScalerUnitStructure>? ScalerPatch { get; set; }
}
