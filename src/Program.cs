using System;

namespace PlatformerGSM
{
    static class Program
    {
        /// <summary>
        /// An optional argument picks the edition by name or number: "1" or "NinjaCatsX" starts
        /// the second.
        /// </summary>
        static void Main(string[] args)
        {
            if (args.Length > 0)
                GameVersion.gameTitle = (GameVersion.GameTitle)Enum.Parse(typeof(GameVersion.GameTitle), args[0], true);

            using (GSMGame game = new GSMGame())
            {
                game.Run();
            }
        }
    }
}
