using Framework.UI;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the server stand-in and the game once, as README's start command does, and logs in
/// through PanelLogin with the host's commands.
/// </summary>
static class Host
{
    private static bool _started;

    public static void Start()
    {
        if (!_started)
        {
            _started = true;
            Server.Start();
            Player.Start(true);
        }
    }

    public static PanelLogin Login(string account, bool chooseServer = true)
    {
        Start();
        GameStateManager.inst.EnterState("Login");
        Player.Run("type PanelLogin/_inputLogin " + account);
        Player.Run("click PanelLogin/_btnLogin");
        if (chooseServer)
        {
            Player.Run("click PanelLogin/serverList/0");
        }
        return PanelManager.inst.GetPanel<PanelLogin>();
    }

    public static PanelMain Begin(string account)
    {
        Login(account);
        Player.Run("type PanelLogin/toggleUserAgreement true");
        Player.Run("click PanelLogin/btnBegin");
        return PanelManager.inst.GetPanel<PanelMain>();
    }
}
