/*
 * Declares the payloads carried as JSON in NetworkManager's messages, each routed to a handler by
 * its class name. JsonUtility reads only public fields of [Serializable] classes, so the fields
 * must stay public and the attributes must stay in place.
 */
using System;
using System.Collections.Generic;

// The messages between the game and its servers; a message's name is its class name.

[Serializable]
public class GameServer
{
    /// <summary>
    /// Addr is host:port, because NetworkManager.Connect splits it at the colon.
    /// </summary>
    public string ServerName;
    public string Addr;
}

[Serializable]
public class LoginRequest
{
    public string Token;
    public string Account;
}

[Serializable]
public class LoginReply
{
    /// <summary>
    /// ModelLogin passes this unchanged to its onLogin listeners.
    /// </summary>
    public int Code;
}

[Serializable]
public class PlayerInfo
{
    public string Name;
    public int Diamond;
    public int Gold;
    public int ResurgenceMedicine;
    public int ArenaTickets;
}

[Serializable]
public class Building
{
    public int Id;
    /// <summary>
    /// Gold waiting in this building; ModelPlayer.GetBuildingGold sums it over all buildings.
    /// </summary>
    public int Gold;
}

[Serializable]
public class BuildingData
{
    public List<Building> Buildings;
}

[Serializable]
public class GuideData
{
    /// <summary>
    /// ModelGuide.FINISHED_GUIDE_ID here means the guide is done.
    /// </summary>
    public int CurGuideId;
}

[Serializable]
public class SignInData
{
    public bool TodaySigned;
}

[Serializable]
public class MonthCardData
{
    /// <summary>
    /// ModelPlayer.CanReceiveMonthCard needs this above zero and TodayReceived false.
    /// </summary>
    public int LeftDays;
    public bool TodayReceived;
}

[Serializable]
public class Mail
{
    public int Id;
    public bool HasReward;
    public bool IsReceived;
}

[Serializable]
public class MailData
{
    public List<Mail> Mails;
}

/// <summary>
/// Has the same shape as MailData; the separate class name routes it to ModelMail's handler that
/// raises onDeleteAllMail.
/// </summary>
[Serializable]
public class DeleteAllMail : MailData
{
}

/// <summary>
/// Has the same shape as MailData; the separate name routes it to the handler that raises
/// onReceivedAllMail.
/// </summary>
[Serializable]
public class ReceivedAllMail : MailData
{
}

[Serializable]
public class AdventureInfo
{
    public bool IsPause;
    public bool IsTask;
}

[Serializable]
public class TaskData
{
    public List<AdventureInfo> TaskAdventures;
}

/// <summary>
/// Has no fields; ModelBattle stores only the object that arrived.
/// </summary>
[Serializable]
public class BattleInfo
{
}

[Serializable]
public class MinerData
{
    public int SlotCount;
}

[Serializable]
public class Mission
{
    public int Id;
    public int TargetValue;
    public int Gold;
}

[Serializable]
public class LadderDailyReward
{
    public int Rank;
    public int Coin;
}

[Serializable]
public class LadderMonthReward
{
    public int Rank;
    public int Id;
}
