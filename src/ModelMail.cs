/*
 * Holds the player's mails from three messages of the same shape. MailData only replaces the list,
 * while DeleteAllMail and ReceivedAllMail also raise their events after the replacement, so
 * listeners read the new data.
 */
using System;
using Framework;

public class ModelMail : SingletonTemplate<ModelMail>
{
    public MailData data;
    public event Action onDeleteAllMail;
    public event Action onReceivedAllMail;

    public ModelMail()
    {
        var network = SingletonBehaviour<NetworkManager>.inst;
        network.Register<MailData>(mailData => data = mailData);
        network.Register<DeleteAllMail>(mailData =>
        {
            data = mailData;
            onDeleteAllMail?.Invoke();
        });
        network.Register<ReceivedAllMail>(mailData =>
        {
            data = mailData;
            onReceivedAllMail?.Invoke();
        });
    }

    /// <summary>
    /// True when a mail holds a reward not yet received.
    /// </summary>
    public bool CanReceive()
    {
        // Needs data with a non-null Mails list; an empty list gives false.
        return data.Mails.Exists(mail => mail.HasReward && !mail.IsReceived);
    }
}
