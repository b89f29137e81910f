/*
 * Keeps the latest MinerData and raises onDataUpdate after each replacement. C2SBuySlot only sends
 * the request, and the new slot count arrives later as MinerData.
 */
using System;
using Framework;

public class ModelMiner : SingletonTemplate<ModelMiner>
{
    public MinerData data;
    public event Action onDataUpdate;

    public ModelMiner()
    {
        SingletonBehaviour<NetworkManager>.inst.Register<MinerData>(minerData =>
        {
            data = minerData;
            onDataUpdate?.Invoke();
        });
    }

    public void C2SBuySlot()
    {
        SingletonBehaviour<NetworkManager>.inst.Send("BuyMinerSlot", null);
    }
}
