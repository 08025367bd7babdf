// Stand-in for the game's config and resource servers: a plain HTTP server on 127.0.0.1 that answers
// the config request (POST /config with a JSON body) with settings.json and serves every other path
// as a file from its data folder (version.txt, res/*.bytes, the audit status files). In .json and
// .txt files "{server}" is replaced by the server's own address, so the data work on any port.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace Server
{
    public class GameServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _dataDirectory;
        private readonly string _address;

        public GameServer(string dataDirectory, int port)
        {
            _dataDirectory = Path.GetFullPath(dataDirectory);
            _address = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(_address + "/");
            _listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                _ = Task.Run(() => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            var file = Uri.UnescapeDataString(request.Url.AbsolutePath.TrimStart('/'));
            if (file == "config")
            {
                // The client posts its env, app name, channel and version as one JSON object.
                Console.WriteLine("config request: " + new StreamReader(request.InputStream).ReadToEnd());
                file = "settings.json";
            }

            var path = Path.Combine(_dataDirectory, file);
            if (File.Exists(path))
            {
                var bytes = File.ReadAllBytes(path);
                if (path.EndsWith(".json") || path.EndsWith(".txt"))
                {
                    bytes = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(bytes).Replace("{server}", _address));
                }
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            else
            {
                response.StatusCode = 404;
            }

            Console.WriteLine(request.HttpMethod + " " + request.Url.AbsolutePath + " " + response.StatusCode);
            response.Close();
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
