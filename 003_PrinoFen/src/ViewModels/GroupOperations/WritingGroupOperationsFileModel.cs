/*
 * Saved group operation file: the chosen driver plus each unit's settings, stored by key.
 */
using Dlms.DriverSystem;
using System.Collections.Generic;

namespace PrinoFen.ViewModels.GroupOperations;
public class WritingGroupOperationsFileModel
{
    public DriverComboboxItem? SelectedDriver { get; set; } = null;
    public Dictionary<string, object?> Units { get; set; } = null!;
}
