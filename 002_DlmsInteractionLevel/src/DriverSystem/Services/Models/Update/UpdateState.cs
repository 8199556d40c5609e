namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Update
{
    /// <summary>
    /// Phase of a firmware update. Only InProgress has a meaningful percentage (the share of image
    /// blocks sent); the other phases are shown as indeterminate.
    /// </summary>
    public enum UpdateState
    {
        InProgress,
        Waiting,
        Completed,
        Error
    }
}
