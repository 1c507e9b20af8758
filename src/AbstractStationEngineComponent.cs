/*
 * Base for the engine's plain C# components: shared status and engine fields, plus log helpers
 * that write only when debugEnabled is true.
 */
using UnityEngine;

public abstract class AbstractStationEngineComponent
{
    protected ComponentStatus status;
    protected StationEngine stationEngine;
    protected bool debugEnabled;

    protected void TryLogDebugInfo(string message)
    {
        if (debugEnabled)
        {
            Debug.Log(message);
        }
    }

    protected void TryLogDebugError(string message)
    {
        if (debugEnabled)
        {
            Debug.LogError(message);
        }
    }
}
