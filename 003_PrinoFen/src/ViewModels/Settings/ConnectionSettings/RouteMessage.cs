/*
 * Immutable record that carries a single Type value naming a view model type.
 */
using System;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings;

public record RouteMessage(Type ViewModelType);
