// Replaces the promo-code server (rewards/check.php) that PromoCodeReaderView asks: a small HTTP server on this
// machine's loopback address and a free port, with the codes and their rewards from codes.tsv.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace RewardsServer
{
    public class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, string> replies = new Dictionary<string, string>();

        public string BaseAddress { get; }

        public Server()
        {
            foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "codes.tsv")))
            {
                var f = line.Split('\t');
                if (!line.StartsWith("#") && f.Length == 4)
                    replies[f[0]] = "{\"result\":true,\"error\":0,\"pb\":" + f[1] + ",\"gold\":" + f[2] + ",\"exp\":" + f[3] + "}";
            }
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            BaseAddress = "http://" + IPAddress.Loopback + ":" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add(BaseAddress + "/");
            listener.Start();
            Task.Run(Serve);
        }

        // GET /rewards/check.php?code=... answers the JSON that the game reads: result, error, pb, gold, exp.
        async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                string reply = "";
                if (context.Request.Url.AbsolutePath != "/rewards/check.php")
                    context.Response.StatusCode = 404;
                else if (!replies.TryGetValue(context.Request.QueryString["code"] ?? "", out reply))
                    reply = "{\"result\":false,\"error\":1,\"pb\":0,\"gold\":0,\"exp\":0}";
                var body = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose() => listener.Close();

        public static void Main()
        {
            using (var server = new Server())
            {
                Console.WriteLine("Rewards server at " + server.BaseAddress + "/rewards/check.php (Enter stops it)");
                Console.ReadLine();
            }
        }
    }
}
