using System;

namespace PrinoFen.ViewModels.LoadControl;

/// <summary>
/// State transitions of the disconnect control that a control mode allows, one bit per transition
/// letter. a, d: remote reconnection (via "ready for reconnection" and directly); b, c: remote
/// disconnection; e: manual reconnection; f: manual disconnection; g: local disconnection;
/// h: local reconnection. M, S (local disconnection) and K, P (local reconnection) are the
/// additional local transitions of the manufacturer-specific modes.
/// </summary>
[Flags]
public enum ControlModeOptions : uint
{
    None = 0,
    A = 1 << 0,
    B = 1 << 1,
    C = 1 << 2,
    D = 1 << 3,
    E = 1 << 4,
    F = 1 << 5,
    G = 1 << 6,
    H = 1 << 7,
    K = 1 << 8,
    M = 1 << 9,
    P = 1 << 10,
    S = 1 << 11,

    RemoteDisconnect = B | C,
    RemoteConnect = A | D,
    LocalDisconnect = G | M | S,
    LocalConnect = H | K | P,

    /// <summary>
    /// Modes 1 to 6 as defined for the DLMS disconnect control.
    /// </summary>
    Mode1 = B | C | F | G | D | E,
    Mode2 = B | C | F | G | A | E,
    Mode3 = B | C | G | D | E,
    Mode4 = B | C | G | A | E,
    Mode5 = B | C | F | G | D | E | H,
    Mode6 = B | C | G | D | E | H,

    /// <summary>
    /// Modes 129 to 134: modes 1 to 6 with the additional local transitions.
    /// </summary>
    Mode129 = Mode1 | M | S | K | P,
    Mode130 = Mode2 | M | S | K | P,
    Mode131 = Mode3 | M | S | K | P,
    Mode132 = Mode4 | M | S | K | P,
    Mode133 = Mode5 | M | S | K | P,
    Mode134 = B | C | G | D | E | H | M | S | K | P,
}
