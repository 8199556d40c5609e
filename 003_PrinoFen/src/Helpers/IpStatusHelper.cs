/*
 * Extension that turns a ping result status into display text from the string resources, one arm
 * per status member.
 */
using PrinoFen.Assets;
using System.Net.NetworkInformation;

namespace PrinoFen.Helpers;

public static class IpStatusHelper
{
    /// <summary>
    /// Gives the resource text for each listed status. Any value without an arm, such as an integer
    /// cast to IPStatus that matches no member, falls through to ToString, which yields the member
    /// name or the bare number. So the call never throws and always returns some text.
    /// </summary>
    public static string GetTitle(this IPStatus status)
    {
        // Each arm reads its resource property at call time, so the text follows whatever culture
        // the resources resolve to when the method runs.
        return status switch 
        {
            IPStatus.Unknown =>StringResources.IPStatusUnknown,
            IPStatus.DestinationNetworkUnreachable => StringResources.IPStatusDestinationNetworkUnreachable,
            IPStatus.DestinationHostUnreachable => StringResources.IPStatusDestinationHostUnreachable,
            IPStatus.DestinationProhibited => StringResources.IPStatusDestinationProhibited,
            IPStatus.DestinationPortUnreachable => StringResources.IPStatusDestinationPortUnreachable,
            IPStatus.NoResources => StringResources.IPStatusNoResources,
            IPStatus.BadOption => StringResources.IPStatusBadOption,
            IPStatus.HardwareError => StringResources.IPStatusHardwareError,
            IPStatus.PacketTooBig => StringResources.IPStatusPacketTooBig,
            IPStatus.TimedOut => StringResources.IPStatusTimedOut,
            IPStatus.BadRoute => StringResources.IPStatusBadRoute,
            IPStatus.TtlExpired => StringResources.IPStatusTtlExpired,
            IPStatus.TtlReassemblyTimeExceeded => StringResources.IPStatusTtlReassemblyTimeExceeded,
            IPStatus.ParameterProblem => StringResources.IPStatusParameterProblem,
            IPStatus.SourceQuench => StringResources.IPStatusSourceQuench,
            IPStatus.BadDestination => StringResources.IPStatusBadDestination,
            IPStatus.DestinationUnreachable => StringResources.IPStatusDestinationUnreachable,
            IPStatus.TimeExceeded => StringResources.IPStatusTimeExceeded,
            IPStatus.BadHeader => StringResources.IPStatusBadHeader,
            IPStatus.UnrecognizedNextHeader => StringResources.IPStatusUnrecognizedNextHeader,
            IPStatus.IcmpError => StringResources.IPStatusIcmpError,
            IPStatus.DestinationScopeMismatch => StringResources.IPStatusDestinationScopeMismatch,
            IPStatus.Success => StringResources.IPStatusSuccess,
            _ => status.ToString()
        };
    }
}
