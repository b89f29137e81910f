/*
 * Stores the player's info, buildings, sign-in and month-card data as the server sends them. Each
 * handler replaces its field before raising its events, so listeners read the new values. The
 * reward checks read from those fields.
 */
using System;
using System.Linq;
using Framework;

public class ModelPlayer : SingletonTemplate<ModelPlayer>
{
    public PlayerInfo info;
    public BuildingData buildingData;
    public SignInData signInData;
    public MonthCardData monthCardData;

    public event Action onCoinUpdate;
    public event Action onNameChange;
    public event Action onBuildingUpdate;
    public event Action onSignInUpdate;
    public event Action onMonthCardUpdate;

    public ModelPlayer()
    {
        var network = SingletonBehaviour<NetworkManager>.inst;
        // One PlayerInfo raises both the coin and the name events, since it replaces the whole
        // record and either may have changed.
        network.Register<PlayerInfo>(data =>
        {
            info = data;
            onCoinUpdate?.Invoke();
            onNameChange?.Invoke();
        });
        network.Register<BuildingData>(data =>
        {
            buildingData = data;
            onBuildingUpdate?.Invoke();
        });
        network.Register<SignInData>(data =>
        {
            signInData = data;
            onSignInUpdate?.Invoke();
        });
        network.Register<MonthCardData>(data =>
        {
            monthCardData = data;
            onMonthCardUpdate?.Invoke();
        });
    }

    /// <summary>
    /// Asks the server to move the buildings' gold into the player's; false, and nothing sent,
    /// when no gold waits.
    /// </summary>
    public bool C2SReceiveGold()
    {
        // Checked locally so that no request, and no hold-on panel, goes out when nothing waits;
        // buildingData must already have arrived.
        if (GetBuildingGold() == 0)
        {
            return false;
        }
        SingletonBehaviour<NetworkManager>.inst.Send("ReceiveGold", null);
        return true;
    }

    public int GetBuildingGold()
    {
        // Example: buildings holding 5, 0 and 7 gold give 12; an empty list gives 0.
        return buildingData.Buildings.Sum(building => building.Gold);
    }

    public bool CanSignIn()
    {
        // Requires signInData from the server; it is null until that arrives.
        return !signInData.TodaySigned;
    }

    public bool CanReceiveMonthCard()
    {
        // Example: LeftDays 3 with TodayReceived false gives true; LeftDays 0 gives false whatever
        // TodayReceived is.
        return monthCardData.LeftDays > 0 && !monthCardData.TodayReceived;
    }
}
