/*
 * Models register one handler per message class. Connect opens the socket and starts a reader that
 * only parses lines into a concurrent queue. Update drains that queue on the main thread, so
 * handlers and panels are touched only there. Send writes at once and opens the hold-on panel, and
 * Handle closes it on any incoming message.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Framework;
using Framework.UI;
using UnityEngine;

/// <summary>
/// The game server connection: one JSON message a line, {"cmd":NAME,"data":JSON-TEXT}. Lines are
/// read on a thread and handled in Update; a request shows PanelNetHoldOn until the next message.
/// </summary>
public class NetworkManager : SingletonBehaviour<NetworkManager>
{
    /// <summary>
    /// data holds the payload as JSON text inside the JSON line, so the payload is serialized
    /// twice.
    /// </summary>
    [Serializable]
    private class Message
    {
        public string cmd;
        public string data;
    }

    private TcpClient _client;
    private StreamWriter _writer;
    /// <summary>
    /// Filled by the reader thread and drained by Update; the concurrent queue lets both sides use
    /// it.
    /// </summary>
    private readonly ConcurrentQueue<Message> _messages = new ConcurrentQueue<Message>();
    private readonly Dictionary<string, Action<string>> _handlers = new Dictionary<string, Action<string>>();

    /// <summary>
    /// Handles the message named after T.
    /// </summary>
    public void Register<T>(Action<T> handler)
    {
        // A later registration for the same type replaces the earlier one, because the indexer
        // overwrites.
        _handlers[typeof(T).Name] = data => handler(JsonUtility.FromJson<T>(data));
    }

    public bool Connect(string addr)
    {
        // Closes any earlier connection first, so only one is open at a time.
        Disconnect();
        var parts = addr.Split(':');
        try
        {
            _client = new TcpClient(parts[0], int.Parse(parts[1]));
        }
        catch (SocketException e)
        {
            Debug.LogErrorFormat("connect {0} error {1}", addr, e.Message);
            return false;
        }
        var stream = _client.GetStream();
        // AutoFlush sends each WriteLine to the socket at once instead of leaving it in the
        // buffer.
        _writer = new StreamWriter(stream) { AutoFlush = true };
        var reader = new StreamReader(stream);
        // A background thread does not keep the process alive.
        new Thread(() => Receive(reader)) { IsBackground = true }.Start();
        return true;
    }

    private void Receive(StreamReader reader)
    {
        try
        {
            string line;
            // ReadLine returns null when the server closes the connection, which ends the loop.
            while ((line = reader.ReadLine()) != null)
            {
                // Only enqueues, so no game code runs off the main thread.
                _messages.Enqueue(JsonUtility.FromJson<Message>(line));
            }
        }
        catch (Exception)
        {
            // Disconnect closed the stream.
        }
    }

    /// <summary>
    /// Requires a successful Connect; _writer is null before one and after Disconnect.
    /// </summary>
    public void Send(string cmd, object data)
    {
        var message = new Message { cmd = cmd, data = JsonUtility.ToJson(data) };
        _writer.WriteLine(JsonUtility.ToJson(message));
        // Stays open until the next incoming message, whichever it is.
        PanelManager.inst.OpenPanel<PanelNetHoldOn>();
    }

    public void Disconnect()
    {
        _client?.Close();
        _client = null;
        _writer = null;
    }

    private void Update()
    {
        // Handles every message queued since the last frame, in arrival order.
        while (_messages.TryDequeue(out var message))
        {
            Handle(message.cmd, message.data);
        }
    }

    internal void Handle(string cmd, string data)
    {
        // Closes the hold-on panel for any message, including one that has no handler.
        PanelManager.inst.ClosePanel<PanelNetHoldOn>();
        // Messages with unregistered names are dropped without notice.
        if (_handlers.TryGetValue(cmd, out var handler))
        {
            handler(data);
        }
    }
}
