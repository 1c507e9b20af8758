using UnityEngine;

public class MainController : MonoBehaviour
{
    public static WorldScreen worldScreen = WorldScreen.Home;
    public GameObject windowOffer;

    /// <summary>
    /// The offer is due from wave offerMinWave on, every offerWaveFlag waves.
    /// </summary>
    public void ShowOffer()
    {
        int _wave = PlayerPrefsController.playerWave;
        if (_wave >= ConfigPrefsController.offerMinWave && _wave % ConfigPrefsController.offerWaveFlag == 0)
        {
            windowOffer.SetActive(true);
            Touch_Battle.IsWindowSmallOpen = true;
        }
    }
}
