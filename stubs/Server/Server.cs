// Stand-in for the game's login server (HTTP POST /login) and game server (TCP, one JSON message
// a line, {"cmd":NAME,"data":JSON-TEXT}): not the real servers. Players live in memory; a new
// account starts from data.json's "Player", each part of it sent as the message of its name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class Server
{
    private static readonly JObject _data = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
    private static readonly Dictionary<string, JObject> _players = new Dictionary<string, JObject>();
    private static readonly HashSet<string> _tokens = new HashSet<string>();

    public static void Main()
    {
        Start();
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>
    /// Listens on the login address that Resources/server.json sets and on the first game
    /// server's address in data.json.
    /// </summary>
    public static void Start()
    {
        var setting = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets/Resources/server.json")));
        var http = new HttpListener();
        http.Prefixes.Add($"http://{setting["ServerAddr"]}/");
        http.Start();
        new Thread(() =>
        {
            while (true)
            {
                Login(http.GetContext());
            }
        }) { IsBackground = true }.Start();

        var addr = ((string)_data["Servers"][0]["Addr"]).Split(':');
        var tcp = new TcpListener(IPAddress.Parse(addr[0]), int.Parse(addr[1]));
        tcp.Start();
        new Thread(() =>
        {
            while (true)
            {
                var client = tcp.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
        Console.WriteLine($"login server http://{setting["ServerAddr"]}/login, game server {string.Join(":", addr)}");
    }

    /// <summary>
    /// Takes the form account, isSDK, token, channel; an empty account gets 400. Answers with the
    /// server list and a new token.
    /// </summary>
    private static void Login(HttpListenerContext context)
    {
        var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
        Console.WriteLine($"login account={form["account"]} isSDK={form["isSDK"]} token={form["token"]} channel={form["channel"]}");
        var response = context.Response;
        if (string.IsNullOrEmpty(form["account"]))
        {
            response.StatusCode = 400;
        }
        else
        {
            var token = Guid.NewGuid().ToString("N");
            lock (_tokens)
            {
                _tokens.Add(token);
            }
            var body = Encoding.UTF8.GetBytes(new JObject { ["Servers"] = _data["Servers"], ["Token"] = token }.ToString());
            response.OutputStream.Write(body);
        }
        response.Close();
    }

    private static void Serve(TcpClient client)
    {
        var reader = new StreamReader(client.GetStream());
        var writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
        JObject player = null;
        void Send(string cmd, JToken data)
        {
            writer.WriteLine(new JObject { ["cmd"] = cmd, ["data"] = data.ToString(Formatting.None) }.ToString(Formatting.None));
        }

        string line;
        while ((line = ReadLine(reader)) != null)
        {
            var message = JObject.Parse(line);
            var cmd = (string)message["cmd"];
            var data = JToken.Parse((string)message["data"]);
            Console.WriteLine($"{cmd} {data.ToString(Formatting.None)}");
            lock (_players)
            {
                switch (cmd)
                {
                    case "Login":
                        bool issued;
                        lock (_tokens)
                        {
                            issued = _tokens.Contains((string)data["Token"]);
                        }
                        if (!issued)
                        {
                            Send("LoginReply", new JObject { ["Code"] = 1 });
                            break;
                        }
                        var account = (string)data["Account"];
                        if (!_players.TryGetValue(account, out player))
                        {
                            player = (JObject)_data["Player"].DeepClone();
                            player["PlayerInfo"]["Name"] = account;
                            _players[account] = player;
                        }
                        foreach (var part in player.Properties())
                        {
                            Send(part.Name, part.Value);
                        }
                        Send("LoginReply", new JObject { ["Code"] = 0 });
                        break;
                    case "ReceiveGold":
                        var buildings = player["BuildingData"]["Buildings"];
                        player["PlayerInfo"]["Gold"] = (int)player["PlayerInfo"]["Gold"] + buildings.Sum(b => (int)b["Gold"]);
                        foreach (var building in buildings)
                        {
                            building["Gold"] = 0;
                        }
                        Send("BuildingData", player["BuildingData"]);
                        Send("PlayerInfo", player["PlayerInfo"]);
                        break;
                    case "BuyMinerSlot":
                        player["MinerData"]["SlotCount"] = (int)player["MinerData"]["SlotCount"] + 1;
                        Send("MinerData", player["MinerData"]);
                        break;
                    case "ReceiveLadderDaily":
                    case "ReceiveLadderMonth":
                        // No ladder data is kept here: the receipt is answered with the player's info.
                        Send("PlayerInfo", player["PlayerInfo"]);
                        break;
                }
            }
        }
    }

    // A client that goes away ends its connection like a closed one.
    private static string ReadLine(StreamReader reader)
    {
        try
        {
            return reader.ReadLine();
        }
        catch (IOException)
        {
            return null;
        }
    }
}
