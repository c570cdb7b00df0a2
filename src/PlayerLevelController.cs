/*
 * Tracks the player's level and XP brackets, the mission being played and per-act progress, in one
 * instance kept across scene loads. Two XP readings from InventoryController are each mapped
 * through the same threshold table to a level and its two bounding thresholds: the live XP, and a
 * stored temp XP from before the level. The menu UI receives both readings to animate its progress
 * bars. Chapter, act, mission and difficulty come from a scene name through MissionsDatabase and
 * then index the missions database, the serialized act stats and the saved mission list. Stage
 * counters and top scores live in PlayerPrefs keys built from chapter and act.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DraveZo;

public class PlayerLevelController : MonoBehaviour
{
    /// <summary>
    /// Shared loop counters: i belongs to CalculateNewXP and j to CalculateCurrentXP.
    /// </summary>
    private int i, j;

    /// <summary>
    /// Results of CalculateNewXP for the live XP: the level and the thresholds below and above it.
    /// </summary>
    private int playerXP, playerLevel, levelGradeBeforeXP, levelGradeAfterXP;
    /// <summary>
    /// Results of CalculateCurrentXP for the stored pre-level XP. Only playerLevelCurrent is
    /// initialised to -1; the others start at 0 until the first calculation.
    /// </summary>
    private int levelGradeBeforeXPCurrent, levelGradeAfterXPCurrent, playerXPCurrent, playerLevelCurrent = -1;
    private int currentXpPlayerTemp, newXpPlayerTemp;

    private int currentChapter;
    private int currentAct;
    private int currentMission;
    private int currentDifficult;
    private int currentMissionStatsIndex;
    /// <summary>
    /// Upper bound applied by SetCurrentMissionStagePlayerPrefs to every stage value it writes.
    /// </summary>
    private int currentMissionStageMax = 11;
    private int currentMissionStageValue;
    /// <summary>
    /// Zero-based mission position set from the menu, unlike the one-based currentMission.
    /// </summary>
    private int menuLevelMissionIndex;

    /// <summary>
    /// Built by StartLevelGrade in Awake. Entry n is the XP at which level n ends and entry n-1 is
    /// where it starts.
    /// </summary>
    private int[] levelGrade;

    [SerializeField] private List<ActStats> acts = new List<ActStats>(6);

    [SerializeField] private List<float> _weightGrade = new List<float>();
    public List<float> weightGrade
    {
        get
        {
            return _weightGrade;
        }
    }

    /// <summary>
    /// Per-entry increments Populate adds to weightGrade: the max value before entry 33, the min
    /// value from there on.
    /// </summary>
    [SerializeField] private float maxWeightBonus = 1.5f;
    [SerializeField] private float minWeightBonus = 0.5f;


    private string sceneNameTemp;
    private string[] sceneNameSplitted = new string[4];
    private char splitChar = '_';
    List<int> splitResults = new List<int>();

    private string currentMissionStageTemp;

    private string missionPlayedTempConcat;
    private string missionPlayedTemp;

    /// <summary>
    /// Default top score for acts 1 to 3, returned when no stored score exists for that act.
    /// </summary>
    private int[] topScores;
    /// <summary>
    /// The act number and "_M1_D1" are appended to this prefix to form each PlayerPrefsEncrypted
    /// key.
    /// </summary>
    private const string topScoreStringBeginning = "Highscore_SureShotHd_C1_A";
    private string topScoreStringTemp;

    private bool newLevelAchieved;

    private string currentSceneName;

    public bool missionAutoSelect = false;
    /// <summary>
    /// Static, so these values are shared with any other class. Awake resets artificialIntelligence
    /// and playsAsRealPlayer when the instance is created.
    /// </summary>
    public static int artificialIntelligence = 0;
    public static int howManyTimesAIDied;
    public static bool playsAsRealPlayer = false;
    public static string missionAIGotStuck;
    private MissionsDatabase _missionsDatabase;

    /// <summary>
    /// Filled by ReleaseDateUpdate from RemoteSettings; each keeps its type's default until the
    /// first update arrives.
    /// </summary>
    public int releaseDay { get; private set; }
    public int releaseMonth { get; private set; }
    public int releaseYear { get; private set; }
    public string releaseMissionName { get; private set; }
    public float releaseVersion { get; private set; }

    /// <summary>
    /// Loaded from Resources on first access and reloaded whenever the cached reference is null.
    /// </summary>
    public MissionsDatabase missionsDatabase
    {
        get
        {
            if (_missionsDatabase == null)
            {
                _missionsDatabase = Resources.Load<MissionsDatabase>("Databases/MissionsDatabase");
            }
            return _missionsDatabase;
        }
    }

    private RewardsDatabase _rewardsDatabase;
    public RewardsDatabase rewardsDatabase
    {
        get
        {
            if (_rewardsDatabase == null)
            {
                _rewardsDatabase = Resources.Load<RewardsDatabase>("RewardsDatabase");
            }
            return _rewardsDatabase;
        }
    }

    public static PlayerLevelController instance;

    /// <summary>
    /// The first instance registers itself. Any later copy destroys its whole GameObject and
    /// returns before setup, so only one instance loads data and subscribes to RemoteSettings.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }

        // Reading the property here loads the database asset. SetCurrentScene reads the
        // _missionsDatabase field directly, so it depends on this load having run first.
        missionsDatabase.PopulateDictionary();

        artificialIntelligence = 0;
        playsAsRealPlayer = false;

        DontDestroyOnLoad(this.gameObject);

        StartLevelGrade();

        topScores = new int[3];
        topScores[0] = 8700;
        topScores[1] = 9000;
        topScores[2] = 11000;

        // A fresh instance still has chapter 0, so the indices are taken from the scene that is
        // active at startup.
        if (currentChapter == 0)
        {
            SetCurrentScene(SceneManager.GetActiveScene().name);
        }

        // Subscribed once per surviving instance and removed again in OnDestroy.
        RemoteSettings.Updated += ReleaseDateUpdate;
    }
    /// <summary>
    /// Editor context-menu action that rebuilds weightGrade from its first entry. With a first
    /// entry of 10, entry 1 becomes 11.5, entry 32 becomes 58 and entry 33 becomes 58.5.
    /// </summary>
    [ContextMenu("Change level values")]
    void Populate()
    {
        for (int i = 0; i < weightGrade.Count; i++)
        {
            if(i == 0)
            {
                // The first entry keeps the value set in the Inspector and seeds the chain.
                weightGrade[i] = weightGrade[0];
            }
            else if(i < 33)
            {
                weightGrade[i] = weightGrade[i - 1] + maxWeightBonus;
            }
            else
            {
                weightGrade[i] = weightGrade[i -1] + minWeightBonus;
            }
        }
    }

    public void DeleteGameObject()
    {
        Destroy(this.gameObject);
    }

    private void OnDestroy()
    {
        RemoteSettings.Updated -= ReleaseDateUpdate;
    }

    /// <summary>
    /// Compares the live XP with the stored pre-level XP. It returns true whenever XP has grown,
    /// whether or not a threshold was crossed.
    /// </summary>
    public bool CheckNewLevelAchieved()
    {
        if(GetNewPlayerXp() > GetCurrentPlayerXp())
        {
            newLevelAchieved = true;
        }
        else
        {
            newLevelAchieved = false;
        }
        return newLevelAchieved;
    }

    #region NEW XP

    /// <summary>
    /// Also caches the value in playerXP, which UpdateCurrentPlayerXp and the UI calls below pass
    /// on.
    /// </summary>
    public int GetNewPlayerXp()
    {
        playerXP = InventoryController.instance.GetPlayerXP();
        return playerXP;
    }

    /// <summary>
    /// Each of these getters reruns the full calculation before returning its field.
    /// </summary>
    public int GetNewPlayerLevel()
    {
        CalculateNewXP();
        return playerLevel;
    }

    public int GetNewLevelGradeBeforeXP()
    {
        CalculateNewXP();
        return levelGradeBeforeXP;
    }

    public int GetNewLevelGradeAfterXP()
    {
        CalculateNewXP();
        return levelGradeAfterXP;
    }

    /// <summary>
    /// Picks the first index whose threshold exceeds the XP. XP 500 passes 380 and stops at 1000,
    /// giving level 3 with bounds 380 and 1000. XP 0 stops at 40, giving level 1 with bounds 0 and
    /// 40. If no entry matches, the earlier results stay in place.
    /// </summary>
    public void CalculateNewXP()
    {

        newXpPlayerTemp = GetNewPlayerXp();

        for (i = 0; i < levelGrade.Length; i++)
        {
            if (newXpPlayerTemp < levelGrade[i])
            {
                playerLevel = i;

                levelGradeBeforeXP = levelGrade[i - 1];
                levelGradeAfterXP = levelGrade[i];
                break;
            }
        }
    }

    #endregion

    #region CURRENT XP

    //Current XP = XP present in the Player Inventory before you enter in the level 

    public int GetCurrentPlayerXp()
    {
        playerXPCurrent = InventoryController.instance.GetPlayerXPTemp();
        return playerXPCurrent;
    }

    /// <summary>
    /// Copies the live XP into the stored slot, so later comparisons start from this point.
    /// CheckNewLevelAchieved then returns false until XP grows again.
    /// </summary>
    public void UpdateCurrentPlayerXp()
    {
        GetNewPlayerXp();

        InventoryController.instance.SetPlayerXPTemp(playerXP);

    }

    public int GetCurrentPlayerLevel()
    {
        CalculateCurrentXP();
        return playerLevelCurrent;
    }

    public int GetCurrentLevelGradeBeforeXP()
    {
        CalculateCurrentXP();
        return levelGradeBeforeXPCurrent;
    }

    public int GetCurrentLevelGradeAfterXP()
    {
        CalculateCurrentXP();
        return levelGradeAfterXPCurrent;
    }


    /// <summary>
    /// Same threshold search as CalculateNewXP, run on the stored pre-level XP and writing the
    /// Current fields.
    /// </summary>
    public void CalculateCurrentXP()
    {
        currentXpPlayerTemp = GetCurrentPlayerXp();

        for (j = 0; j < levelGrade.Length; j++)
        {
            if (currentXpPlayerTemp < levelGrade[j])
            {
                playerLevelCurrent = j;

                levelGradeBeforeXPCurrent = levelGrade[j - 1];
                levelGradeAfterXPCurrent = levelGrade[j];
                break;
            }
        }
    }

    /// <summary>
    /// Passes the old bracket together with the live XP, so the UI can fill the old bar with the
    /// new amount.
    /// </summary>
    public void NewLevelAchieved()
    {
        CalculateCurrentXP();
        CalculateNewXP();

        MasterController.instance.MenuUIController.NewLevelAchieved(levelGradeBeforeXPCurrent, levelGradeAfterXPCurrent, playerXP);
    }

    /// <summary>
    /// Uses the bracket of the live XP and reports the resulting level to analytics.
    /// </summary>
    public void CompleteNewLevelAchieved()
    {
        CalculateNewXP();

        MasterController.instance.MenuUIController.CompleteNewLevelAchieved(levelGradeBeforeXP, levelGradeAfterXP, playerXP);

        AnalyticsController.instance.Event_PlayerLevelUp(playerLevel);
    }

    /// <summary>
    /// Both brackets are calculated before UpdateCurrentPlayerXp overwrites the stored XP, so the
    /// UI receives the before and after values. Once this returns, the two readings are equal.
    /// </summary>
    public void UpdateProgressBars()
    {
        CalculateCurrentXP();
        CalculateNewXP();

        MasterController.instance.MenuUIController.UpdateProgressBars(levelGradeBeforeXPCurrent, levelGradeAfterXPCurrent, playerXPCurrent, levelGradeBeforeXP, levelGradeAfterXP, playerXP);

        UpdateCurrentPlayerXp();
    }

    #endregion

    /// <summary>
    /// Unlike the table in RewardsDatabase, entry 0 is 0 here, so XP 0 lands in level 1.
    /// </summary>
    private void StartLevelGrade()
    {
        levelGrade = new int[51];

        levelGrade[0] = 0;                              //position 0 = Starting #0, technically this is a fake Level
        levelGrade[1] = 40;
        levelGrade[2] = 380;
        levelGrade[3] = 1000;
        levelGrade[4] = 1800;
        levelGrade[5] = 2900;
        levelGrade[6] = 4000;
        levelGrade[7] = 5000;
        levelGrade[8] = 6250;
        levelGrade[9] = 7750;
        levelGrade[10] = 9500;
        levelGrade[11] = 11500;
        levelGrade[12] = 13750;
        levelGrade[13] = 16250;
        levelGrade[14] = 18750;
        levelGrade[15] = 21250;
        levelGrade[16] = 23750;
        levelGrade[17] = 26250;
        levelGrade[18] = 28750;
        levelGrade[19] = 32813;
        levelGrade[20] = 35539;
        levelGrade[21] = 38244;
        levelGrade[22] = 42238;
        levelGrade[23] = 45788;
        levelGrade[24] = 49438;
        levelGrade[25] = 53188;
        levelGrade[26] = 57038;
        levelGrade[27] = 60988;
        levelGrade[28] = 65038;
        levelGrade[29] = 69188;
        levelGrade[30] = 73438;
        levelGrade[31] = 77788;
        levelGrade[32] = 82875;
        levelGrade[33] = 88113;
        levelGrade[34] = 93500;
        levelGrade[35] = 99038;
        levelGrade[36] = 104725;
        levelGrade[37] = 110563;
        levelGrade[38] = 116550;
        levelGrade[39] = 122688;
        levelGrade[40] = 128975;
        levelGrade[41] = 135413;
        levelGrade[42] = 142000;
        levelGrade[43] = 148738;
        levelGrade[44] = 155625;
        levelGrade[45] = 162663;
        levelGrade[46] = 169850;
        levelGrade[47] = 177188;
        levelGrade[48] = 184675;
        levelGrade[49] = 192313;
        // int.MaxValue is the top sentinel, so the search stops by entry 50 for any XP below it.
        levelGrade[50] = int.MaxValue;

    }

    /// <summary>
    /// Uses requiredXP from the RewardsDatabase levels instead of levelGrade. With requiredXP
    /// values 40 and 380, XP 100 gives (40, 380) and XP 10 gives (0, 40). If XP reaches every
    /// requiredXP, the result stays (0, 0).
    /// </summary>
    public Vector2 GetCurrentXPLimits()
    {
        Vector2 temp = Vector2.zero;
        int size = rewardsDatabase.levels.Count;
        for (int i = 0; i < size; i++)
        {
            if (InventoryController.instance.GetPlayerXP() < rewardsDatabase.levels[i].requiredXP)
            {
                temp.x = i > 0 ? rewardsDatabase.levels[i - 1].requiredXP : 0;
                temp.y = rewardsDatabase.levels[i].requiredXP;
                break;
            }
        }

        return temp;
    }

    /// <summary>
    /// One-based position of the first requiredXP above the XP; with 40 and 380, XP 100 gives 2.
    /// Returns 0 when there is no such entry, including when the list is empty.
    /// </summary>
    public int GetPlayerLevel()
    {
        int size = rewardsDatabase.levels.Count;
        for (int i = 0; i < size; i++)
        {
            if (InventoryController.instance.GetPlayerXP() < rewardsDatabase.levels[i].requiredXP)
            {
                return i + 1;
            }
        }

        return 0;
    }

    #region GETS Mission Info

    public SaveDataMissionProgress GetMissionsSave(int chapterIndex, int actIndex, int indexTemp)
    {
        // Index = (chapter-1)*36 + 12*(act-1) + indexTemp: three acts of 12 entries a chapter, and
        // indexTemp is already a flat offset inside the act.
        int temp = (chapterIndex - 1) * 36 + (12 * (actIndex - 1)) + (indexTemp);
        return SavedDataController.instance.saveDataOnJson.missions[temp];
    }


    public SaveDataMissionProgress GetMissionsSave(int chapterIndex, int actIndex, int missionIndex, int difficultyIndex)
    {
        // Mission-major layout with 3 difficulties per mission. Chapter 2, act 3, mission 2,
        // difficulty 3 gives 36 + 24 + 3 + 2 = 65.
        int temp = (chapterIndex - 1) * 36 + (12 * (actIndex - 1)) + (3 * (missionIndex - 1)) + (difficultyIndex - 1);
        return SavedDataController.instance.saveDataOnJson.missions[temp];
    }

    public SaveDataMissionProgress GetMissionsSaveSorted(int chapterIndex, int actIndex, int missionIndex, int difficultyIndex)
    {
        // Difficulty-major layout with 4 missions per difficulty. The same arguments as above give
        // 36 + 24 + 8 + 1 = 69.
        int temp = (chapterIndex - 1) * 36 + (12 * (actIndex - 1)) + (4 * (difficultyIndex - 1)) + (missionIndex-1);
        return SavedDataController.instance.saveDataOnJson.missions[temp];
    }

    /// <summary>
    /// This is a substring match: "C1_A1_M1" matches the first saved name that contains it, such as
    /// "C1_A1_M1_D1". Returns null when nothing matches.
    /// </summary>
    public SaveDataMissionProgress GetMissionsSave(string missionNameTemp)
    {
        int size = SavedDataController.instance.saveDataOnJson.missions.Count;
        for (int i = 0; i < size; i++)
        {
            if (SavedDataController.instance.saveDataOnJson.missions[i].name.Contains(missionNameTemp))
            {
                return SavedDataController.instance.saveDataOnJson.missions[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Starting at 1 keeps i - 1 in range, so a match on the first entry is never found.
    /// </summary>
    public SaveDataMissionProgress GetPreviousMissionSave(string missionNameTemp)
    {
        int size = SavedDataController.instance.saveDataOnJson.missions.Count;
        for (int i = 1; i < size; i++)
        {
            if (SavedDataController.instance.saveDataOnJson.missions[i].name.Contains(missionNameTemp))
            {
                return SavedDataController.instance.saveDataOnJson.missions[i - 1];
            }
        }

        return null;
    }

    /// <summary>
    /// Stopping one short of the end keeps i + 1 in range, so a match on the last entry returns
    /// null.
    /// </summary>
    public SaveDataMissionProgress GetNextMissionSave(string missionNameTemp)
    {
        int size = SavedDataController.instance.saveDataOnJson.missions.Count - 1;
        for (int i = 0; i < size; i++)
        {
            if (SavedDataController.instance.saveDataOnJson.missions[i].name.Contains(missionNameTemp))
            {
                return SavedDataController.instance.saveDataOnJson.missions[i + 1];
            }
        }

        return null;
    }

    /// <summary>
    /// Character 4 of a name like "C1_A2_M1_D1" is the act digit. This returns true when the next
    /// saved mission belongs to the same act, assuming single-digit chapters.
    /// </summary>
    public bool CompareNextMissionAct(string missionNameTemp)
    {
        int size = SavedDataController.instance.saveDataOnJson.missions.Count - 1;
        for (int i = 0; i < size; i++)
        {
            if (SavedDataController.instance.saveDataOnJson.missions[i].name.Contains(missionNameTemp))
            {
                return missionNameTemp[4] == SavedDataController.instance.saveDataOnJson.missions[i + 1].name[4];
            }
        }

        return false;
    }

    /// <summary>
    /// Exact equality with the active scene name, unlike the Contains lookups above.
    /// </summary>
    public SaveDataMissionProgress GetCurrentMissionSave()
    {
        for (int i = 0; i < SavedDataController.instance.saveDataOnJson.missions.Count; i++)
        {
            if (SavedDataController.instance.saveDataOnJson.missions[i].name == SceneManager.GetActiveScene().name)
            {
                return SavedDataController.instance.saveDataOnJson.missions[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Act and mission arguments are one-based and shifted down by one to index the serialized
    /// lists.
    /// </summary>
    public ActStats GetActStats(int actIndex)
    {
        return acts[actIndex - 1];
    }

    public MissionStats GetMissionStats(int actIndex, int missionIndex)
    {
        return acts[actIndex - 1].missions[missionIndex - 1];
    }

    public MissionStats GetCurrentMissionStats()
    {
        return acts[currentAct - 1].missions[currentMission - 1];
    }

    /// <summary>
    /// The act is one-based, but menuLevelMissionIndex is already zero-based.
    /// </summary>
    public MissionStats GetCurrentMissionStatsByIndex()
    {
        return acts[currentAct -1].missions[menuLevelMissionIndex];
    }

    public void SetMenuLevelMissionIndex(int newIndex)
    {
        menuLevelMissionIndex = newIndex;
    }

    public int GetActMissionCount(int actIndex)
    {
        return acts[actIndex - 1].missions.Count;
    }

    #endregion

    #region GETS Current Scene

    /// <summary>
    /// Ignores its arguments and only logs the current values.
    /// </summary>
    public void SetCurrentScene(int newCurrentChapter, int newCurrentAct, int newCurrentMission, int newCurrentDifficult)
    {
        Debug.Log("[DEPRECATED] SetCurrentScene: C" + currentChapter + "_A" + currentAct + "_M" + currentMission + "_D" + currentDifficult);
    }

    /// <summary>
    /// Stores the mission-stats index as mission - 1, so UpdateCurrentMissionStage later records
    /// mission number as the stage.
    /// </summary>
    public void SetCurrentScene(string sceneName)
    {
        MissionsDatabase.MissionIndexInfo aux = _missionsDatabase.GetMissionInfo(sceneName);
        currentChapter = aux.chapter;
        currentAct = aux.act;
        currentMission = aux.mission;
        currentDifficult = aux.difficulty;
        currentSceneName = sceneName;
        SetCurrentMissionStats(aux.mission - 1);
    }

    public string GetCurrentScene_New()
    {
        return currentSceneName;
    }

    /// <summary>
    /// Reduces the mission number modulo 5 for chapters 1 and 2, so mission 7 becomes M2 and
    /// mission 5 becomes M0. Any other chapter gets M0.
    /// </summary>
    public string GetCurrentScene_MissionAdjustment()
    {
        int tempValue = 0;

        if(currentChapter == 1)
        {
            tempValue = currentMission % 5;
        }
        else if(currentChapter == 2)
        {
            tempValue = currentMission % 5;
        }

        System.Text.StringBuilder aux = new System.Text.StringBuilder();
        aux.Append("C");
        aux.Append(currentChapter);
        aux.Append("_A");
        aux.Append(currentAct);
        aux.Append("_M");
        aux.Append(tempValue);
        aux.Append("_D");
        aux.Append(currentDifficult);
        return aux.ToString();
    }


    /// <summary>
    /// Looks for the mission in the current act whose scene file matches the active scene. If none
    /// matches, it falls back to the act's first mission.
    /// </summary>
    public int GetActiveSceneRewardCash()
    {
        int i = 0;
        int temp = 0;
        for (i = 0; i < missionsDatabase.chapters[currentChapter - 1].acts[currentAct - 1].missions.Length; i++)
        {
            if (missionsDatabase.chapters[currentChapter - 1].acts[currentAct - 1].missions[i].sceneFileName.Equals(SceneManager.GetActiveScene().name))
            {
                temp = i;
                break;
            }
        }

        return missionsDatabase.chapters[currentChapter - 1].acts[currentAct - 1].missions[temp].rewardCash;
    }

    /// <summary>
    /// Same search as GetActiveSceneRewardCash, returning the XP reward instead.
    /// </summary>
    public int GetActiveSceneRewardXP()
    {
        int i = 0;
        int temp = 0;
        for (i = 0; i < missionsDatabase.chapters[currentChapter - 1].acts[currentAct - 1].missions.Length; i++)
        {
            if (missionsDatabase.chapters[currentChapter - 1].acts[currentAct - 1].missions[i].sceneFileName.Equals(SceneManager.GetActiveScene().name))
            {
                temp = i;
                break;
            }
        }

        return missionsDatabase.chapters[currentChapter - 1].acts[currentAct - 1].missions[temp].rewardXP;
    }

    /// <summary>
    /// Example: "C1_A2_M3_D2" becomes "titleNameC1_A2_M3_D1".
    /// </summary>
    public string GetCurrentScene_titleName()
    {
        //Cut one digit(_Dx) of the string and add 1
        string missionName = currentSceneName.Remove(currentSceneName.Length - 1);
        missionName = "titleName" + missionName + '1';
        return missionName;
    }

    public string GetCurrentScene()
    {
        System.Text.StringBuilder aux = new System.Text.StringBuilder("C");
        aux.Append(currentChapter.ToString());
        aux.Append("_A");
        aux.Append(currentAct.ToString());
        aux.Append("_M");
        aux.Append(currentMission.ToString());
        aux.Append("_D");
        aux.Append(currentDifficult.ToString());
        return aux.ToString();
    }

    public string GetSceneName(int newChapter, int newAct, int newMission, int newDifficult)
    {
        sceneNameTemp = "C" + newChapter.ToString() + "_A" + newAct.ToString();
        sceneNameTemp += "_M" + newMission.ToString() + "_D";
        sceneNameTemp += newDifficult.ToString();
        return sceneNameTemp;
    }

    /// <summary>
    /// The key is built from the current-scene fields through GetCurrentScene_MissionAdjustment,
    /// with the difficulty digit replaced by 1. Chapter 1, act 2, mission 7, difficulty 3 gives
    /// "titleNameC1_A2_M2_D1".
    /// </summary>
    public string GetCurrentSceneTranslated(int newChapter, int newAct, int newMission, TextController.ChangeCase newCase)
    {
        sceneNameTemp = "titleName"+ GetCurrentScene_MissionAdjustment();
        sceneNameTemp = sceneNameTemp.Remove(sceneNameTemp.Length - 1);
        sceneNameTemp += "1";
        sceneNameTemp = TextController.instance.TranslateAndChangeCase(sceneNameTemp, newCase); //No "TO MISSION" needed, this is one single word
        return sceneNameTemp;
    }

    /// <summary>
    /// These score, lives and item getters index the database with the one-based current chapter,
    /// act and mission.
    /// </summary>
    public int GetCurrentMissionScore1Star()
    {
        return missionsDatabase.chapters[currentChapter - 1].acts[currentAct - 1].missions[currentMission - 1].score1Star;
    }

    public int GetCurrentMissionScore2Stars()
    {
        return missionsDatabase.chapters[currentChapter - 1].acts[currentAct - 1].missions[currentMission - 1].score2Stars;
    }

    public int GetCurrentMissionScore3Stars()
    {
        return missionsDatabase.chapters[currentChapter - 1].acts[currentAct - 1].missions[currentMission - 1].score3Stars;
    }

    public int GetCurrentMissionLives()
    {
        return missionsDatabase.chapters[currentChapter - 1].acts[currentAct - 1].missions[currentMission - 1].lives;
    }

    public List<string> GetCurrentMissionItems()
    {
        return missionsDatabase.chapters[currentChapter - 1].acts[currentAct - 1].missions[currentMission - 1].itemsKeys;
    }

    public int GetCurrentChapter()
    {
        return currentChapter;
    }

    public int GetCurrentAct()
    {
        return currentAct;
    }

    public int GetCurrentMission()
    {
        return currentMission;
    }

    public int GetCurrentDifficult()
    {
        return currentDifficult;
    }

    public void SplitSceneName()
    {
        SplitSceneName(SceneManager.GetActiveScene().name);
    }
    public void SplitSceneName(string newSceneName)
    {
        // Unlike SetCurrentScene, this leaves the scene name and the mission stats index alone.
        MissionsDatabase.MissionIndexInfo aux = missionsDatabase.GetMissionInfo(newSceneName);
        currentChapter = aux.chapter;
        currentAct = aux.act;
        currentMission = aux.mission;
        currentDifficult = aux.difficulty;
    }

    public void SetCurrentMissionStats(int newIndex)
    {
        currentMissionStatsIndex = newIndex;
    }

    #endregion

    #region PLR Mission Stage

    /// <summary>
    /// The stage stored for the current chapter and act only ever rises. With a stats index of 3
    /// and a stored 2, it becomes 4; a lower value is never written back.
    /// </summary>
    public void UpdateCurrentMissionStage()
    {
        currentMissionStageTemp = "PLR_currentMissionStage_C" + GetCurrentChapter().ToString() + "_A" + GetCurrentAct().ToString();

        if (currentMissionStatsIndex + 1 > PlayerPrefs.GetInt(currentMissionStageTemp, 0))
        {
            SetCurrentMissionStagePlayerPrefs(currentMissionStageTemp, currentMissionStatsIndex + 1);
        }

    }

    public int GetPLRCurrentMissionStage(int chapter, int act)
    {
        currentMissionStageTemp = "PLR_currentMissionStage_C" + chapter.ToString() + "_A" + act.ToString();
        return PlayerPrefs.GetInt(currentMissionStageTemp, 0);
    }

    public int GetCurrentMissionStage()
    {
        return GetCurrentMissionStage(GetCurrentChapter(), GetCurrentAct());
    }

    public int GetCurrentMissionStage(int chapterIndex, int actIndex)
    {
        currentMissionStageTemp = "PLR_currentMissionStage_C" + chapterIndex.ToString() + "_A" + actIndex.ToString();
        currentMissionStageValue = PlayerPrefs.GetInt(currentMissionStageTemp, 0);
        return currentMissionStageValue;
    }

    /// <summary>
    /// Values above currentMissionStageMax are clamped to it, so a stage never exceeds 11.
    /// </summary>
    private void SetCurrentMissionStagePlayerPrefs(string newString, int newValue)
    {
        if (newValue > currentMissionStageMax)
        {
            newValue = currentMissionStageMax;
        }
        PlayerPrefs.SetInt(newString, newValue);
    }


    #endregion

    #region Top Scores


    /// <summary>
    /// Raises the stored score of acts 1 to 3 up to its default whenever the stored value is lower.
    /// </summary>
    private void SetTopScores_SureShot()
    {
        for (int i = 0; i < topScores.Length; i++)
        {
            topScoreStringTemp = topScoreStringBeginning + (i + 1).ToString() + "_M1_D1";
            if (PlayerPrefsEncrypted.GetInt(topScoreStringTemp, 0) < topScores[i])
            {
                PlayerPrefsEncrypted.SetInt(topScoreStringTemp, topScores[i]);
            }
        }
    }

    /// <summary>
    /// The index is zero-based and maps to act index + 1. An index past the defaults logs a message
    /// and returns 0.
    /// </summary>
    public int GetTopScores_SureShot(int topScoreIndex)
    {
        topScoreStringTemp = topScoreStringBeginning + (topScoreIndex + 1).ToString() + "_M1_D1";
        if (topScoreIndex < topScores.Length)
        {
            return PlayerPrefsEncrypted.GetInt(topScoreStringTemp, topScores[topScoreIndex]);
        }
        else
        {
            Debug.Log("Top Score out of index");
            return 0;
        }
    }

    /// <summary>
    /// The write reuses topScoreStringTemp, which GetTopScoreCurrentScene has just set to the
    /// current act's key during the comparison. Reordering these calls would write to the wrong
    /// key.
    /// </summary>
    public bool SetNewTopScore_SureShot()
    {
        if (MasterController.instance.GameController.GetScore() > GetTopScoreCurrentScene())
        {
            Debug.Log("NEW TOP SCORE!");
            Debug.Log("TOP SCORE OLD: " + GetTopScoreCurrentScene());
            Debug.Log("TOP SCORE NEW: " + MasterController.instance.GameController.GetScore());
            PlayerPrefsEncrypted.SetInt(topScoreStringTemp, MasterController.instance.GameController.GetScore());
            return true;
        }

        return false;
    }



    /// <summary>
    /// The default comes from topScores[act - 1], which exists for acts 1 to 3.
    /// </summary>
    public int GetTopScoreCurrentScene()
    {
        topScoreStringTemp = topScoreStringBeginning + GetCurrentAct().ToString() + "_M1_D1";
        return PlayerPrefsEncrypted.GetInt(topScoreStringTemp, topScores[GetCurrentAct() - 1]);
    }

    #endregion

    #region Remote Config

    /// <summary>
    /// Each value falls back to its current value when RemoteSettings has no entry for its key.
    /// </summary>
    public void ReleaseDateUpdate()
    {
        releaseDay = RemoteSettings.GetInt("releaseDay", releaseDay);
        releaseMonth = RemoteSettings.GetInt("releaseMonth", releaseMonth);
        releaseYear = RemoteSettings.GetInt("releaseYear", releaseYear);
        releaseMissionName = RemoteSettings.GetString("releaseMissionName", releaseMissionName);
        releaseVersion = RemoteSettings.GetFloat("releaseVersion", releaseVersion);
    }

    #endregion
}

[System.Serializable]
public class ChapterStats
{
    public List<ActStats> acts = new List<ActStats>();
}

[System.Serializable]
public class ActStats
{
    public int starsToUnlock;

    /// <summary>
    /// The 4 sets the initial capacity only; the list starts empty and its items come from
    /// serialized data.
    /// </summary>
    public List<MissionStats> missions = new List<MissionStats>(4);
}

[System.Serializable]
public class MissionStats
{
    public bool useToken = true;
    public int chapterIndex = 1;
    public int actIndex = 1;
    public int missionIndex = 1;
    public int difficultyIndex = 1;
    public int index;
    public int rewardXP;
    public int rewardCash;

    /// <summary>
    /// Hidden from the Inspector and not set by any code shown here.
    /// </summary>
    [HideInInspector] public int starsQuantity;
    [HideInInspector] public string title;
    [HideInInspector] public string description;
}
