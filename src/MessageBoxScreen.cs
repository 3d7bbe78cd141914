using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;

namespace PlatformerGSM
{
    /// <summary>
    /// Modal message over the current screen. It raises Accepted or Cancelled and then always
    /// closes itself.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {

        string message;

        Texture2D gradientTexture;

        public event EventHandler<PlayerIndexEventArgs> Accepted;

        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        //Constructs a popup screen with a given messsage
        public MessageBoxScreen(string message)
            : this(message, true)
        { }

        //Constructs a popup screen with the given message
        public MessageBoxScreen(string message, bool includeUsageText)
        {
            //Include usage text or not

            if (includeUsageText)
            {
                // The usage lines are part of the message, so MeasureString in Draw counts them
                // when sizing the box.
                this.message = message + "\nA Button, Space, Enter = Accept" +
                                        "\nB Button, Esc = Cancel";
            }

            else 
            {
                this.message = message;
            }

            IsPopup = true;

            // TransitionAlpha ramps over these half seconds, and Draw fades both the box and the
            // dimming with it.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        
        }

        public override void LoadContent()
        {
            //Loads background texture
            ContentManager content = ScreenManager.Game.Content;
            gradientTexture = content.Load<Texture2D>("Backgrounds/Gradient");
        
        }

        /// <summary>
        /// Select is checked first, so if select and cancel both register in one frame, Accepted
        /// wins.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            //Notifies the caller's deciaion of the screen
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // With no subscriber the screen still closes.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();   //Close the screen
            }

            //If they cancel, fire the Cancelled event before exiting

            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();       //Close the screen

            }        
        
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            
            SpriteFont font = ScreenManager.Font;

            //Fade the brightness of the game as popup is active

            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            //how large is the viewport?

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            
            //calculates where to draw
            Vector2 textSize = font.MeasureString(message);      // total space message takes up
            // Centres the text. For example, a 1280x720 viewport and 400x100 text give (440, 310).
            Vector2 textPosition = (viewportSize - textSize) / 2; //position on screen

            //calculate the background rectangle, using a 32 pixel horizontal and 16 pixel vertical border
            Rectangle backgroundRectangle = new Rectangle((int)textPosition.X - 32,
                                            (int)textPosition.Y - 16,
                                            (int)textSize.X + 64,
                                            (int)textSize.Y + 32);

            //fade the popup alpha w/ the transition

            Color color = new Color(255, 255, 255, TransitionAlpha);

            //Draw the background Image

            spriteBatch.Begin();

            // The box extends 32 px past the text on each side and 16 px above and below. The
            // example above gives a box at (408, 294), sized 464x132.
            spriteBatch.Draw(gradientTexture, backgroundRectangle, color);

            // Drawn after the gradient so the text sits on top, in the same colour so both fade
            // together.
            spriteBatch.DrawString(font, message, textPosition, color);

            spriteBatch.End();

        
        
        }
    }
}
