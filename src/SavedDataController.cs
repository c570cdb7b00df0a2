using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's save: read from its saved JSON when there is one, else a new save with an entry for
/// each mission of the database, in its order.
/// </summary>
public class SavedDataController : MonoBehaviour
{
    private const string saveKey = "SaveDataOnJson";

    public SaveData saveDataOnJson;

    public static SavedDataController instance;

    private void Awake()
    {
        instance = this;
        string json = PlayerPrefs.GetString(saveKey, "");
        if (json != "")
        {
            saveDataOnJson = JsonUtility.FromJson<SaveData>(json);
            return;
        }
        saveDataOnJson = new SaveData();
        foreach (MissionsDatabase.Chapter chapter in Resources.Load<MissionsDatabase>("Databases/MissionsDatabase").chapters)
            foreach (MissionsDatabase.Act act in chapter.acts)
                foreach (MissionsDatabase.Mission mission in act.missions)
                    saveDataOnJson.missions.Add(new SaveDataMissionProgress { name = mission.sceneFileName });
    }
}

[System.Serializable]
public class SaveData
{
    public List<SaveDataMissionProgress> missions = new List<SaveDataMissionProgress>();
}

[System.Serializable]
public class SaveDataMissionProgress
{
    public string name;
    public int timesPlayed;
}
