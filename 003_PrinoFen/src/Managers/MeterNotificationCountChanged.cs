/*
 * Immutable record holding one integer count, compared by value.
 */
namespace PrinoFen.Managers;

public record MeterNotificationCountChanged(int Count);
