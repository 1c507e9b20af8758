/*
 * Checks which engine components StationInjector holds after a scene loads, and how the
 * remote-config retriever's typed getters read values. The first test uses reflection to read
 * private fields: the retriever's status and its local defaults. The second test seeds
 * FirebaseRemoteConfig defaults and reads each key back through every getter.
 */
using System.Collections.Generic;
using System.Reflection;
using Assets._Scripts.Engine;
using Firebase.RemoteConfig;
using Xunit;

public class EngineTests : GameTest
{
    [Fact]
    public void SceneStartRegistersTheEngineComponentsAndRemoteConfigFailsWithoutPlayServices()
    {
        Load("MapScene");

        StationEngineRemoteConfigRetriever remoteConfig = StationInjector.the.InjectInstance<StationEngineRemoteConfigRetriever>();

        Assert.NotNull(StationInjector.the.InjectInstance<StationEngineFirebase>());
        Assert.NotNull(StationInjector.the.InjectInstance<StationEngineIAP>());
        // The private "status" field is declared on AbstractStationEngineComponent, so the lookup
        // goes through that base type rather than the retriever's own type.
        FieldInfo status = typeof(AbstractStationEngineComponent).GetField("status", BindingFlags.Instance | BindingFlags.NonPublic);
        // Without Play Services the retriever ends in ERROR. The test expects this outcome rather
        // than a success status.
        Assert.Equal(ComponentStatus.ERROR, status.GetValue(remoteConfig));
        FieldInfo defaults = typeof(StationEngineRemoteConfigRetriever).GetField("defaultRemoteValues", BindingFlags.Instance | BindingFlags.NonPublic);
        Dictionary<string, object> localDefaults = (Dictionary<string, object>)defaults.GetValue(remoteConfig);
        Assert.Equal(5f, localDefaults["offer_waves"]);
        Assert.Equal("default", localDefaults["experiment_id"]);
    }

    [Fact]
    public void GettersReadTheRemoteConfigAndNarrow()
    {
        Load("MainScene");
        StationEngineRemoteConfigRetriever remoteConfig = StationInjector.the.InjectInstance<StationEngineRemoteConfigRetriever>();
        // Before any FirebaseRemoteConfig defaults are seeded, "offer_waves" reads as 0 here.
        Assert.Equal(0, remoteConfig.GetInteger("offer_waves"));

        FirebaseRemoteConfig.SetDefaults(new Dictionary<string, object> { { "big", 3000000000L }, { "ratio", 0.1d }, { "flag", true }, { "name", "b" } });

        // GetInteger narrows the stored long to 32 bits: 3000000000 - 4294967296 = -1294967296.
        // GetLongInteger keeps the full value.
        Assert.Equal(-1294967296, remoteConfig.GetInteger("big"));
        Assert.Equal(3000000000L, remoteConfig.GetLongInteger("big"));
        Assert.Equal(0.1f, remoteConfig.GetFloat("ratio"));
        Assert.Equal(0.1d, remoteConfig.GetDouble("ratio"));
        Assert.True(remoteConfig.GetBool("flag"));
        Assert.Equal("b", remoteConfig.GetString("name"));
        // A missing key yields false from GetBool and "" from GetString instead of throwing.
        Assert.False(remoteConfig.GetBool("missing"));
        Assert.Equal("", remoteConfig.GetString("missing"));
        // Clears the seeded defaults so these keys do not carry over into later tests, which share
        // the static config because parallel runs are disabled.
        FirebaseRemoteConfig.SetDefaults(new Dictionary<string, object>());
    }
}
