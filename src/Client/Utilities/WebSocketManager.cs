/*
 * Runs a Fleck WebSocket server that keeps one socket per user id in a map. A client sends
 * "BYMTKN:" followed by a token; the token is checked and resolved to a user id through
 * ApiService, and the socket is registered under that id. A newer socket for an already registered
 * id gets the old one sent "BYMEXIT" and closed. _server and _connections are static so
 * DisconnectUser can reach them, and they are replaced each time the constructor runs. Start must
 * be called to begin listening.
 */
using QUAVINEXModels.Models.Results;
using Client.Models.Results;
using Client.Services;
using Fleck;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Concurrent;

namespace Client.Utilities
{
    public class WebSocketManager
    {
        /// <summary>
        /// The URL is read from configuration when the instance is created, before the constructor
        /// builds the server from it.
        /// </summary>
        private string serverUrl = ConfigManager.Get("WebSocketServerUrl");
        private static WebSocketServer _server;
        private static ConcurrentDictionary<string, IWebSocketConnection> _connections;
        private readonly IServiceProvider _serviceProvider;

        public WebSocketManager(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _server = new WebSocketServer(serverUrl);
            _connections = new ConcurrentDictionary<string, IWebSocketConnection>();
        }

        public void Start()
        {
            _server.Start(socket =>
            {
                socket.OnOpen = () => { };

                // Every incoming message is treated as a token message; one without the prefix
                // closes the socket.
                socket.OnMessage = message =>
                  {                      
                      string token = ExtractTokenFromMessage(message);
                      if (string.IsNullOrEmpty(token))
                      {
                          socket.Close();
                          return;
                      }

                      // A new scope is created for each message, so the ApiService is resolved
                      // from it and the scope is disposed when the handler returns.
                      using var scope = _serviceProvider.CreateScope();
                      var apiService = scope.ServiceProvider.GetRequiredService<ApiService>();

                      RequestResultModel<bool> checkResult = apiService.Post<bool>("auth", "checktoken", ("token", token));
                      // Rejects the socket when the reply is missing, is not a ResultsModel<bool>,
                      // or carries false.
                      if (checkResult?.Response is not ResultsModel<bool> response || response.ICERIK == false)
                      {                          
                          socket.Send("BYMEXIT");
                          socket.Close();
                          return;
                      }

                      RequestResultModel<string> result = apiService.Get<string>("auth", "userid", ("token", token));
                      // Rejects the socket when no user id comes back or the id is the string "0".
                      if (result?.Response == null || result.Response?.ICERIK == null || result.Response?.ICERIK == "0")
                      {
                          socket.Send("BYMEXIT");
                          socket.Close();
                          return;
                      }

                      HandleNewConnection(result.Response?.ICERIK, socket);                      
                  };

                socket.OnClose = () =>
                {
                    RemoveConnection(socket);                   
                };
            });
        }

        private void HandleNewConnection(string masterId, IWebSocketConnection newSocket)
        {            
            if (_connections.ContainsKey(masterId))
            {               
                var oldSocket = _connections[masterId];
                oldSocket.Send("BYMEXIT");
                oldSocket.Close();
            }

            _connections[masterId] = newSocket; 
        }

        /// <summary>
        /// Matches the socket by reference and removes the first matching entry. A socket already
        /// replaced by a newer one no longer matches, so closing it leaves the newer entry in
        /// place.
        /// </summary>
        private void RemoveConnection(IWebSocketConnection socket)
        {
            foreach (var kvp in _connections)
            {
                if (kvp.Value == socket)
                {                  
                    _connections.TryRemove(kvp.Key, out _);                    
                    break;
                }
            }
        }

        private string ExtractTokenFromMessage(string message)
        {           
            // For example, "BYMTKN:abc" yields "abc", while "BYMTKN:" alone yields an empty
            // string, which the caller treats as missing and closes.
            if (message.StartsWith("BYMTKN:"))
            {
                return message.Substring("BYMTKN:".Length);
            }
            return null;
        }

        /// <summary>
        /// Returns true only when an entry exists for the id; this method sends and closes but does
        /// not remove the entry itself.
        /// </summary>
        public static bool DisconnectUser(string masterId)
        {
            if (_connections.ContainsKey(masterId))
            {                
                var oldSocket = _connections[masterId];
                oldSocket.Send("BYMEXIT");
                oldSocket.Close();               
                return true;
            }
            return false; 
        }
    }
}
