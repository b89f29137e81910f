/*
 * Opens single panels with Player.Run "open" commands, some with a typed JSON argument and an
 * extra number. It then checks the texts, sprites, animator states and colours the panels show. It
 * also checks that confirm buttons or an unknown id close them.
 */
using Framework.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests
{
    [Fact]
    public void LadderMonthRewardShowsEachSlotAndConfirmCloses()
    {
        Host.Begin("erin");
        // The argument is a type name, a colon and JSON, so the panel receives a LadderMonthReward
        // with Rank 7 and Id 1.
        Player.Run("open PanelLadderRewardReceive LadderMonthReward:{\"Rank\":7,\"Id\":1}");
        var panel = PanelManager.inst.GetPanel<PanelLadderRewardReceive>();
        Assert.True(panel.month.activeSelf);
        Assert.False(panel.daily.activeSelf);
        Assert.Equal("7", panel.textRank.text);
        // These are the expected slots in list order 0 to 2, with sprite names and amounts paired
        // by index.
        var sprites = new[] { "tiantiHZ", "108", "102" };
        var amounts = new[] { "3", "500", "20" };
        for (int i = 0; i < 3; i++)
        {
            var item = panel.list.transform.Find(i.ToString()).gameObject;
            Assert.Equal(sprites[i], item.GetComponent<Image>().sprite.name);
            Assert.Equal(amounts[i], item.GetComponentInChildren<Text>().text);
        }
        Player.Run("click PanelLadderRewardReceive/btnConfirm");
        Assert.False(PanelManager.inst.IsOpen<PanelLadderRewardReceive>());
    }

    [Fact]
    public void MinerSlotCostColourAndCloseOnNewData()
    {
        Host.Begin("frank");
        Player.Run("open PanelMinerSlotBuy");
        var panel = PanelManager.inst.GetPanel<PanelMinerSlotBuy>();
        Assert.Equal("100", panel.textCost.text);
        // The 100 cost shows in red for this new player.
        Assert.Equal(Color.red, panel.textCost.color);

        // Confirming still buys the slot: SlotCount becomes 2 and the panel closes.
        Player.Run("click PanelMinerSlotBuy/btnConfirm");
        Assert.False(PanelManager.inst.IsOpen<PanelMinerSlotBuy>());
        Assert.Equal(2, ModelMiner.inst.data.SlotCount);
    }

    [Fact]
    public void MissionFinishShowsHeroMissionAndGold()
    {
        Host.Start();
        // The mission JSON is followed by hero id 1001, and TargetValue 5 and Gold 30 reappear in
        // textDesc and textGold.
        Player.Run("open PanelMissionFinish Mission:{\"Id\":1,\"TargetValue\":5,\"Gold\":30} 1001");
        var panel = PanelManager.inst.GetPanel<PanelMissionFinish>();
        Assert.Equal("knight_idle", panel.anim.GetComponent<Animator>().state);
        Assert.Equal("由<color=#00ff00>骑士</color>完成", panel.textHeroName.text);
        Assert.Equal("清理矿洞", panel.textMissionName.text);
        Assert.Equal("击败5个敌人,获得金币", panel.textDesc.text);
        Assert.Equal("30", panel.textGold.text);
    }

    [Fact]
    public void UnknownHeroClosesNewHeroPanel()
    {
        Host.Start();
        // Hero id 9999 is unknown, so the panel does not stay open.
        Player.Run("open PanelNewHero 9999");
        Assert.False(PanelManager.inst.IsOpen<PanelNewHero>());
    }
}
