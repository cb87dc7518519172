/*
 * Reads the LocalizedText resource's JSON once, in the private constructor behind the static
 * instance, into a key-to-text dictionary that every lookup then reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The texts of Resources/LocalizedText by key, read when instance is first used.
/// </summary>
public class LocalizationManager {

    public static readonly LocalizationManager instance = new LocalizationManager();

    private readonly Dictionary<string, string> localizedText = new Dictionary<string, string>();

    private LocalizationManager() {
        LocalizationData data = JsonUtility.FromJson<LocalizationData>(Resources.Load<TextAsset>("LocalizedText").text);
        foreach (LocalizationItem item in data.items) {
            // Assigning through the indexer means a key listed twice keeps its last value instead
            // of throwing.
            localizedText[item.key] = item.value;
        }
    }

    public string GetLocalizedValue(string key) {
        // A key that is not in the file throws KeyNotFoundException rather than giving null.
        return localizedText[key];
    }
}

[Serializable]
public class LocalizationData {
    public LocalizationItem[] items;
}

[Serializable]
public class LocalizationItem {
    public string key;
    public string value;
}
