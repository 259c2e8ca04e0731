/*
 * SignalR hub that keeps a single session per user. A client first sends "BYMTKN:" plus its token,
 * which the API checks and turns into a user id, and the connection becomes that user's current
 * one. An older connection for the same user is sent "BYMCONFLICT". If it answers "BYMKEEPALIVE",
 * the user is mapped back to it, it is sent the new token, and the newer connection is told
 * "BYMEXIT".
 */
using Client.Models.Results;
using Client.Services;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace Client.Hub;

public class UserSessionHub : Microsoft.AspNetCore.SignalR.Hub
{
    private readonly ConnectionMapping _mapping;
    private readonly IServiceProvider _serviceProvider;

    public UserSessionHub(ConnectionMapping mapping, IServiceProvider serviceProvider)
    {
        _mapping = mapping;
        _serviceProvider = serviceProvider;
    }

    public override async Task OnConnectedAsync()
    {
        await base.OnConnectedAsync();
    }

    public override Task OnDisconnectedAsync(Exception exception)
    {
        // The mapping is cleared only when this connection is still the user's current one; any
        // conflict pending against this connection is dropped.
        _mapping.RemoveConnection(Context.ConnectionId);
        return base.OnDisconnectedAsync(exception);
    }

    public async Task Message(string message)
    {
        // A keep-alive from a connection with no pending conflict is ignored.
        if (message == "BYMKEEPALIVE")
        {
            var pending = _mapping.TakeConflict(Context.ConnectionId);
            if (pending is not null)
            {
                _mapping.RestoreConnection(pending.Value.masterId, Context.ConnectionId);
                await Clients.Client(Context.ConnectionId).SendAsync("message", "BYMTOKEN:" + pending.Value.newToken);
                await Clients.Client(pending.Value.newConnectionId).SendAsync("message", "BYMEXIT");
            }
            return;
        }

        // Any other message without the "BYMTKN:" prefix closes the connection.
        var token = ExtractTokenFromMessage(message);
        if (string.IsNullOrEmpty(token))
        {
            Context.Abort();
            return;
        }

        using var scope = _serviceProvider.CreateScope();
        var api = scope.ServiceProvider.GetRequiredService<ApiService>();
        // A missing response or a false result sends "BYMEXIT" before aborting.
        var tokenControl = api.Post<bool>("auth", "checktoken", ("token", token));

        if (tokenControl?.Response == null || tokenControl.Response.ICERIK == false)
        {
            await Clients.Client(Context.ConnectionId).SendAsync("message", "BYMEXIT");
            Context.Abort();
            return;
        }

        var userId = api.Get<string>("auth", "userid", ("token", token));

        // A user id of null or "0" is treated as no user.
        if (userId?.Response?.ICERIK == null || userId?.Response?.ICERIK == "0")
        {
            await Clients.Client(Context.ConnectionId).SendAsync("message", "BYMEXIT");
            Context.Abort();
            return;
        }

        await HandleNewConnection(userId.Response.ICERIK, token);
    }

    private string ExtractTokenFromMessage(string message)
    {
        const string prefix = "BYMTKN:";

        if (message.StartsWith(prefix))
            return message.Substring(prefix.Length);

        return null;
    }

    private async Task HandleNewConnection(string masterId, string token)
    {

        if (_mapping.TryAddConnection(masterId, Context.ConnectionId, out var oldConnection))
        {
            // A first connection, or the same connection sending its token again, raises no
            // conflict.
            if (oldConnection == null)
                return;

            if (oldConnection == Context.ConnectionId)
                return;

            _mapping.AddPendingConflict(oldConnection, Context.ConnectionId, masterId, token);
            await Clients.Client(oldConnection).SendAsync("message", "BYMCONFLICT");
        }
    }
}
