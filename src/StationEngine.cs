using Assets._Scripts.Engine;
using UnityEngine;

/// <summary>
/// The engine's root object. Its Awake creates the engine components and registers each with the
/// injector, which is what starts them.
/// </summary>
public class StationEngine : MonoBehaviour
{
    public bool isDebugEnabled;

    private void Awake()
    {
        StationEngineRemoteConfigRetriever _remoteConfig = new StationEngineRemoteConfigRetriever();
        StationInjector.the.SetObject(_remoteConfig);
        _remoteConfig.Initialize(this, isDebugEnabled);

        StationInjector.the.SetObject(new StationEngineFirebase());
        StationInjector.the.SetObject(new StationEngineIAP());
    }
}
