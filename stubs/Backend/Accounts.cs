// Stand-in for the back-end's simple users: accounts, player tokens and room join keys, in memory.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using PlayerIOClient;

namespace Backend
{
    /// <summary>
    /// A user is data/Users.json's {"name": {"Password": "...", "Banned": false}}; the user id is
    /// "simple" + name and keys the user's object in PlayerObjects, made from the template at
    /// registration. A token from SimpleConnect/SimpleRegister stands for its user on later calls; a
    /// join key from CreateJoinRoom, used once, lets that user into a room.
    /// </summary>
    internal sealed class Accounts
    {
        public class Ticket
        {
            public string UserId;
        }

        readonly Db db;
        readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        readonly Dictionary<string, Ticket> joinKeys = new Dictionary<string, Ticket>();
        readonly HashSet<string> registeredNotJoined = new HashSet<string>();

        public Accounts(Db db)
        {
            this.db = db;
            foreach (var user in db.Users.Properties())
                if (db.Get(Db.PlayerObjects, UserId(user.Name)) == null)
                    db.Put(Db.PlayerObjects, UserId(user.Name), NewPlayerObject(user.Name));
        }

        public static string UserId(string name)
        {
            return "simple" + name;
        }

        public string Register(string name, string password)
        {
            lock (db)
            {
                if (string.IsNullOrEmpty(name))
                    throw new RegistrationException("Missing username", null);
                if (db.Users[name] != null)
                    throw new RegistrationException("The username is already registered", null);
                if (string.IsNullOrEmpty(password))
                    throw new RegistrationException(null, "Missing password");
                db.Users[name] = new JObject { ["Password"] = password, ["Banned"] = false };
                db.Put(Db.PlayerObjects, UserId(name), NewPlayerObject(name));
                registeredNotJoined.Add(UserId(name));
                return NewToken(UserId(name));
            }
        }

        public string Connect(string name, string password)
        {
            lock (db)
            {
                JToken user = name == null ? null : db.Users[name];
                if (user == null)
                    throw new ApiException(ErrorCode.GeneralError, "Unknown user: " + name);
                if (user.Value<string>("Password") != password)
                    throw new ApiException(ErrorCode.GeneralError, "Invalid password for user " + name);
                return NewToken(UserId(name));
            }
        }

        public string UserOf(string token)
        {
            lock (db)
            {
                string userId;
                if (token == null || !tokens.TryGetValue(token, out userId))
                    throw new ApiException(ErrorCode.GeneralError, "Not signed in: no valid player token");
                return userId;
            }
        }

        public string NewJoinKey(Ticket ticket)
        {
            lock (db)
            {
                string key = Guid.NewGuid().ToString("N");
                joinKeys[key] = ticket;
                return key;
            }
        }

        /// <summary>
        /// The ticket of a join key, once; null for a key that was never made or is used.
        /// </summary>
        public Ticket Join(string key)
        {
            lock (db)
            {
                Ticket ticket;
                if (key == null || !joinKeys.TryGetValue(key, out ticket))
                    return null;
                joinKeys.Remove(key);
                return ticket;
            }
        }

        /// <summary>
        /// True once, on the first join after the user registered.
        /// </summary>
        public bool FirstJoinAfterRegistration(string userId)
        {
            lock (db)
            {
                return registeredNotJoined.Remove(userId);
            }
        }

        public bool IsBanned(string userId)
        {
            lock (db)
            {
                JToken user = db.Users[userId.Substring("simple".Length)];
                return user != null && user.Value<bool?>("Banned") == true;
            }
        }

        JObject NewPlayerObject(string name)
        {
            var obj = (JObject)db.PlayerTemplate.DeepClone();
            obj[PlayerKeys.UserName] = name;
            return obj;
        }

        string NewToken(string userId)
        {
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = userId;
            return token;
        }
    }

    internal class RegistrationException : ApiException
    {
        public readonly string UsernameError;
        public readonly string PasswordError;

        public RegistrationException(string usernameError, string passwordError)
            : base(ErrorCode.GeneralError, usernameError ?? passwordError)
        {
            UsernameError = usernameError;
            PasswordError = passwordError;
        }
    }
}
