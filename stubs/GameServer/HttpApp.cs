// Stand-in for the game's account web calls: /app/login, /app/quicklogin and /app/bind answer the
// platform account the client named (its channel user id, else its name) with a fresh sign that
// the lobby server then checks on "login".
using System;

namespace GameServer
{
    public static partial class HttpServer
    {
        static partial void AddRoutes()
        {
            Map("/app/login", appLogin);
            Map("/app/quicklogin", appLogin);
            Map("/app/bind", appLogin);
        }

        static HttpReply appLogin(HttpRequest req)
        {
            string id = req.Arg("id", "");
            string name = req.Arg("name", "");
            string account = !string.IsNullOrEmpty(id) ? id : name;
            if (string.IsNullOrEmpty(account))
                return HttpReply.Json(new { code = 1, msg = "账号不能为空" });
            string nick = req.Arg("nick", "");
            string sign = LobbyState.Accounts.Issue(account);
            return HttpReply.Json(new
            {
                code = 0,
                account,
                sign,
                nickname = string.IsNullOrEmpty(nick) ? account : nick,
                access_token = sign,
                time = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(),
            });
        }
    }
}
