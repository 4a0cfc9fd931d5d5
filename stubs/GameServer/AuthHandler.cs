// Stand-in for the game's servers: the auth server's OAuth routes, which hand out the gate address and server list.
using System;
using System.Security.Cryptography;
using SimpleJson;

namespace GameServer
{
    public static class AuthHandler
    {
        /// <summary>
        /// auth.mobageHandler.requestTempToken {name} -> a new temporary token and its secret.
        /// </summary>
        public static JsonObject RequestTempToken(Session session, JsonObject msg)
        {
            string token = NewToken();
            string secret = NewToken();
            session.Game.TempTokens[token] = secret;
            return new JsonObject { { "oauth_token", token }, { "oauth_token_secret", secret }, { "oauth_callback_confirmed", "true" } };
        }

        /// <summary>
        /// auth.mobageHandler.requestTokenCredential {oauth_token, oauth_token_secret, oauthVerifier,
        /// ...} -> access tokens, the gate's ip and port (strings) and the server list as a JSON
        /// string. A token not issued, a wrong secret or no verifier gives ip and port "0". Each
        /// temporary token is used once.
        /// </summary>
        public static JsonObject RequestTokenCredential(Session session, JsonObject msg)
        {
            Server game = session.Game;
            string token = Server.Str(msg, "oauth_token");
            string secret;
            if (token == null || !game.TempTokens.TryGetValue(token, out secret) || secret != Server.Str(msg, "oauth_token_secret")
                || string.IsNullOrEmpty(Server.Str(msg, "oauthVerifier")))
                return new JsonObject { { "ip", "0" }, { "port", "0" } };
            game.TempTokens.Remove(token);
            string access = NewToken();
            string oauth2 = NewToken();
            game.AccessTokens[access] = oauth2;
            string port = game.GatePort.ToString();
            JsonArray servers = new JsonArray { new JsonObject { { "id", "1" }, { "name", "Local" }, { "status", 1 }, { "ip", "127.0.0.1" }, { "port", port } } };
            return new JsonObject
            {
                { "oauth_token", access }, { "oauth_token_secret", NewToken() }, { "oauth2_token", oauth2 },
                { "ip", "127.0.0.1" }, { "port", port }, { "serverlist", servers.ToString() }, { "contentURL", "" },
            };
        }

        private static string NewToken()
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
        }
    }
}
