/*
 * Message carrying connection state and whether meter actions may currently run.
 */
namespace PrinoFen.Managers;

public class MeterStateChanged
{
    public bool IsMeterActionAvailable { get; set; }
    public bool IsConnected { get; set; }
}
