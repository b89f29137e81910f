using System.Linq;
using UnityEngine;

public static class GameConst
{
    /// <summary>
    /// The login servers in the order of PanelLogin's dropdown. Only the local stand-in exists
    /// here, so all three are the address that Resources/server.json sets.
    /// </summary>
    public static readonly string[] ServerList = Enumerable.Repeat(
        JsonUtility.FromJson<PanelLogin.LoginServer>(Resources.Load<TextAsset>("server").text).ServerAddr, 3).ToArray();
}
