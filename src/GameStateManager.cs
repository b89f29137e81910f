using System.Collections.Generic;
using Framework;

/// <summary>
/// Holds the states by name; a state is entered only when its TryEnter agrees, and the current
/// state's Update runs every frame.
/// </summary>
public class GameStateManager : SingletonTemplate<GameStateManager>
{
    private readonly Dictionary<string, IFSMState> _states = new Dictionary<string, IFSMState>();
    private IFSMState _current;

    public void AddState(IFSMState state)
    {
        _states.Add(state.Name, state);
    }

    public void EnterState(string name)
    {
        var state = _states[name];
        if (!state.TryEnter())
        {
            return;
        }
        _current?.OnExit();
        _current = state;
        state.OnEnter();
    }

    public void Update()
    {
        _current?.Update();
    }
}
