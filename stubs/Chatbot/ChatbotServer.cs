// Stand-in for the help chatbot web service the app talks to: HTTP on loopback, JSON in and out.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Chatbot.Stub
{
    /// <summary>
    /// HTTP server of the stand-in: POST {AskPath} takes the app's message
    /// ({"ConversationId","Message","Language"}) and answers with the conversation and the
    /// messages to show ({"ConversationId","Messages":[{"Type","Text","Actions":[...]}]});
    /// GET /manual serves the page that OpenLink actions point to.
    /// </summary>
    public sealed class ChatbotServer : IDisposable
    {
        public const string AskPath = "/umbraco/api/ChatbotApi/Ask";

        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        private readonly HttpListener _listener = new HttpListener();
        private readonly ChatbotBrain _brain;
        private readonly string _address;

        /// <summary>
        /// Port 0 picks a free port.
        /// </summary>
        public ChatbotServer(string address = "127.0.0.1", int port = 0)
        {
            _address = address;
            Port = port != 0 ? port : FreePort(address);
            _listener.Prefixes.Add($"http://{address}:{Port}/");
            _brain = new ChatbotBrain($"http://{address}:{Port}/manual");
        }

        public int Port { get; }

        /// <summary>
        /// The URL the app posts to.
        /// </summary>
        public string AskUrl => $"http://{_address}:{Port}{AskPath}";

        public ChatbotServer Start()
        {
            _listener.Start();
            Task.Run(ServeAsync);
            return this;
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task ServeAsync()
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

                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                if (request.HttpMethod == "POST" && request.Url.AbsolutePath == AskPath)
                {
                    string body;
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }

                    ChatRequest question;
                    try
                    {
                        question = JsonSerializer.Deserialize<ChatRequest>(body, JsonOptions);
                    }
                    catch (JsonException)
                    {
                        question = null;
                    }

                    if (question == null)
                    {
                        Write(response, 400, "text/plain", "Expected a JSON chat message.");
                        return;
                    }

                    Write(response, 200, "application/json", JsonSerializer.Serialize(_brain.Answer(question)));
                }
                else if (request.HttpMethod == "GET" && request.Url.AbsolutePath == "/manual")
                {
                    Write(response, 200, "text/html", "<html><body><h1>Drive manual</h1><p>Stand-in page of the drive's manual.</p></body></html>");
                }
                else
                {
                    Write(response, 404, "text/plain", "Not found");
                }
            }
            catch (Exception e)
            {
                Write(response, 500, "text/plain", e.Message);
            }
        }

        private static void Write(HttpListenerResponse response, int status, string contentType, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            response.StatusCode = status;
            response.ContentType = contentType + "; charset=UTF-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private static int FreePort(string address)
        {
            var probe = new TcpListener(IPAddress.Parse(address), 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
