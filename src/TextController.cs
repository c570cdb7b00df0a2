using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the game's texts, translated from Resources "Texts/English". A key it lacks is written
/// as the key.
/// </summary>
public class TextController : MonoBehaviour
{
    /// <summary>
    /// Upper is the only value; any other value would return the text unchanged.
    /// </summary>
    public enum ChangeCase
    {
        Upper
    }

    Dictionary<string, string> texts = new Dictionary<string, string>();

    public static TextController instance;

    private void Awake()
    {
        instance = this;
        // Loaded in Awake so the texts are ready before any Start. A missing asset makes Load
        // return null and this line throw, and a repeated key keeps its last value.
        foreach (TextEntry entry in JsonUtility.FromJson<TextsFile>(Resources.Load<TextAsset>("Texts/English").text).texts)
            texts[entry.key] = entry.value;
    }

    string Translate(string key)
    {
        string value;
        // A missing key comes back unchanged, so the key itself appears on screen.
        return texts.TryGetValue(key, out value) ? value : key;
    }

    public string TranslateAndChangeCase(string key, ChangeCase newCase)
    {
        // ToUpper follows the current culture's casing rules.
        return newCase == ChangeCase.Upper ? Translate(key).ToUpper() : Translate(key);
    }

    public void TranslateAndWriteText(Text text, string key)
    {
        WriteText(text, Translate(key));
    }

    public void TranslateAndWriteText(Text text, string key, ChangeCase newCase)
    {
        WriteText(text, TranslateAndChangeCase(key, newCase));
    }

    public void WriteText(Text text, string value)
    {
        text.text = value;
    }

    [System.Serializable]
    public class TextsFile
    {
        public List<TextEntry> texts = new List<TextEntry>();
    }

    [System.Serializable]
    public class TextEntry
    {
        public string key;
        public string value;
    }
}
