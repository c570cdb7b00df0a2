using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's saved XP, the snapshot of it taken before a mission, and the store packs highlighted.
/// </summary>
public class InventoryController : MonoBehaviour
{
    private const string playerXPKey = "PLR_XP";
    private const string playerXPTempKey = "PLR_XPTemp";

    HashSet<string> packsHighlighted = new HashSet<string>();

    public static InventoryController instance;

    private void Awake()
    {
        instance = this;
    }

    public int GetPlayerXP()
    {
        return PlayerPrefs.GetInt(playerXPKey, 0);
    }

    public int GetPlayerXPTemp()
    {
        return PlayerPrefs.GetInt(playerXPTempKey, 0);
    }

    public void SetPlayerXPTemp(int newXP)
    {
        PlayerPrefs.SetInt(playerXPTempKey, newXP);
    }

    public void PacksDatabaseHighlight(string packId, bool newState)
    {
        if (newState)
            packsHighlighted.Add(packId);
        else
            packsHighlighted.Remove(packId);
    }
}
