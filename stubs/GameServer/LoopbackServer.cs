// Stand-in for the game's download and log servers: an HTTP server on 127.0.0.1 at a free port
// that serves the files of one folder and records the body of every POST. Started by the test
// or run that needs it; callers get its address from Url.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace GameServer
{
    public class LoopbackServer : LoopbackHttp
    {
        private readonly string folder;
        private readonly List<string> posts = new List<string>();

        public LoopbackServer(string folder)
        {
            this.folder = folder;
        }

        // Bodies of the POSTs so far, each as "path body".
        public string[] Posts
        {
            get { lock (posts) { return posts.ToArray(); } }
        }

        protected override void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            if (ctx.Request.HttpMethod == "POST")
            {
                string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                lock (posts) { posts.Add(path + " " + body); }
            }
            else
            {
                string file = Path.Combine(folder, Uri.UnescapeDataString(path.TrimStart('/')));
                if (File.Exists(file))
                {
                    byte[] data = File.ReadAllBytes(file);
                    ctx.Response.OutputStream.Write(data, 0, data.Length);
                }
                else
                {
                    ctx.Response.StatusCode = 404;
                }
            }
        }
    }

    // The listener both loopback servers share: 127.0.0.1 at a free port, each request handed to
    // Handle on a worker thread, then closed.
    public abstract class LoopbackHttp : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public string Url { get; private set; }

        protected LoopbackHttp()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(Serve);
        }

        protected abstract void Handle(HttpListenerContext ctx);

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                Handle(ctx);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
