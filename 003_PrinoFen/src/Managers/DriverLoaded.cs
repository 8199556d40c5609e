/*
 * Empty message MeterManager sends when its DlmsManager reports a loaded meter driver.
 */
namespace PrinoFen.Managers;

public class DriverLoaded
{

}
