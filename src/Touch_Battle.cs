/*
 * Static window-open flags; MainController and UIController set them.
 */
using UnityEngine;

public class Touch_Battle : MonoBehaviour
{
    public static bool IsWindowBigOpen;
    public static bool IsWindowSmallOpen;
}
