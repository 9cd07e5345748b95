// Stand-in for the game's servers (login, game and fight server alike), not a rebuild: listens on
// 127.0.0.1:<port>, speaks the game's framing (MyNet.Packet, bodies by MyNet.BodyCodec and the route
// file), prints each request and answers from the replies file. No game rules, no data of its own.
//   dotnet run --project stubs/GameServer -- <port> <replies.json>
// replies.json: { "<route>": { "reply": <body> }              the reply to each request of the route
//                 "<route>": { "replies": [<body>, <body>] }  used in turn; the last one then repeats
//                 "<route>": { "reply": ..., "pushes": [ { "route": "<route>", "body": <body> } ] } }
// In a reply or push, a string "$name" becomes the request's field name (with its JSON type);
// "$name" inside a longer string is replaced by the field's text. A route with no entry gets no reply.
// Standard input: "push <route> <json>" sends a push to every connected client; "drop" closes every
// connection (a lost connection, as the client sees it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using MyNet;

static class GameServer
{
    class Client
    {
        public int Id;
        public TcpClient Tcp;
        public NetworkStream Stream;
        public readonly object SendLock = new object();
    }

    static readonly object s_lock = new object();    // TransferProtocol, turn counters, client list
    static readonly List<Client> s_clients = new List<Client>();
    static readonly Dictionary<string, int> s_turns = new Dictionary<string, int>();
    static JsonObject s_replies;
    static int s_nextClient;

    static readonly JsonSerializerOptions s_writeOptions = new JsonSerializerOptions
    {
        Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    static readonly JsonDocumentOptions s_jsonOptions = new JsonDocumentOptions
    {
        CommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true,
    };

    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: GameServer <port> <replies.json>");
            return 2;
        }
        int port = int.Parse(args[0]);
        s_replies = JsonNode.Parse(File.ReadAllText(args[1]), null, s_jsonOptions).AsObject();
        BodyCodec.RouteCode(string.Empty);    // loads the route file now
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Print("listening on " + listener.LocalEndpoint + ", replies from " + args[1]);
        Thread accept = new Thread(() => AcceptLoop(listener));
        accept.IsBackground = true;
        accept.Start();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line.Trim());
        }
        Thread.Sleep(Timeout.Infinite);    // standard input closed: keep serving
        return 0;
    }

    static void Print(string text)
    {
        lock (Console.Out)
        {
            Console.WriteLine(text);
        }
    }

    static void Command(string line)
    {
        if (line.Length == 0)
        {
            return;
        }
        string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts[0] == "drop")
        {
            lock (s_lock)
            {
                foreach (Client client in s_clients)
                {
                    client.Tcp.Close();
                }
            }
            Print("dropped every connection");
            return;
        }
        if (parts[0] != "push" || parts.Length < 2)
        {
            Print("commands: push <route> <json> | drop");
            return;
        }
        JsonNode body;
        try
        {
            body = parts.Length > 2 ? JsonNode.Parse(parts[2], null, s_jsonOptions) : new JsonObject();
        }
        catch (JsonException e)
        {
            Print("bad json: " + e.Message);
            return;
        }
        Client[] clients;
        lock (s_lock)
        {
            clients = s_clients.ToArray();
        }
        if (clients.Length == 0)
        {
            Print("no client connected");
        }
        foreach (Client client in clients)
        {
            Send(client, Packet.Push, 0, parts[1], body);
        }
    }

    static void AcceptLoop(TcpListener listener)
    {
        while (true)
        {
            TcpClient tcp = listener.AcceptTcpClient();
            tcp.NoDelay = true;
            Client client = new Client { Tcp = tcp, Stream = tcp.GetStream() };
            lock (s_lock)
            {
                client.Id = ++s_nextClient;
                s_clients.Add(client);
            }
            Print("[" + client.Id + "] connected");
            Thread thread = new Thread(() => ReceiveLoop(client));
            thread.IsBackground = true;
            thread.Start();
        }
    }

    static void ReceiveLoop(Client client)
    {
        try
        {
            Packet packet;
            while ((packet = Packet.Read(client.Stream)) != null)
            {
                if (packet.Type == Packet.Request)
                {
                    OnRequest(client, packet);
                }
            }
        }
        catch (Exception e)
        {
            Print("[" + client.Id + "] " + e.Message);
        }
        lock (s_lock)
        {
            s_clients.Remove(client);
        }
        client.Tcp.Close();
        Print("[" + client.Id + "] disconnected");
    }

    static void OnRequest(Client client, Packet packet)
    {
        string route;
        string text;
        lock (s_lock)
        {
            route = BodyCodec.RouteName(packet.Route);
            if (packet.Body.Length > 0 && BodyCodec.HasSchema(packet.Route, true))
            {
                text = BodyCodec.Decode(packet.Route, packet.Body, true).ToString();
            }
            else
            {
                text = packet.Body.Length > 0 ? Encoding.UTF8.GetString(packet.Body) : "null";
            }
        }
        if (route.Length == 0)
        {
            Print("[" + client.Id + "] request with unknown route code " + packet.Route + ": no reply");
            return;
        }
        Print("[" + client.Id + "] <- " + route + " " + text);

        JsonObject entry = s_replies[route] as JsonObject;
        if (entry == null)
        {
            Print("[" + client.Id + "]    no entry for " + route + " in the replies file: no reply");
            return;
        }
        JsonObject request = null;
        try
        {
            request = JsonNode.Parse(text) as JsonObject;
        }
        catch (JsonException)
        {
        }

        JsonNode reply = null;
        if (entry.ContainsKey("replies"))
        {
            JsonArray list = entry["replies"].AsArray();
            int turn;
            lock (s_lock)
            {
                s_turns.TryGetValue(route, out turn);
                s_turns[route] = turn + 1;
            }
            if (list.Count > 0)
            {
                reply = list[Math.Min(turn, list.Count - 1)];
            }
        }
        else if (entry.ContainsKey("reply"))
        {
            reply = entry["reply"];
        }
        if (reply != null || entry.ContainsKey("reply"))
        {
            Send(client, Packet.Response, packet.Id, route, Fill(reply, request));
        }
        else
        {
            Print("[" + client.Id + "]    the entry for " + route + " has no \"reply\" or \"replies\": no reply");
        }

        JsonArray pushes = entry["pushes"] as JsonArray;
        if (pushes != null)
        {
            foreach (JsonNode push in pushes)
            {
                Send(client, Packet.Push, 0, (string)push["route"], Fill(push["body"], request));
            }
        }
    }

    // "$name" taken from the request
    static JsonNode Fill(JsonNode node, JsonObject request)
    {
        if (node == null)
        {
            return null;
        }
        if (node is JsonObject obj)
        {
            JsonObject copy = new JsonObject();
            foreach (KeyValuePair<string, JsonNode> kv in obj)
            {
                copy[kv.Key] = Fill(kv.Value, request);
            }
            return copy;
        }
        if (node is JsonArray arr)
        {
            JsonArray copy = new JsonArray();
            foreach (JsonNode item in arr)
            {
                copy.Add(Fill(item, request));
            }
            return copy;
        }
        string s;
        if (request == null || !node.AsValue().TryGetValue(out s) || s.IndexOf('$') < 0)
        {
            return node.DeepClone();
        }
        if (s.StartsWith("$") && request.ContainsKey(s.Substring(1)))
        {
            JsonNode field = request[s.Substring(1)];
            return field == null ? null : field.DeepClone();
        }
        return JsonValue.Create(Regex.Replace(s, @"\$([A-Za-z_][A-Za-z0-9_]*)", m =>
        {
            if (!request.ContainsKey(m.Groups[1].Value))
            {
                return m.Value;
            }
            JsonNode field = request[m.Groups[1].Value];
            if (field == null)
            {
                return "null";
            }
            string str;
            return field is JsonValue value && value.TryGetValue(out str) ? str : field.ToJsonString(s_writeOptions);
        }));
    }

    static void Send(Client client, byte type, int id, string route, JsonNode body)
    {
        string text = body == null ? "null" : body.ToJsonString(s_writeOptions);
        byte[] bytes;
        int code;
        lock (s_lock)
        {
            code = BodyCodec.RouteCode(route);
            if (code < 0)
            {
                Print("[" + client.Id + "]    route not in the route file: " + route);
                return;
            }
            if (BodyCodec.HasSchema(code, false))
            {
                try
                {
                    bytes = BodyCodec.Encode(code, new JSONObject(text), false);
                }
                catch (Exception e)
                {
                    Print("[" + client.Id + "]    " + route + " " + text + " does not fit the route file's schema: " + e.Message);
                    return;
                }
            }
            else
            {
                bytes = body == null ? new byte[0] : Encoding.UTF8.GetBytes(text);
            }
        }
        Print("[" + client.Id + "] -> " + (type == Packet.Push ? "push " : "reply ") + route + " " + text);
        try
        {
            lock (client.SendLock)
            {
                new Packet(type, id, code, bytes).Write(client.Stream);
            }
        }
        catch (Exception e)
        {
            Print("[" + client.Id + "]    send failed: " + e.Message);
        }
    }
}
