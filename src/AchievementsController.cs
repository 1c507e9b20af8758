using UnityEngine;

public class AchievementsController : MonoBehaviour
{
    // The waves that earn an achievement; each one's id is "wave_" + the wave.
    private readonly int[] achievementWaves = { 10, 25, 50, 100 };

    private void Awake()
    {
        StationInjector.the.SetObject(this);
    }

    /// <summary>
    /// Reports each wave achievement that the player's wave has reached.
    /// </summary>
    public void CheckAchievementsWave()
    {
        foreach (int _wave in achievementWaves)
        {
            if (PlayerPrefsController.playerWave >= _wave)
            {
                string _id = "wave_" + _wave;
                Social.ReportProgress(_id, 100.0, (bool success) =>
                {
                    Debug.Log("Achievement " + _id + (success ? " reported" : " not reported"));
                });
            }
        }
    }
}
