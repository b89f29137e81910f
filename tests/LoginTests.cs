/*
 * Drives the login flow through xUnit facts. Host.Login or Host.Start sets up a session, and
 * Player.Run sends typed and clicked commands addressed by panel path. The assertions then read
 * PanelLogin, PanelMessage and PanelMain fields. The facts share singleton state such as
 * PanelManager.inst, ModelLogin.inst and LocalData, and one of them reads a private static field
 * of Server through reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using Framework;
using Framework.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests
{
    [Fact]
    public void LoginEntersTheChosenServerAndBegins()
    {
        var login = Host.Login("alice");
        Assert.Equal("本地测试1服", login.serverList.transform.Find("0/Text").GetComponent<Text>().text);
        Assert.True(login.game.activeSelf);
        Assert.False(login.login.activeSelf);

        // With the agreement unticked, clicking btnBegin only brings up PanelMessage with a prompt
        // and goes no further.
        Player.Run("type PanelLogin/toggleUserAgreement false");
        Player.Run("click PanelLogin/btnBegin");
        Assert.Equal("请阅读用户协议", PanelManager.inst.GetPanel<PanelMessage>().textMessage.text);

        // The same click after ticking the agreement reaches PanelMain, and the account is also
        // stored in LocalData.
        Player.Run("type PanelLogin/toggleUserAgreement true");
        Player.Run("click PanelLogin/btnBegin");
        var main = PanelManager.inst.GetPanel<PanelMain>();
        Assert.Equal("alice", main.textName.text);
        Assert.Equal("0", main.textGold.text);
        Assert.Equal("alice", LocalData.Account);
    }

    [Fact]
    public void RefusedLoginsKeepOrReturnToTheLoginPart()
    {
        // An empty account, passed with false, leaves the login part showing and the server list
        // hidden.
        var login = Host.Login("", false);
        Assert.True(login.login.activeSelf);
        Assert.False(login.serverList.gameObject.activeSelf);

        login = Host.Login("carol", false);
        Assert.True(login.serverList.gameObject.activeSelf);
        // The game server forgets the token the login server issued.
        ((HashSet<string>)typeof(Server).GetField("_tokens", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        // With the token set cleared, picking server 0 sends the view back to the login part
        // instead of the game part.
        Player.Run("click PanelLogin/serverList/0");
        Assert.True(login.login.activeSelf);
        Assert.False(login.game.activeSelf);
    }

    [Fact]
    public void SdkLoginEntersTheFirstServerAsChannelAndUid()
    {
        Host.Start();
        // enableGM is false only while EnterState("Login") runs and is restored before the frames
        // advance.
        SingletonBehaviour<GameManager>.inst.enableGM = false;
        GameStateManager.inst.EnterState("Login");
        SingletonBehaviour<GameManager>.inst.enableGM = true;
        Player.Frames();
        Assert.True(PanelManager.inst.GetPanel<PanelLogin>().game.activeSelf);
        Assert.Equal("110001", ModelLogin.inst.account);
    }
}
