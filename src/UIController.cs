using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main scene's HUD: gems, money and the units mark.
/// </summary>
public class UIController : MonoBehaviour
{
    public Text textGems;
    public Text textMoney;
    public GameObject exclamationUnits;

    private void Awake()
    {
        StationInjector.the.SetObject(this);
    }

    /// <summary>
    /// With isAnimated false the count is shown at once; this HUD has no count animation.
    /// </summary>
    public void UpdateUIGems(bool isAnimated)
    {
        textGems.text = PlayerPrefsController.playerGems.ToString("###,###,##0");
    }

    public void UpdateUIUpgrade()
    {
        textMoney.text = PlayerPrefsController.playerMoney.ToString("###,###,##0");
    }

    /// <summary>
    /// The mark shows while the money covers some line's next upgrade.
    /// </summary>
    public void UpdateExclamationUnits()
    {
        int[][] _lines = { PlayerPrefsController.UnitsTechMelee, PlayerPrefsController.UnitsTechSpear, PlayerPrefsController.UnitsTechRanged, PlayerPrefsController.UnitsTechMounted, PlayerPrefsController.UnitsTechSiege };
        CohortType[] _types = { CohortType.Mixed, CohortType.Mixed, CohortType.Ranged, CohortType.Mixed, CohortType.Siege };
        CohortSubType[] _subTypes = { CohortSubType.None, CohortSubType.Spear, CohortSubType.Javaline, CohortSubType.Mounted, CohortSubType.None };
        bool _canUpgrade = false;
        for (int i = 0; i < _lines.Length; i++)
        {
            // The current tier is the first one not complete; a line's last tier ends at level 2.
            int _tier = 0;
            while (_tier < _lines[i].Length - 1 && _lines[i][_tier] >= 3)
            {
                _tier++;
            }
            bool _isMax = _tier == _lines[i].Length - 1 && _lines[i][_tier] >= 2;
            _canUpgrade |= !_isMax && PlayerPrefsController.playerMoney >= ConfigPrefsController.GetUpgradeUnitPrice(_types[i], _subTypes[i], _tier);
        }
        exclamationUnits.SetActive(_canUpgrade);
    }

    public void BackFromUpgradeWindow()
    {
        Touch_Battle.IsWindowBigOpen = false;
        UpdateUIGems(false);
        UpdateUIUpgrade();
        UpdateExclamationUnits();
    }
}
