using Framework.UI;
using UnityEngine.UI;

/// <summary>
/// The top message shown by ModelMessage, above the normal and popup layers.
/// </summary>
public class PanelMessage : UIPanel
{
    public Text textMessage;

    protected override void Awake()
    {
        base.Awake();
        layer = PanelManager.EPanelLayer.Message;
    }

    public override void OnOpen(params object[] param)
    {
        base.OnOpen(param);
        textMessage.text = (string)param[0];
    }
}
