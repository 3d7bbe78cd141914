using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using EasyStorage;


namespace PlatformerGSM
{
    /// <summary>
    /// The help screen displays the controller layout image together with
    /// a Back menu entry that returns to the previous screen.
    /// </summary>
    class HelpScreen : MenuScreen
    {
        #region Fields

        GraphicsDevice graphicsDevice;
        SpriteBatch spriteBatch;
        ContentManager Content;

        SpriteFont spriteFont;
        Texture2D controllerTexture;
        IAsyncSaveDevice saveDevice;
       
        #endregion Fields

        #region Initialization

 
        /// <summary>
        /// Constructor.
        /// </summary>
        public HelpScreen()
            : base("")
        {
            // The screen fades in over 1 s and out over 0.5 s.
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            MenuEntry backMenuEntry = new MenuEntry("Back");
            backMenuEntry.Selected += BackMenuEntrySelected;
            MenuEntries.Add(backMenuEntry);
        }

  

        public override void LoadContent()
        {
            // The null checks let LoadContent run again without replacing these. The content root
            // follows the edition, so the controller image comes from Content or XContent.
            if (Content == null)
                Content = new ContentManager(ScreenManager.Game.Services, GameVersion.GameContent);

            if (graphicsDevice == null)
                graphicsDevice = ScreenManager.Game.GraphicsDevice;

            if (spriteBatch == null)
                spriteBatch = ScreenManager.SpriteBatch;

            controllerTexture = Content.Load<Texture2D>("Help/controllerFront");
        }

        #endregion Initialization

        #region Draw

        /// <summary>
        /// Draw the controller image with an overlay.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // The controller is drawn in its own batch before base.Draw, so the Back entry renders
            // over it.
            spriteBatch.Begin();
            
            // draw the controller image
            spriteBatch.Draw(
            controllerTexture,
            new Vector2(75.0f, 195.0f),
            Color.White);

            spriteBatch.End();
            base.Draw(gameTime);
            
        }

        #endregion Draw
        
        #region Handle Input

 
        /// <summary>
        /// Handles the selection of the Back menu option.
        /// </summary>
        void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {               
            // The screen removes itself before the cancel handling runs.
            ScreenManager.RemoveScreen(this);
            OnCancel(e.PlayerIndex);
            base.OnCancel(e.PlayerIndex);
        }

        #endregion Handle Input



    }
}
