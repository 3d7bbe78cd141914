using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace PlatformerGSM
{
    /// <summary>
    /// The keyboard, gamepad and touch states of this frame and the last, one pair per player,
    /// and the menu actions read from them.
    /// </summary>
    class InputState
    {
        #region Fields

        public const int MaxInputs = 4;

        public readonly KeyboardState[] CurrentKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] CurrentGamePadStates = new GamePadState[MaxInputs];

        public readonly KeyboardState[] LastKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] LastGamePadStates = new GamePadState[MaxInputs];

        public TouchCollection TouchState;

        #endregion

        /// <summary>
        /// Reads the devices. There is one keyboard, so every player sees it.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                CurrentKeyboardStates[i] = Keyboard.GetState();
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
            }

            TouchState = TouchPanel.GetState();
        }

        #region Menu Actions

        /// <summary>
        /// A, Space or Enter.
        /// </summary>
        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(controllingPlayer, out playerIndex, new[] { Keys.Space, Keys.Enter }, Buttons.A);
        }

        /// <summary>
        /// B or Esc.
        /// </summary>
        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(controllingPlayer, out playerIndex, new[] { Keys.Escape }, Buttons.B);
        }

        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewPress(controllingPlayer, out playerIndex, new[] { Keys.Up }, Buttons.DPadUp, Buttons.LeftThumbstickUp);
        }

        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewPress(controllingPlayer, out playerIndex, new[] { Keys.Down }, Buttons.DPadDown, Buttons.LeftThumbstickDown);
        }

        /// <summary>
        /// Esc or Start.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewPress(controllingPlayer, out playerIndex, new[] { Keys.Escape }, Buttons.Start);
        }

        #endregion

        /// <summary>
        /// One of the keys or buttons down now and up the frame before, for the controlling
        /// player or, when that is null, for any player, who is given in playerIndex.
        /// </summary>
        bool IsNewPress(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex, Keys[] keys, params Buttons[] buttons)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                playerIndex = (PlayerIndex)i;

                if (controllingPlayer != null && controllingPlayer != playerIndex)
                {
                    continue;
                }

                foreach (Keys key in keys)
                {
                    if (CurrentKeyboardStates[i].IsKeyDown(key) && LastKeyboardStates[i].IsKeyUp(key))
                    {
                        return true;
                    }
                }

                foreach (Buttons button in buttons)
                {
                    if (CurrentGamePadStates[i].IsButtonDown(button) && LastGamePadStates[i].IsButtonUp(button))
                    {
                        return true;
                    }
                }
            }

            playerIndex = PlayerIndex.One;
            return false;
        }
    }
}
