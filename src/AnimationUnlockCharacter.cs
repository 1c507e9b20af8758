using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a hero or mercenary that was just unlocked, over the store.
/// </summary>
public class AnimationUnlockCharacter : MonoBehaviour
{
    public Image imageCharacter;
    // One per character, by its index.
    public Sprite[] spriteCharacter;

    public void Initialize(int characterIndex)
    {
        UIStoreMenu.IsSubWindowOpen = true;
        imageCharacter.sprite = spriteCharacter[characterIndex];
    }

    public void ButtonClose()
    {
        UIStoreMenu.IsSubWindowOpen = false;
        Destroy(gameObject);
    }
}
