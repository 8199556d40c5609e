using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.DlmsObjectModels;
using PrinoFen.Assets;
using PrinoFen.Managers.Services.NetworkParameters;

namespace PrinoFen.ViewModels.NetworkParameters.PowerGraph;
public partial class AllPowerGraphModels : ObservableObject
{
    [ObservableProperty]
    private PowerGraphModel _phaseA = new("a", StringResources.PowerChartPhaseA, SpodesObject.P_1, SpodesObject.Q_1);

    [ObservableProperty]
    private PowerGraphModel _phaseB = new("b", StringResources.PowerChartPhaseB, SpodesObject.P_2, SpodesObject.Q_2);

    [ObservableProperty]
    private PowerGraphModel _phaseC = new("c", StringResources.PowerChartPhaseC, SpodesObject.P_3, SpodesObject.Q_3);

    [ObservableProperty]
    private PowerGraphModel _sum = new("", StringResources.PowerChartSum, SpodesObject.P_SUMMARY, SpodesObject.Q_SUMMARY);
    [ObservableProperty]
    private bool _isVisible = true;


    /// <summary>
    /// This is rebuilt on every access, so it always holds the current property values, even after
    /// one is replaced.
    /// </summary>
    private PowerGraphModel[] _allModels => new[] { PhaseA, PhaseB, PhaseC, Sum };

    /// <summary>
    /// Every graph gets fresh data even in compact mode, where only visibility changes, so the
    /// graphs are current once shown again.
    /// </summary>
    public void Update(NetworkProfileModel networkModel, bool isCompactMode)
    {
        foreach (var item in _allModels)
        {
            item.Update(networkModel);
        }

        IsVisible = isCompactMode == false;
    }
}
