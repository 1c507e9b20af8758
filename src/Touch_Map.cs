/*
 * Static flag for whether a window is open over the map.
 */
using UnityEngine;

public class Touch_Map : MonoBehaviour
{
    public static bool IsWindowOpen;
}
