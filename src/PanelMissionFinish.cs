/*
 * Shows a finished mission, with param[0] as the Mission and param[1] as the hero config id, and
 * plays that hero's animation.
 */
using Framework.UI;
using UnityEngine;
using UnityEngine.UI;

public class PanelMissionFinish : UIPanel
{
    public AnimationPlayer anim;
    public Text textHeroName;
    public Text textMissionName;
    public Text textDesc;
    public Text textGold;

    public override void OnOpen(params object[] param)
    {
        base.OnOpen(param);
        var mission = param[0] as Mission;
        var heroConfig = HeroConfig.GetItem((int)param[1]);
        var missionConfig = MissionConfig.GetItem(mission.Id);

        anim.Play(heroConfig.anim);
        textHeroName.text = string.Format("由<color=#00ff00>{0}</color>完成", heroConfig.name);
        textMissionName.text = missionConfig.name;
        // The config description is a format string, and its {0} receives the mission's
        // TargetValue.
        textDesc.text = string.Format(missionConfig.desc, mission.TargetValue);
        textGold.text = mission.Gold.ToString();
    }
}
