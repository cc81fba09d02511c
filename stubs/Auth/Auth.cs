// STAND-IN, not the real thing: the dyno box's challenge/reply authentication. Its algorithm and
// secret are the device maker's and are not in this source. It is a licence check, so this
// stand-in holds no key and refuses every reply, the simulated board's included.
using System;
using System.Security.Cryptography;

namespace ChartDyno
{
    public static class Auth
    {
        /// <summary>
        /// A challenge line "8001;payload\r\n" with a random payload. What the argument selects is
        /// the maker's and not known here.
        /// </summary>
        public static string GetChallengeString2(string id)
        {
            return "8001;" + Convert.ToHexString(RandomNumberGenerator.GetBytes(8)) + "\r\n";
        }

        /// <summary>
        /// The box's reply line to a challenge payload. Without the secret it carries no proof.
        /// </summary>
        public static string CreateReplyString(string challengePayload)
        {
            return "8001;\r\n";
        }

        /// <summary>
        /// Checks the box's reply line to our challenge line. Without the secret no reply can be
        /// checked, so every reply is refused.
        /// </summary>
        public static bool CheckReplyString(string challenge, string reply)
        {
            return false;
        }
    }
}
