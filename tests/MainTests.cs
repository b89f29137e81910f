/*
 * Feeds command names and JSON bodies straight into NetworkManager.Handle, then checks how the
 * main panel and the player, mail and guide models react.
 */
using Framework;
using Framework.UI;
using UnityEngine;
using Xunit;

public class MainTests
{
    /// <summary>
    /// Skips any connection: the command and JSON go directly to the singleton NetworkManager's
    /// handler as a received message.
    /// </summary>
    private static void Receive(string cmd, string data)
    {
        SingletonBehaviour<NetworkManager>.inst.Handle(cmd, data);
    }

    [Fact]
    public void ReceivingGoldUpdatesTextsAndRedPoint()
    {
        var main = Host.Begin("dave");
        Assert.Equal("200", main.textReceiveGold.text);
        Assert.True(main.goldRedPoint.activeSelf);
        Assert.Equal("0", main.textGold.text);

        // Clicking btnGold moves the pending 200 into textGold, zeroes textReceiveGold, hides the
        // red point and sets goldAnim to the coin state.
        Player.Run("click PanelMain/btnGold");
        Assert.Equal("coin", main.goldAnim.GetComponent<Animator>().state);
        Assert.Equal("200", main.textGold.text);
        Assert.Equal("0", main.textReceiveGold.text);
        Assert.False(main.goldRedPoint.activeSelf);
    }

    [Fact]
    public void ModelRulesBehindRedPointsAndGuide()
    {
        Host.Start();
        var player = ModelPlayer.inst;
        Receive("SignInData", "{\"TodaySigned\":true}");
        Assert.False(player.CanSignIn());
        // LeftDays 3 with TodayReceived false is claimable, while receiving it today or having
        // LeftDays 0 makes it unclaimable.
        Receive("MonthCardData", "{\"LeftDays\":3,\"TodayReceived\":false}");
        Assert.True(player.CanReceiveMonthCard());
        Receive("MonthCardData", "{\"LeftDays\":3,\"TodayReceived\":true}");
        Assert.False(player.CanReceiveMonthCard());
        Receive("MonthCardData", "{\"LeftDays\":0,\"TodayReceived\":false}");
        Assert.False(player.CanReceiveMonthCard());

        // A mail counts only with an unreceived reward, so an already received reward and a mail
        // without one both give false.
        Receive("MailData", "{\"Mails\":[{\"HasReward\":true,\"IsReceived\":true},{\"HasReward\":false}]}");
        Assert.False(ModelMail.inst.CanReceive());
        Receive("MailData", "{\"Mails\":[{\"HasReward\":true,\"IsReceived\":false}]}");
        Assert.True(ModelMail.inst.CanReceive());

        var finished = 0;
        ModelGuide.inst.onGuideFinished += () => finished++;
        Receive("GuideData", "{\"CurGuideId\":3}");
        Assert.True(ModelGuide.inst.IsInGuide());
        // The same finishing id arrives twice, but onGuideFinished fires once, so repeated data
        // must not raise the event again.
        Receive("GuideData", "{\"CurGuideId\":99999}");
        Receive("GuideData", "{\"CurGuideId\":99999}");
        Assert.False(ModelGuide.inst.IsInGuide());
        Assert.Equal(1, finished);

        // With no gold in the single building, C2SReceiveGold returns false and PanelNetHoldOn
        // stays closed.
        Receive("BuildingData", "{\"Buildings\":[{\"Gold\":0}]}");
        Assert.False(player.C2SReceiveGold());
        Assert.False(PanelManager.inst.IsOpen<PanelNetHoldOn>());
    }
}
