// Stand-in for Intercom's .NET client (the package is not served): the members that ValsaVik calls.
// Intercom is a tracking service, so this plain stand-in keeps the users and their custom
// attributes in memory for the life of the process.
using System.Collections.Generic;

namespace Intercom.Core
{
    /// <summary>
    /// The access token a client signs in with.
    /// </summary>
    public class Authentication
    {
        public Authentication(string personalAccessToken)
        {
            PersonalAccessToken = personalAccessToken;
        }

        public string PersonalAccessToken { get; private set; }
    }
}

namespace Intercom.Data
{
    /// <summary>
    /// A user, known by user_id, with custom attributes.
    /// </summary>
    public class User
    {
        public string user_id { get; set; }

        public Dictionary<string, object> custom_attributes { get; set; } = new Dictionary<string, object>();
    }
}

namespace Intercom.Clients
{
    using Intercom.Core;
    using Intercom.Data;

    /// <summary>
    /// Reads and updates users.
    /// </summary>
    public class UsersClient
    {
        private static readonly Dictionary<string, Dictionary<string, object>> users = new Dictionary<string, Dictionary<string, object>>();

        public UsersClient(Authentication authentication)
        {
            Authentication = authentication;
        }

        public Authentication Authentication { get; private set; }

        /// <summary>
        /// The user with the given user_id and the attributes recorded so far; a new user has none.
        /// </summary>
        public User View(User user)
        {
            lock (users)
            {
                Dictionary<string, object> attributes;
                if (!users.TryGetValue(user.user_id ?? string.Empty, out attributes))
                    attributes = new Dictionary<string, object>();
                return new User() { user_id = user.user_id, custom_attributes = new Dictionary<string, object>(attributes) };
            }
        }

        /// <summary>
        /// Records the given custom attributes, keeping the others, and returns the whole user.
        /// </summary>
        public User Update(User user)
        {
            lock (users)
            {
                string id = user.user_id ?? string.Empty;
                if (!users.ContainsKey(id))
                    users[id] = new Dictionary<string, object>();
                foreach (var attribute in user.custom_attributes)
                    users[id][attribute.Key] = attribute.Value;
            }
            return View(user);
        }
    }
}
