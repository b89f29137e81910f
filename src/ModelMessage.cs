/*
 * Shows the text in PanelMessage, which reads it as its first open parameter.
 */
using Framework;
using Framework.UI;

public class ModelMessage : SingletonTemplate<ModelMessage>
{
    public void ShowTopMessage(string text)
    {
        PanelManager.inst.OpenPanel<PanelMessage>(text);
    }
}
