// Stand-in for the game's leaderboard and user server: in memory, HTTP on 127.0.0.1 at the port
// it is given. It registers users, keeps each user's score per package and mode, answers the list
// (best first, id and score alternating, each in double quotes) and a user's rank ("0" when absent).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace RankServer
{
    public class Server
    {
        const int ListLength = 50;
        readonly HttpListener listener = new HttpListener();
        readonly HashSet<string> users = new HashSet<string>();
        readonly Dictionary<(string package, string model), Dictionary<string, double>> scores = new Dictionary<(string, string), Dictionary<string, double>>();

        public Server(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            Server server = new Server(int.Parse(args[0]));
            server.Start();
            Console.WriteLine("rank server on http://127.0.0.1:" + args[0] + "/");
            Task.Delay(-1).Wait();
        }

        public void Start()
        {
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    Answer(context);
                }
            });
        }

        public void Stop()
        {
            listener.Close();
        }

        void Answer(HttpListenerContext context)
        {
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            JsonNode reply;
            lock (users) reply = Handle(context.Request.Url.AbsolutePath, JsonNode.Parse(body == string.Empty ? "{}" : body));
            context.Response.StatusCode = reply == null ? 404 : 200;
            byte[] bytes = Encoding.UTF8.GetBytes(reply == null ? "{}" : reply.ToJsonString());
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        JsonNode Handle(string path, JsonNode request)
        {
            string package = (string)request["packageName"] ?? string.Empty;
            string model = (string)request["model"] ?? string.Empty;
            string userId = (string)request["userId"] ?? string.Empty;
            if (!scores.TryGetValue((package, model), out Dictionary<string, double> board))
                scores[(package, model)] = board = new Dictionary<string, double>();
            List<KeyValuePair<string, double>> ranked = board.OrderByDescending(s => s.Value).ToList();

            if (path == "/user/v1/add_or_update_user")
            {
                if (!users.Contains(userId)) users.Add(userId = Guid.NewGuid().ToString("N"));
                return new JsonObject { ["status"] = 0, ["message"] = "ok", ["_id"] = userId };
            }
            if (path == "/rank/v1/add_or_update_rank_score")
            {
                if (!double.TryParse((string)request["score"], NumberStyles.Float, CultureInfo.InvariantCulture, out double score) || userId == string.Empty)
                    return new JsonObject { ["status"] = 1, ["message"] = "bad user or score" };
                board[userId] = score;
                return new JsonObject { ["status"] = 0, ["message"] = "ok" };
            }
            if (path == "/rank/v1/get_rank_list")
            {
                JsonArray list = new JsonArray();
                foreach (KeyValuePair<string, double> s in ranked.Take(ListLength))
                {
                    list.Add("\"" + s.Key + "\"");
                    list.Add("\"" + s.Value.ToString(CultureInfo.InvariantCulture) + "\"");
                }
                return new JsonObject { ["status"] = 0, ["message"] = "ok", ["RankListArray"] = list };
            }
            if (path == "/rank/v1/get_rank")
            {
                int rank = ranked.FindIndex(s => s.Key == userId) + 1;
                return new JsonObject { ["status"] = 0, ["message"] = "ok", ["rank"] = rank.ToString() };
            }
            return null;
        }
    }
}
