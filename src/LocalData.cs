/*
 * Stores the account name in PlayerPrefs, so it persists between runs.
 */
using UnityEngine;

public static class LocalData
{
    public static string Account
    {
        get { return PlayerPrefs.GetString("account"); }
        set { PlayerPrefs.SetString("account", value); }
    }
}
