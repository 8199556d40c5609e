/*
 * Defines an immutable record wrapping one log text; instances compare by value.
 */
using System.Runtime.CompilerServices;

namespace PrinoFen.Managers.Logger;

public record LogMessage(string Message);
