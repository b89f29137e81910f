/*
 * Shows the previous and new ladder rank from two int open parameters; a rank of 0 is displayed as
 * "500+".
 */
using Framework.UI;
using UnityEngine;
using UnityEngine.UI;

public class PanelLadderUpgrade : UIPanel
{
    public Text textLast;
    public Text textNow;

    public override void OnOpen(params object[] param)
    {
        base.OnOpen(param);

        int lastRank = (int)param[0];
        int nowRank = (int)param[1];
        textLast.text = lastRank == 0 ? "500+" : lastRank.ToString();
        textNow.text = nowRank == 0 ? "500+" : nowRank.ToString();
    }
}
