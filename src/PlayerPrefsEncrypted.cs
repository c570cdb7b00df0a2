using UnityEngine;

/// <summary>
/// Ints kept in PlayerPrefs masked and Base64-encoded, so a saved value is not plain to read or edit.
/// </summary>
public static class PlayerPrefsEncrypted
{
    private const int mask = 0x5A3C96E1;

    public static int GetInt(string key, int defaultValue)
    {
        string stored = PlayerPrefs.GetString(key, "");
        if (stored == "")
            return defaultValue;
        return System.BitConverter.ToInt32(System.Convert.FromBase64String(stored), 0) ^ mask;
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetString(key, System.Convert.ToBase64String(System.BitConverter.GetBytes(value ^ mask)));
    }
}
