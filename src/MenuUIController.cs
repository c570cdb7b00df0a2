using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's XP bars: each fills by the XP's share between the level's lower and upper grade.
/// </summary>
public class MenuUIController : MonoBehaviour
{
    [SerializeField] Image currentXPBar;
    [SerializeField] Image newXPBar;
    [SerializeField] GameObject levelUp;

    public void UpdateProgressBars(int currentBefore, int currentAfter, int currentXP, int newBefore, int newAfter, int newXP)
    {
        FillBar(currentXPBar, currentBefore, currentAfter, currentXP);
        FillBar(newXPBar, newBefore, newAfter, newXP);
    }

    public void NewLevelAchieved(int before, int after, int xp)
    {
        FillBar(newXPBar, before, after, xp);
        levelUp.SetActive(true);
    }

    public void CompleteNewLevelAchieved(int before, int after, int xp)
    {
        FillBar(newXPBar, before, after, xp);
    }

    void FillBar(Image bar, int before, int after, int xp)
    {
        bar.fillAmount = (float)(xp - before) / (after - before);
    }
}
