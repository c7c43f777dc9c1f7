// Stand-in for the game-info server (get_game.php): a small HTTP server on 127.0.0.1 that answers
// GET /games/get_game.php?game_name=NAME with the stored record games/NAME.json next to the
// running assembly, and 404 for an unknown game or path.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
    public class GameInfoServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public string BaseUrl { get; }

        private GameInfoServer(int port)
        {
            BaseUrl = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            Task.Run(Serve);
        }

        public static GameInfoServer Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return new GameInfoServer(port);
        }

        private async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; } // stopped
                Answer(context);
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            string name = context.Request.QueryString["game_name"];
            string file = name == null || Path.GetFileName(name) != name ? null
                : Path.Combine(AppContext.BaseDirectory, "games", name + ".json");
            bool found = context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == "/games/get_game.php"
                && file != null && File.Exists(file);
            byte[] body = found ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("not found");
            context.Response.StatusCode = found ? 200 : 404;
            context.Response.ContentType = found ? "application/json" : "text/plain";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        public void Dispose() => listener.Close();
    }
}
