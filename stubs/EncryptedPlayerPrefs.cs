// Plain stand-in for the third-party EncryptedPlayerPrefs helper, written from the game's calls (not the vendor's
// code): no encryption, plain keys, handing on to the PlayerPrefs stand-in (bools as 1/0).
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    public static int GetInt(string key, int defaultValue) => PlayerPrefs.GetInt(key, defaultValue);
    public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
    public static bool GetBool(string key, bool defaultValue) => PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
    public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
    public static void Save() { PlayerPrefs.Save(); }
}
