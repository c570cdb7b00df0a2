using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every mission by chapter, act and mission, loaded from Resources "Databases/MissionsDatabase".
/// Scene C{c}_A{a}_M{m}_D{d} sits at chapters[c-1].acts[a-1].missions[m-1].
/// </summary>
public class MissionsDatabase : ScriptableObject
{
    public Chapter[] chapters;

    private Dictionary<string, MissionIndexInfo> missionsDictionary = new Dictionary<string, MissionIndexInfo>();

    /// <summary>
    /// Chapter, act and mission are 1-based to match scene names, so 0 in every field means not
    /// found.
    /// </summary>
    public struct MissionIndexInfo
    {
        public int chapter;
        public int act;
        public int mission;
        public int difficulty;
    }

    /// <summary>
    /// Must run before GetMissionInfo, because the dictionary is a private runtime field that
    /// starts empty.
    /// </summary>
    public void PopulateDictionary()
    {
        // Cleared first so that scenes removed from the arrays do not linger.
        missionsDictionary.Clear();
        for (int c = 0; c < chapters.Length; c++)
            for (int a = 0; a < chapters[c].acts.Length; a++)
                for (int m = 0; m < chapters[c].acts[a].missions.Length; m++)
                {
                    string sceneName = chapters[c].acts[a].missions[m].sceneFileName;
                    MissionIndexInfo info;
                    info.chapter = c + 1;
                    info.act = a + 1;
                    info.mission = m + 1;
                    // Difficulty is the digits after the last "_D", so "C1_A2_M3_D2" gives 2. A
                    // name with no "_D" gives LastIndexOf -1, so the parse starts at index 1 and
                    // int.Parse throws unless the rest is digits.
                    info.difficulty = int.Parse(sceneName.Substring(sceneName.LastIndexOf("_D") + 2));
                    // Assigning through the indexer means a repeated scene name keeps its last
                    // position instead of throwing.
                    missionsDictionary[sceneName] = info;
                }
    }

    /// <summary>
    /// All zeros for a scene that is not a mission.
    /// </summary>
    public MissionIndexInfo GetMissionInfo(string sceneName)
    {
        MissionIndexInfo info;
        // On a miss, TryGetValue leaves info at its default, so every field is 0.
        missionsDictionary.TryGetValue(sceneName, out info);
        return info;
    }

    [System.Serializable]
    public class Chapter
    {
        public Act[] acts;
    }

    [System.Serializable]
    public class Act
    {
        public Mission[] missions;
    }

    [System.Serializable]
    public class Mission
    {
        public string sceneFileName;
        public int rewardXP;
        public int rewardCash;
        public int score1Star;
        public int score2Stars;
        public int score3Stars;
        public int lives;
        public List<string> itemsKeys = new List<string>();
    }
}
