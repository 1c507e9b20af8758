using UnityEngine;
using UnityEngine.UI;

public class RewardAnimation : MonoBehaviour
{
    public Text textReward;

    /// <summary>
    /// Shows "+amount", then goes after two seconds.
    /// </summary>
    public void SetData(int amount)
    {
        textReward.text = "+" + amount.ToString("###,###,##0");
        Destroy(gameObject, 2f);
    }
}
