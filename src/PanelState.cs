using System;
using Framework;
using Framework.UI;

/// <summary>
/// A state that shows one screen: entering closes every panel and opens its panel with fixed
/// params. A state without a panel type only closes the panels.
/// </summary>
public class PanelState : IFSMState
{
    private readonly Type _panelType;
    private readonly object[] _param;

    public string Name { get; }

    public PanelState(string name, Type panelType, params object[] param)
    {
        Name = name;
        _panelType = panelType;
        _param = param;
    }

    public bool TryEnter(params object[] param)
    {
        return true;
    }

    public void OnEnter(params object[] param)
    {
        PanelManager.inst.CloseAll();
        if (_panelType != null)
        {
            PanelManager.inst.OpenPanel(_panelType, _param);
        }
    }

    public void OnExit()
    {
    }

    public void Update()
    {
    }
}
