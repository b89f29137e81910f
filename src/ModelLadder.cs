/*
 * Sends the daily and monthly ladder reward claims with null data; the reply arrives as an
 * ordinary message.
 */
using Framework;

public class ModelLadder : SingletonTemplate<ModelLadder>
{
    public void C2SReceiveLadderDaily()
    {
        SingletonBehaviour<NetworkManager>.inst.Send("ReceiveLadderDaily", null);
    }

    public void C2SReceiveLadderMonth()
    {
        SingletonBehaviour<NetworkManager>.inst.Send("ReceiveLadderMonth", null);
    }
}
