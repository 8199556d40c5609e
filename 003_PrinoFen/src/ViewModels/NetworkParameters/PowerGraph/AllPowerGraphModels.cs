/*
 * Holds one power graph model for each of phases A, B and C and one for the sum. Each is built
 * with a suffix, a caption, and the power-factor and reactive-power object ids it reads. Update
 * hands the same network profile to all four, then shows the group only outside compact mode.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.DlmsObjectModels;
using PrinoFen.Assets;
using PrinoFen.Managers.Services.NetworkParameters;

namespace PrinoFen.ViewModels.NetworkParameters.PowerGraph;
public partial class AllPowerGraphModels : ObservableObject
{
    [ObservableProperty]
    private PowerGraphModel _phaseA = new("a", StringResources.PowerChartPhaseA, SpodesObject.PowerFactorA, SpodesObject.ReactivePowerA);

    [ObservableProperty]
    private PowerGraphModel _phaseB = new("b", StringResources.PowerChartPhaseB, SpodesObject.PowerFactorB, SpodesObject.ReactivePowerB);

    [ObservableProperty]
    private PowerGraphModel _phaseC = new("c", StringResources.PowerChartPhaseC, SpodesObject.PowerFactorC, SpodesObject.ReactivePowerC);

    [ObservableProperty]
    private PowerGraphModel _sum = new("", StringResources.PowerChartSum, SpodesObject.PowerFactorSum, SpodesObject.ReactivePowerSum);
    [ObservableProperty]
    private bool _isVisible = true;


    /// <summary>
    /// The array is rebuilt from the current property values on each read. A replaced phase model
    /// is picked up by the next Update.
    /// </summary>
    private PowerGraphModel[] _allModels => new[] { PhaseA, PhaseB, PhaseC, Sum };

    public void Update(NetworkProfileModel networkModel, bool isCompactMode)
    {
        foreach (var item in _allModels)
        {
            item.Update(networkModel);
        }

        IsVisible = isCompactMode == false;
    }
}
