/*
 * Each hero's unlocked marker shows only when PlayerPrefsController.heroeLvl gives that hero a
 * level above zero.
 */
using UnityEngine;

public class UpgradesController : MonoBehaviour
{
    // One per hero, in HeroType order.
    public GameObject[] objectHeroUnlocked;

    public void SetHeroes()
    {
        for (int i = 0; i < objectHeroUnlocked.Length; i++)
        {
            objectHeroUnlocked[i].SetActive(PlayerPrefsController.heroeLvl[i] > 0);
        }
    }
}
