// Stand-in for the Fleck WebSocket server library (not served by the package registry): the members
// that src/Client/Utilities/WebSocketManager.cs calls, on System.Net.HttpListener's WebSockets.
using System.Net;
using System.Net.WebSockets;
using System.Text;

namespace Fleck
{
    /// <summary>
    /// Accepts WebSocket upgrades on an HttpListener in a background loop, hands each Connection to
    /// the caller's config to set its handlers, then runs a receive loop that raises OnOpen,
    /// OnMessage per complete message, and OnClose.
    /// </summary>
    public interface IWebSocketConnection
    {
        Action OnOpen { get; set; }
        Action OnClose { get; set; }
        Action<string> OnMessage { get; set; }
        Task Send(string message);
        void Close();
    }

    public class WebSocketServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        /// <summary>The location is ws://host:port/path; it is served as http://host:port/path/.</summary>
        public WebSocketServer(string location)
        {
            var uri = new Uri(location);
            listener.Prefixes.Add($"http://{uri.Host}:{uri.Port}{uri.AbsolutePath.TrimEnd('/')}/");
        }

        public void Start(Action<IWebSocketConnection> config)
        {
            listener.Start();
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    if (!context.Request.IsWebSocketRequest)
                    {
                        context.Response.StatusCode = 400;
                        context.Response.Close();
                        continue;
                    }
                    var socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
                    var connection = new Connection(socket);
                    config(connection);
                    _ = connection.Run();
                }
            });
        }

        public void Dispose() => listener.Close();

        private class Connection : IWebSocketConnection
        {
            private readonly WebSocket socket;
            public Action OnOpen { get; set; } = () => { };
            public Action OnClose { get; set; } = () => { };
            public Action<string> OnMessage { get; set; } = _ => { };

            public Connection(WebSocket socket) => this.socket = socket;

            public async Task Run()
            {
                OnOpen();
                var buffer = new byte[4096];
                var message = new StringBuilder();
                try
                {
                    while (socket.State == WebSocketState.Open)
                    {
                        var result = await socket.ReceiveAsync(buffer, CancellationToken.None);
                        if (result.MessageType == WebSocketMessageType.Close) break;
                        // Binary frames are decoded as UTF-8 and passed to OnMessage, unlike
                        // Fleck, which raises OnBinary for them.
                        message.Append(Encoding.UTF8.GetString(buffer, 0, result.Count));
                        if (result.EndOfMessage)
                        {
                            OnMessage(message.ToString());
                            message.Clear();
                        }
                    }
                }
                catch (WebSocketException) { }
                OnClose();
            }

            public Task Send(string message)
            {
                if (socket.State != WebSocketState.Open) return Task.CompletedTask;
                return socket.SendAsync(Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text, true, CancellationToken.None);
            }

            public void Close()
            {
                if (socket.State == WebSocketState.Open)
                    _ = socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
            }
        }
    }
}
