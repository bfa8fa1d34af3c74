// Small working replacement for the PlayerPrefsPlus plug-in (not its code): booleans kept in PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsPlus
{
    public static bool GetBool(string key, bool defaultValue) => PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);
}
