/*
 * Empty message sent each time MeterManager assigns its Serial property.
 */
namespace PrinoFen.Managers;

public class SerialChanged
{

}
