/*
 * Selects between two builds of the game from one static setting, gameTitle, and derives per-title
 * values from it: the content root folder, whether snow is shown, hint text per level and the
 * ordered list of level file names. Every accessor switches on gameTitle at call time, so it must
 * be set before content is loaded or levels are listed. An unset field holds the enum's first
 * member, AZNinjaCats. Any other title takes the default branches, which return the X values.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace PlatformerGSM
{
    public static class GameVersion
    {
        public enum GameTitle { AZNinjaCats, NinjaCatsX }
        /// <summary>
        /// Shared mutable state read by every member below; changing it changes the folder, snow
        /// flag, hints and level list returned by all later calls.
        /// </summary>
        public static GameTitle gameTitle;

        /// <summary>
        /// Root directory handed to ContentManager instances (HelpScreen passes it when creating
        /// its manager), so each title loads its assets from its own folder.
        /// </summary>
        public static string GameContent
        {
            get
            {
                switch (gameTitle)
                {
                    case GameTitle.AZNinjaCats:
                        return "Content";
                    default:
                        return "XContent";
                }
            }
        }

        public static bool IsSnowing
        {
            get
            {
                switch (gameTitle)
                {
                    case GameTitle.AZNinjaCats:
                        return false;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Dispatches to the per-title table; levelIndex and hintNumber are matched literally with
        /// no range check, so out-of-range values simply find no case.
        /// </summary>
        public static String GetHintMessage(int levelIndex, int hintNumber)
        {
            switch (gameTitle)
            {
                case GameTitle.AZNinjaCats:
                    return GetAZHint(levelIndex, hintNumber);
                default:
                    return GetXHint(levelIndex, hintNumber);
            }
        }

        /// <summary>
        /// The outer switch picks the level and the inner switch or if picks the hint. Unlisted
        /// levels (such as 2, 4 and 7) and unlisted hint numbers leave hintText as string.Empty, so
        /// only the prefix comes back; for example (3, 1) returns just the "Hint: " text.
        /// </summary>
        private static string GetAZHint(int levelIndex, int hintNumber)
        {
            string hintText = string.Empty;

            switch (levelIndex)
            {
                // This level has three hints, numbered 0 to 2; any other hintNumber falls through
                // with no text.
                case 0:         // Level With Enemies
                    switch (hintNumber)
                    {
                        case 0:
                            hintText = "Press X to throw shurikins!";
                            break;
                        case 1:
                            hintText = "Press Y for sword attack!";
                            break;
                        case 2:
                            hintText = "Avoid the green flames!";
                            break;

                    }
                    break;
                case 1:         // Level Volcano
                    switch (hintNumber)
                    {
                        case 0:
                            hintText = "Use right-stick to look up/down";
                            break;
                        case 1:
                            hintText = "Get dark gem to double-jump!";
                            break;

                    }
                    break;
                case 3:
                    if (hintNumber == 0)
                    { hintText = "Super Ninja = Jump on a zombie!"; }
                    break;
                case 5:
                    if (hintNumber == 0)
                    { hintText = "Let the gems guide you!"; }
                    break;
                case 6:
                    if (hintNumber == 0)
                    { hintText = "Make sure you don't miss any gems!"; }
                    break;
                case 8:
                    if (hintNumber == 0)
                    { hintText = "Make sure you don't miss any gems!"; }
                    break;
                case 9:
                    if (hintNumber == 0)
                    { hintText = "Get all gems!"; }
                    break;
                case 11:
                    if (hintNumber == 0)
                    { hintText = "Use right-stick to look up/down"; }
                    break;
                case 15:
                    if (hintNumber == 0)
                    { hintText = "Shurikins reset after 3 lives"; }
                    break;
                case 16:
                    if (hintNumber == 0)
                    { hintText = "Super Ninja = Jump in mid-air!"; }
                    break;
            }
            return "Hint: " + hintText;
        }

        /// <summary>
        /// Same shape as the AZ table, but level 0 here has four hints (0 to 3), and levels 3, 4
        /// and anything above 5 have none.
        /// </summary>
        private static string GetXHint(int levelIndex, int hintNumber)
        {
            string hintText = string.Empty;

            switch (levelIndex)
            {
                case 0:
                    switch (hintNumber)
                    {
                        case 0:
                            hintText = "Use right-stick to look up/down";
                            break;
                        case 1:
                            hintText = "Get dark gem to double-jump!";
                            break;
                        case 2:
                            hintText = "Press Y for sword attack!";
                            break;
                        case 3:
                            hintText = "Press X to throw shurikins!";
                            break;

                    }
                    break;
                case 1:
                    switch (hintNumber)
                    {
                        case 0:
                            hintText = "Use right-stick to look up/down";
                            break;
                        case 1:
                            hintText = "Super Ninja = Jump in mid-air!";
                            break;

                    }
                    break;
                case 2:
                    switch (hintNumber)
                    {
                        case 0:
                            hintText = "Use right-stick to look up/down";
                            break;
                        case 1:
                            hintText = "Avoid the icy blue flames!";
                            break;

                    }
                    break;

                case 5:
                    if (hintNumber == 0)
                    { hintText = "Use right-stick to look up/down"; }
                    break;
            }
            return "Hint: " + hintText;
        }

        /// <summary>
        /// Returns six names for NinjaCatsX and seventeen for AZNinjaCats, so callers should bound
        /// level indices by the returned array's Length.
        /// </summary>
        public static String[] GetLevelFiles()
        {
            switch (gameTitle)
            {
                case GameTitle.AZNinjaCats:
                    return GetAZLevelFiles();
                default:
                    return GetXLevelFiles();
            }
        }

        /// <summary>
        /// A new array is built on every call, so a caller may modify its copy without altering
        /// what later calls return.
        /// </summary>
        private static string[] GetXLevelFiles()
        {
            return new String[] {
            "LadderXing","Icy1" , "Icy2", "Leap", "KrisKros", "LadderSymm"
            };
        }

        private static string[] GetAZLevelFiles()
        {
            return new string[] {
      "EnemyAI","Volcano","_WithEnemies","NinjaHouse","Hole","FirePits","_Fall",
                "00_Floaters","HiddenCave","_Narrow","Fish",
                "Cave","Guest_SuperJump","Guest_Rows","_FinalZombiePit",
                "Tunnel","ExitWalk"};
        }

    }
}
