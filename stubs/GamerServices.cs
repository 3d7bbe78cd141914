// Stand-in for Microsoft.Xna.Framework.GamerServices (Xbox Live purchase and sign-in), which
// MonoGame does not have. Nobody can buy or sign in here: the game stays a trial and no gamer is
// signed in, unless a test's own call says otherwise.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The trial state and the marketplace.
    /// </summary>
    public static class Guide
    {
        static bool isTrialMode = true;

        /// <summary>
        /// True: the game is unpaid. Only a test may set it.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return isTrialMode; }
            internal set { isTrialMode = value; }
        }

        /// <summary>
        /// There is no marketplace here, so nobody has the privilege to buy.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            throw new GamerPrivilegeException();
        }
    }

    /// <summary>
    /// Thrown when a player may not do what was asked.
    /// </summary>
    public class GamerPrivilegeException : Exception
    {
    }

    /// <summary>
    /// A signed-in profile.
    /// </summary>
    public class Gamer
    {
        public string Gamertag { get; private set; }

        internal Gamer(string gamertag)
        {
            Gamertag = gamertag;
        }

        /// <summary>
        /// The gamer signed in on each controller, null for none.
        /// </summary>
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    /// <summary>
    /// One slot a controller. Only a test signs a gamer in.
    /// </summary>
    public class SignedInGamerCollection
    {
        Gamer[] gamers = new Gamer[4];

        public Gamer this[PlayerIndex index]
        {
            get { return gamers[(int)index]; }
            internal set { gamers[(int)index] = value; }
        }
    }
}
