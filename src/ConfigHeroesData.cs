/*
 * Data asset holding the configured list of hero entries.
 */
using UnityEngine;

public class ConfigHeroesData : ScriptableObject
{
    public HeroUnitData[] heroes;
}
