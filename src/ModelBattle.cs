using Framework;

public class ModelBattle : SingletonTemplate<ModelBattle>
{
    // null when the server sent none: no battle is running.
    public BattleInfo battleInfo;

    public ModelBattle()
    {
        SingletonBehaviour<NetworkManager>.inst.Register<BattleInfo>(info => battleInfo = info);
    }
}
