using Framework;

public class ModelAdventure : SingletonTemplate<ModelAdventure>
{
    // null when the server sent none: no adventure is running.
    public AdventureInfo adventureInfo;

    public ModelAdventure()
    {
        SingletonBehaviour<NetworkManager>.inst.Register<AdventureInfo>(info => adventureInfo = info);
    }
}
