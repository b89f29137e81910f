/*
 * Announces an unlocked hero from the config id in param[0] with its name, animation and a sound;
 * an unknown id closes the panel without any of these.
 */
using Framework;
using Framework.UI;
using UnityEngine;
using UnityEngine.UI;

public class PanelNewHero : UIPanel
{
    public Text textName;
    public AnimationPlayer anim;

    public override void OnOpen(params object[] param)
    {
        base.OnOpen(param);
        var config = HeroConfig.GetItem((int)param[0]);
        if (config == null)
        {
            OnClose();
            return;
        }
        textName.text = config.name;
        anim.Play(config.anim);
        SingletonBehaviour<AudioManager>.inst.Play("hero_unlock");
    }
}
