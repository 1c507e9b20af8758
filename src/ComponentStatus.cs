/// <summary>
/// Lifecycle states for an engine component's status field.
/// </summary>
public enum ComponentStatus
{
    INITIALIZING,
    INITIALIZED,
    ERROR
}
