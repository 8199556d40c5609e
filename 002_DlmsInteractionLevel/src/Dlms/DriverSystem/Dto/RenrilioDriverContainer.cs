/*
 * Top-level driver document: object containers grouped by driver version, plus UI settings.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem.Dto;

namespace Dlms.DriverSystem.Dto;

public class RenrilioDriverContainer
{
    public Dictionary<string, DlmsObjectContainer[]>? Objects { get; set; }

    public UIModelsDto? UiModels { get; set; }

    public RenrilioDriverContainer() { }

    public RenrilioDriverContainer(Dictionary<Version, DlmsObjectContainer[]> obj, UIModelsDto uIModelsDto)
    {
        // Each Version key is stored as its ToString() text; for example, version 1.2.3 becomes
        // the key "1.2.3".
        Objects = new Dictionary<string, DlmsObjectContainer[]>(obj.Select(x => new KeyValuePair<string, DlmsObjectContainer[]>(x.Key.ToString(), x.Value)));
        UiModels = uIModelsDto;
    }
}
