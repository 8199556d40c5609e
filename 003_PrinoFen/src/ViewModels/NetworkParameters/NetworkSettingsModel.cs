namespace PrinoFen.ViewModels.NetworkParameters;

/// <summary>
/// Модель, хранящая в себе основные настройки расчета для главного экрана приложения
/// </summary>
public class NetworkSettingsModel
{
    /// <summary>
    /// Ia (А)
    /// </summary>
    public double? Ia { get; set; }

    /// <summary>
    /// Ib (А)
    /// </summary>
    public double? Ib { get; set; }

    /// <summary>
    /// Ic (А)
    /// </summary>
    public double? Ic { get; set; }

    /// <summary>
    /// Ua (В)
    /// </summary>
    public double? Ua { get; set; }

    /// <summary>
    /// Ub (В)
    /// </summary>
    public double? Ub { get; set; }

    /// <summary>
    /// Uc (В)
    /// </summary>
    public double? Uc { get; set; }

    /// <summary>
    /// Угол между фазовым напряжением и фазовым током фазы А (в градусах)
    /// </summary>
    public double? PhaseAngleA { get; set; }

    /// <summary>
    /// Угол между фазовым напряжением и фазовым током фазы B (в градусах)
    /// </summary>
    public double? PhaseAngleB { get; set; }

    /// <summary>
    /// Угол между фазовым напряжением и фазовым током фазы C (в градусах)
    /// </summary>
    public double? PhaseAngleC { get; set; }

    /// <summary>
    /// Синфазное напряжение AB [В]
    /// </summary>
    public double? InphaseVoltageAB { get; set; }

    /// <summary>
    /// Синфазное напряжение BC [В]
    /// </summary>
    public double? InphaseVoltageBC { get; set; }

    /// <summary>
    /// Синфазное напряжение AC [В]
    /// </summary>
    public double? InphaseVoltageAC { get; set; }

    /// <summary>
    /// Угол между Ua и Ub
    /// </summary>
    public double? UaUbAngle { get; set; }

    /// <summary>
    /// Угол между Ua и Uc
    /// </summary>
    public double? UaUcAngle { get; set; }

    /// <summary>
    /// Задано ли стандартное направление углов
    /// </summary>
    public bool IsDefaultAngleDirection { get; set; }
}
