using UnityEngine;

/// <summary>
/// A bought chest, opened over the store.
/// </summary>
public class ChestController : MonoBehaviour
{
    public ChestGrade chestGrade;

    public void Initialize()
    {
        UIStoreMenu.IsSubWindowOpen = true;
    }

    public void ButtonClose()
    {
        UIStoreMenu.IsSubWindowOpen = false;
        Destroy(gameObject);
    }
}
