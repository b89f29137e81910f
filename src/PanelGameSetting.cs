/*
 * A UIPanel whose only addition is SettingType, which has the single value Main.
 */
using Framework.UI;

public class PanelGameSetting : UIPanel
{
    public enum SettingType
    {
        Main,
    }
}
