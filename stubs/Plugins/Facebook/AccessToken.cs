// Stand-in for the Facebook SDK for Unity (Facebook.Unity.AccessToken): the local user's token.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public class AccessToken
    {
        internal readonly List<string> mPermissions = new List<string>();

        internal AccessToken(string userId)
        {
            UserId = userId;
        }

        /// <summary>
        /// The signed-in user's token, null before the first login.
        /// </summary>
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }

        public IEnumerable<string> Permissions
        {
            get { return mPermissions; }
        }
    }
}
