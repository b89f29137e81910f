using System;
using Framework;

public class ModelLogin : SingletonTemplate<ModelLogin>
{
    public string account;
    public event Action<int> onLogin;

    public ModelLogin()
    {
        SingletonBehaviour<NetworkManager>.inst.Register<LoginReply>(reply => onLogin?.Invoke(reply.Code));
    }

    /// <summary>
    /// Connects and sends the login; false when the server cannot be reached. The server answers
    /// with the player's data, then LoginReply.
    /// </summary>
    public bool EnterGameServer(string token, string account, GameServer server)
    {
        this.account = account;
        var network = SingletonBehaviour<NetworkManager>.inst;
        if (!network.Connect(server.Addr))
        {
            return false;
        }
        network.Send("Login", new LoginRequest { Token = token, Account = account });
        return true;
    }
}
