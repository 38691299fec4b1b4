/*
 * Runs the title screen. Three full-size Gum panels (menu, high-score list and info) share the
 * screen and are switched by toggling their visibility, while a sprite batch draws the backdrop,
 * panel text and a mouse cursor around the Gum layer. LoadContent fills the song, font and sprite
 * fields, and Initialize then starts music, centers the mouse and builds the panels, so content
 * must be loaded before Initialize reaches those steps. Button clicks go to four handlers that
 * switch panels and music, start the game scene or quit. Update feeds input to Gum, and Draw reads
 * the same panel flags to choose what extra text to draw.
 */
using System.Linq;
using WolfpackLibrary;
using WolfpackLibrary.Graphics;
using WolfpackLibrary.Scenes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Gum.DataTypes;
using Gum.Managers;
using Gum.Forms.Controls;
using Gum.Wireframe;
using DefaultVisuals = Gum.Forms.DefaultVisuals;
using MonoGameGum;

namespace Mueckenjagd.Scenes
{
    /// <summary>
    /// The constructor flag is the only input that decides which screen appears first; after setup,
    /// the panels' IsVisible flags hold the screen state.
    /// </summary>
    public class TitleScene : Scene
    {
        /// <summary>
        /// The regular and italic fonts draw the info text; the two bold fonts draw the high-score
        /// heading and rows.
        /// </summary>
        private SpriteFont _fontCSMS9_75;
        private SpriteFont _fontCSMS9italic;
        private SpriteFont _fontCSMS20_25bold;
        private SpriteFont _fontCSMS14_25bold;
        /// <summary>
        /// When true, the scene opens on the high-score panel with its song instead of the menu. It
        /// is read only while the first song and the panels are set up.
        /// </summary>
        private bool scoreListVisible;
        /// <summary>
        /// There is one song per screen, and the click handlers switch between them as the visible
        /// panel changes.
        /// </summary>
        private Song _themeSong;
        private Song _infoSong;
        private Song _highscoreSong;
        /// <summary>
        /// The background is drawn at the origin and the second backdrop layer is drawn at
        /// backGroundKlappePos, both beneath the Gum buttons.
        /// </summary>
        private Sprite backGround;
        private Sprite backGroundKlappe;
        private Vector2 backGroundKlappePos;
        private Sprite title;
        private Vector2 titlePos;
        /// <summary>
        /// Each button has a normal and a hover sprite from the same atlas. The normal sprite's
        /// region size also becomes the button's size.
        /// </summary>
        private Sprite startButtonTexture;
        private Sprite startButtonHoverTexture;
        private Sprite exitButtonTexture;
        private Sprite exitButtonHoverTexture;
        private Sprite scoreButtonTexture;
        private Sprite scoreButtonHoverTexture;
        private Sprite infoButtonTexture;
        private Sprite infoButtonHoverTexture;
        private Sprite wolfpackTexture;
        private Vector2 wolfpackPos;
        private SoundEffect uiSoundEffect;
        /// <summary>
        /// Only one of these panels is meant to be visible at a time. HandleExitClicked and Draw
        /// both branch on their IsVisible flags.
        /// </summary>
        private Panel titleScreenPanel;
        private Panel scoreScreenPanel;
        private Panel infoScreenPanel;
        /// <summary>
        /// The cursor sprite is drawn last each frame at cursorPos, so it sits above the buttons
        /// and the text.
        /// </summary>
        private Sprite cursor;
        private Vector2 cursorPos;

        public TitleScene(bool ScoreListVisible = false)
        {
            scoreListVisible = ScoreListVisible;
            // cursorPos stays at the origin until the first Update copies the mouse position, so a
            // Draw before that puts the cursor in the top-left corner.
            cursorPos = Vector2.Zero;
        }

        public override void Initialize()
        {
            // Everything below reads song and sprite fields that only LoadContent assigns, so they
            // must be loaded by the time this call returns.
            base.Initialize();

            // Songs play at 0.75 and effects such as the click at 0.5 of full volume.
            Core.Audio.SongVolume = 0.75f;
            Core.Audio.SoundEffectVolume = 0.5f;

            // The opening song matches the panel shown first: the theme for the menu and the
            // high-score song when the list opens directly.
            if (!scoreListVisible)
                Core.Audio.PlaySong(_themeSong, true);
            else
                Core.Audio.PlaySong(_highscoreSong, true);

            // These are pixel positions in back-buffer coordinates. The title shares X = 93 with
            // the start button, so the two line up vertically.
            backGroundKlappePos = new Vector2(20, 40);
            titlePos = new Vector2(93, 113);
            wolfpackPos = new Vector2(105, 245);

            // Allow the user to close the game with the Escape key
            Core.ExitOnEscape = true;

            // This centers the mouse on the back buffer. For example, 800x480 gives (400, 240),
            // and the int cast truncates, so an odd width of 801 also gives 400.
            Core.Input.Mouse.SetPosition(
                (int)(Core.GraphicsDevice.PresentationParameters.BackBufferWidth * 0.5),
                (int)(Core.GraphicsDevice.PresentationParameters.BackBufferHeight * 0.5)
            );

            // The UI is built last because each button reads its size and texture from sprites
            // created in LoadContent.
            InitializeUI();
        }

        public override void LoadContent()
        {
            _themeSong  = Content.Load<Song>("audio/Irie_Irie_I-tal_-_Happ207574");
            _infoSong   = Content.Load<Song>("audio/TV_Toons_Classic_Carto159588");
            _highscoreSong = Content.Load<Song>("audio/Short_Circuits_-_Happy207200");

            _fontCSMS9_75    = Core.Content.Load<SpriteFont>("fonts/ComicSansMS9-75");
            _fontCSMS9italic  = Core.Content.Load<SpriteFont>("fonts/ComicSansMS9italic");
            _fontCSMS20_25bold    = Core.Content.Load<SpriteFont>("fonts/ComicSansMS20-25bold");
            _fontCSMS14_25bold   = Core.Content.Load<SpriteFont>("fonts/ComicSansMS14-25bold");

            // Every sprite below comes from this one atlas, so each name passed to CreateSprite
            // must match a region defined in that XML file.
            TextureAtlas atlas = TextureAtlas.FromFile(Content, "images/Mueckenjagd_Atlas.xml");

            cursor = atlas.CreateSprite("cursor");
            startButtonTexture = atlas.CreateSprite("start");
            startButtonHoverTexture = atlas.CreateSprite("starthover");
            exitButtonTexture = atlas.CreateSprite("exit");
            exitButtonHoverTexture = atlas.CreateSprite("exithover");
            scoreButtonTexture = atlas.CreateSprite("highscore");
            scoreButtonHoverTexture = atlas.CreateSprite("highscorehover");
            infoButtonTexture = atlas.CreateSprite("info");
            infoButtonHoverTexture = atlas.CreateSprite("infohover");
            wolfpackTexture = atlas.CreateSprite("wolfpack");
            backGround = atlas.CreateSprite("background");
            backGroundKlappe = atlas.CreateSprite("backgroundklappe");
            title = atlas.CreateSprite("title");

            // This single click sound is shared by all four button handlers.
            uiSoundEffect = Core.Content.Load<SoundEffect>("audio/Click");
        }

        private void InitializeUI()
        {
            // The root is emptied first because the panels are added to the global Gum root, which
            // would otherwise still hold controls added there earlier.
            GumService.Default.Root.Children.Clear();
            CreateTitlePanel();
            CreateScorePanel();
            CreateInfoPanel();
        }

        private void CreateTitlePanel()
        {
            titleScreenPanel = new Panel();
            // Filling the whole screen lets the buttons' absolute X/Y positions count from the
            // screen's top-left corner.
            titleScreenPanel.Dock(Dock.Fill);
            // The menu starts hidden when the scene opens on the high-score list, so the two
            // panels are never shown together.
            if (scoreListVisible)
                titleScreenPanel.IsVisible = false;
            titleScreenPanel.AddToRoot();
            titleScreenPanel.AddChild(CreateStartButton());
            titleScreenPanel.AddChild(CreateExitButton());
            titleScreenPanel.AddChild(CreateScoreButton());
            // The menu holds all four buttons, left to right: start (X 93), info (214), high score
            // (301) and exit (493).
            titleScreenPanel.AddChild(CreateInfoButton());
        }

        private void CreateScorePanel()
        {
            scoreScreenPanel = new Panel();
            scoreScreenPanel.Dock(Dock.Fill);
            if (!scoreListVisible)
                scoreScreenPanel.IsVisible = false;
            scoreScreenPanel.AddToRoot();
            // On this panel the exit button returns to the menu instead of quitting, which
            // HandleExitClicked decides from the visible panel.
            scoreScreenPanel.AddChild(CreateExitButton());
        }

        private void CreateInfoPanel()
        {
            infoScreenPanel = new Panel();
            infoScreenPanel.Dock(Dock.Fill);
            // The info panel always starts hidden; only HandleInfoClicked shows it.
            infoScreenPanel.IsVisible = false;
            infoScreenPanel.AddToRoot();
            infoScreenPanel.AddChild(CreateExitButton());
        }

        private Button CreateStartButton()
        {
            // X and Y are absolute pixels, and the width and height copy the atlas region so the
            // clickable area matches the image exactly. Text is null so no label is drawn over the
            // picture.
            var startButton = new Button
            {
                X = 93,
                Y = 387,
                Width = startButtonTexture.Region.SourceRectangle.Width,
                WidthUnits = DimensionUnitType.Absolute,
                Height = startButtonTexture.Region.SourceRectangle.Height,
                HeightUnits = DimensionUnitType.Absolute,
                Text = null
            };
            startButton.Click += HandleStartClicked;
            // The cast assumes Gum creates the default V3 button visual. With any other visual
            // type it throws InvalidCastException at setup.
            DefaultVisuals.V3.ButtonVisual startVisual = (DefaultVisuals.V3.ButtonVisual)startButton.Visual;
            startVisual.Background.Texture = startButtonTexture.Region.Texture;
            // Custom addressing makes Gum draw only the Top/Left/Width/Height rectangle of the
            // texture, which is this button's region of the shared atlas rather than the whole
            // sheet.
            startVisual.Background.TextureAddress = TextureAddress.Custom;
            startVisual.Background.TextureTop = startButtonTexture.Region.SourceRectangle.Top;
            startVisual.Background.TextureLeft = startButtonTexture.Region.SourceRectangle.Left;
            startVisual.Background.TextureHeight = startButtonTexture.Region.SourceRectangle.Height;
            startVisual.Background.TextureWidth = startButtonTexture.Region.SourceRectangle.Width;
            // The normal look is set directly here so the button shows its picture before any
            // state has been applied.
            startVisual.BackgroundColor = Color.White;


            // With the pushed state emptied, pressing the button leaves its current hover or
            // normal image unchanged.
            startVisual.States.Pushed.Clear();

            startVisual.States.Enabled.Clear();
            // Enabled runs when the pointer leaves the button and restores the normal atlas region
            // that the hover state replaced.
            startVisual.States.Enabled.Apply = () =>
            {
                startVisual.Background.Texture = startButtonTexture.Region.Texture;
                startVisual.Background.TextureAddress = TextureAddress.Custom;
                startVisual.Background.TextureTop = startButtonTexture.Region.SourceRectangle.Top;
                startVisual.Background.TextureLeft = startButtonTexture.Region.SourceRectangle.Left;
                startVisual.Background.TextureHeight = startButtonTexture.Region.SourceRectangle.Height;
                startVisual.Background.TextureWidth = startButtonTexture.Region.SourceRectangle.Width;
                startVisual.BackgroundColor = Color.White;
            };

            startVisual.States.Highlighted.Clear();
            // Highlighted runs while the pointer is over the button and swaps in the hover region,
            // whose size is expected to match the normal one because the button size stays fixed.
            startVisual.States.Highlighted.Apply = () =>
            {
                startVisual.Background.Texture = startButtonHoverTexture.Region.Texture;
                startVisual.Background.TextureAddress = TextureAddress.Custom;
                startVisual.Background.TextureTop = startButtonHoverTexture.Region.SourceRectangle.Top;
                startVisual.Background.TextureLeft = startButtonHoverTexture.Region.SourceRectangle.Left;
                startVisual.Background.TextureHeight = startButtonHoverTexture.Region.SourceRectangle.Height;
                startVisual.Background.TextureWidth = startButtonHoverTexture.Region.SourceRectangle.Width;
                startVisual.Background.Color = Color.White;
            };

            return startButton;
        }

        private Button CreateExitButton()
        {
            // This method is called once per panel, so each panel gets its own exit Button, all at
            // the same spot and all wired to HandleExitClicked.
            var exitButton = new Button
            {
                X = 493,
                Y = 387,
                Width = exitButtonTexture.Region.SourceRectangle.Width,
                WidthUnits = DimensionUnitType.Absolute,
                Height = exitButtonTexture.Region.SourceRectangle.Height,
                HeightUnits = DimensionUnitType.Absolute,
                Text = null
            };
            exitButton.Click += HandleExitClicked;
            DefaultVisuals.V3.ButtonVisual exitVisual = (DefaultVisuals.V3.ButtonVisual)exitButton.Visual;

            exitVisual.Background.Texture = exitButtonTexture.Region.Texture;
            exitVisual.Background.TextureAddress = TextureAddress.Custom;
            exitVisual.Background.TextureTop = exitButtonTexture.Region.SourceRectangle.Top;
            exitVisual.Background.TextureLeft = exitButtonTexture.Region.SourceRectangle.Left;
            exitVisual.Background.TextureHeight = exitButtonTexture.Region.SourceRectangle.Height;
            exitVisual.Background.TextureWidth = exitButtonTexture.Region.SourceRectangle.Width;
            exitVisual.BackgroundColor = Color.White;

            // As with the start button, pressing leaves the look unchanged and only hover swaps
            // the image.
            exitVisual.States.Pushed.Clear();

            exitVisual.States.Enabled.Clear();
            exitVisual.States.Enabled.Apply = () =>
            {
                exitVisual.Background.Texture = exitButtonTexture.Region.Texture;
                exitVisual.Background.TextureAddress = TextureAddress.Custom;
                exitVisual.Background.TextureTop = exitButtonTexture.Region.SourceRectangle.Top;
                exitVisual.Background.TextureLeft = exitButtonTexture.Region.SourceRectangle.Left;
                exitVisual.Background.TextureHeight = exitButtonTexture.Region.SourceRectangle.Height;
                exitVisual.Background.TextureWidth = exitButtonTexture.Region.SourceRectangle.Width;
                exitVisual.BackgroundColor = Color.White;
            };

            exitVisual.States.Highlighted.Clear();
            exitVisual.States.Highlighted.Apply = () =>
            {
                exitVisual.Background.Texture = exitButtonHoverTexture.Region.Texture;
                exitVisual.Background.TextureAddress = TextureAddress.Custom;
                exitVisual.Background.TextureTop = exitButtonHoverTexture.Region.SourceRectangle.Top;
                exitVisual.Background.TextureLeft = exitButtonHoverTexture.Region.SourceRectangle.Left;
                exitVisual.Background.TextureHeight = exitButtonHoverTexture.Region.SourceRectangle.Height;
                exitVisual.Background.TextureWidth = exitButtonHoverTexture.Region.SourceRectangle.Width;
                exitVisual.Background.Color = Color.White;
            };

            return exitButton;
        }

        private Button CreateScoreButton()
        {
            // The high-score button follows the same construction as the start button, at X 301.
            var scoreButton = new Button
            {
                X = 301,
                Y = 387,
                Width = scoreButtonTexture.Region.SourceRectangle.Width,
                WidthUnits = DimensionUnitType.Absolute,
                Height = scoreButtonTexture.Region.SourceRectangle.Height,
                HeightUnits = DimensionUnitType.Absolute,
                Text = null
            };
            scoreButton.Click += HandleScoreClicked;
            DefaultVisuals.V3.ButtonVisual scoreVisual = (DefaultVisuals.V3.ButtonVisual)scoreButton.Visual;
            scoreVisual.Background.Texture = scoreButtonTexture.Region.Texture;
            scoreVisual.Background.TextureAddress = TextureAddress.Custom;
            scoreVisual.Background.TextureTop = scoreButtonTexture.Region.SourceRectangle.Top;
            scoreVisual.Background.TextureLeft = scoreButtonTexture.Region.SourceRectangle.Left;
            scoreVisual.Background.TextureHeight = scoreButtonTexture.Region.SourceRectangle.Height;
            scoreVisual.Background.TextureWidth = scoreButtonTexture.Region.SourceRectangle.Width;
            scoreVisual.BackgroundColor = Color.White;

            scoreVisual.States.Pushed.Clear();

            scoreVisual.States.Enabled.Clear();
            scoreVisual.States.Enabled.Apply = () =>
            {
                scoreVisual.Background.Texture = scoreButtonTexture.Region.Texture;
                scoreVisual.Background.TextureAddress = TextureAddress.Custom;
                scoreVisual.Background.TextureTop = scoreButtonTexture.Region.SourceRectangle.Top;
                scoreVisual.Background.TextureLeft = scoreButtonTexture.Region.SourceRectangle.Left;
                scoreVisual.Background.TextureHeight = scoreButtonTexture.Region.SourceRectangle.Height;
                scoreVisual.Background.TextureWidth = scoreButtonTexture.Region.SourceRectangle.Width;
                scoreVisual.Background.Color = Color.White;
            };

            scoreVisual.States.Highlighted.Clear();
            scoreVisual.States.Highlighted.Apply = () =>
            {
                scoreVisual.Background.Texture = scoreButtonHoverTexture.Region.Texture;
                scoreVisual.Background.TextureAddress = TextureAddress.Custom;
                scoreVisual.Background.TextureTop = scoreButtonHoverTexture.Region.SourceRectangle.Top;
                scoreVisual.Background.TextureLeft = scoreButtonHoverTexture.Region.SourceRectangle.Left;
                scoreVisual.Background.TextureHeight = scoreButtonHoverTexture.Region.SourceRectangle.Height;
                scoreVisual.Background.TextureWidth = scoreButtonHoverTexture.Region.SourceRectangle.Width;
                scoreVisual.Background.Color = Color.White;
            };

            return scoreButton;
        }

        private Button CreateInfoButton()
        {
            // The info button follows the same construction, at X 214.
            var infoButton = new Button
            {
                X = 214,
                Y = 387,
                Width = infoButtonTexture.Region.SourceRectangle.Width,
                WidthUnits = DimensionUnitType.Absolute,
                Height = infoButtonTexture.Region.SourceRectangle.Height,
                HeightUnits = DimensionUnitType.Absolute,
                Text = null
            };
            infoButton.Click += HandleInfoClicked;
            DefaultVisuals.V3.ButtonVisual infoVisual = (DefaultVisuals.V3.ButtonVisual)infoButton.Visual;
            infoVisual.Background.Texture = infoButtonTexture.Region.Texture;
            infoVisual.Background.TextureAddress = TextureAddress.Custom;
            infoVisual.Background.TextureTop = infoButtonTexture.Region.SourceRectangle.Top;
            infoVisual.Background.TextureLeft = infoButtonTexture.Region.SourceRectangle.Left;
            infoVisual.Background.TextureHeight = infoButtonTexture.Region.SourceRectangle.Height;
            infoVisual.Background.TextureWidth = infoButtonTexture.Region.SourceRectangle.Width;
            infoVisual.BackgroundColor = Color.White;

            infoVisual.States.Pushed.Clear();

            infoVisual.States.Enabled.Clear();
            infoVisual.States.Enabled.Apply = () =>
            {
                infoVisual.Background.Texture = infoButtonTexture.Region.Texture;
                infoVisual.Background.TextureAddress = TextureAddress.Custom;
                infoVisual.Background.TextureTop = infoButtonTexture.Region.SourceRectangle.Top;
                infoVisual.Background.TextureLeft = infoButtonTexture.Region.SourceRectangle.Left;
                infoVisual.Background.TextureHeight = infoButtonTexture.Region.SourceRectangle.Height;
                infoVisual.Background.TextureWidth = infoButtonTexture.Region.SourceRectangle.Width;
                infoVisual.Background.Color = Color.White;
            };

            infoVisual.States.Highlighted.Clear();
            infoVisual.States.Highlighted.Apply = () =>
            {
                infoVisual.Background.Texture = infoButtonHoverTexture.Region.Texture;
                infoVisual.Background.TextureAddress = TextureAddress.Custom;
                infoVisual.Background.TextureTop = infoButtonHoverTexture.Region.SourceRectangle.Top;
                infoVisual.Background.TextureLeft = infoButtonHoverTexture.Region.SourceRectangle.Left;
                infoVisual.Background.TextureHeight = infoButtonHoverTexture.Region.SourceRectangle.Height;
                infoVisual.Background.TextureWidth = infoButtonHoverTexture.Region.SourceRectangle.Width;
                infoVisual.Background.Color = Color.White;
            };

            return infoButton;
        }

        /// <summary>
        /// The menu song is stopped before the scene switch, and the click is played just before
        /// the game scene is created.
        /// </summary>
        private void HandleStartClicked(object sender, System.EventArgs e)
        {
            Core.Audio.StopSong();
            Core.Audio.PlaySoundEffect(uiSoundEffect);
            Core.ChangeScene(new GameScene());
        }

        /// <summary>
        /// All three exit buttons share this handler, which works out what to do from which panel
        /// is visible.
        /// </summary>
        private void HandleExitClicked(object sender, System.EventArgs e)
        {
            Core.Audio.PlaySoundEffect(uiSoundEffect);
            // This check must stay first. The branches below make the menu visible, so if they
            // came first, the same click would then see the menu and quit the game.
            if (titleScreenPanel.IsVisible == true)
            {
                Core.Audio.StopSong();
                Core.Instance.Exit();
            }
            // From the high-score list, the menu is shown again and the theme song restarts.
            if (scoreScreenPanel.IsVisible == true)
            {
                titleScreenPanel.IsVisible = true;
                scoreScreenPanel.IsVisible = false;
                Core.Audio.PlaySong(_themeSong, true);
            }
            // From the info panel, the same return to the menu happens. The branch above leaves
            // the info panel hidden, so at most one of these two branches runs per click.
            if (infoScreenPanel.IsVisible == true)
            {
                titleScreenPanel.IsVisible = true;
                infoScreenPanel.IsVisible = false;
                Core.Audio.PlaySong(_themeSong, true);
            }
        }

        /// <summary>
        /// This handler hides the menu, shows the high-score list and switches to its song. Draw
        /// fills in the list itself each frame.
        /// </summary>
        private void HandleScoreClicked(object sender, System.EventArgs e)
        {
            Core.Audio.PlaySoundEffect(uiSoundEffect);
            titleScreenPanel.IsVisible = false;
            scoreScreenPanel.IsVisible = true;
            Core.Audio.PlaySong(_highscoreSong, true);
        }

        /// <summary>
        /// This handler hides the menu, shows the info panel and switches to its song. The info
        /// text comes from Draw, not from Gum controls.
        /// </summary>
        private void HandleInfoClicked(object sender, System.EventArgs e)
        {
            Core.Audio.PlaySoundEffect(uiSoundEffect);
            titleScreenPanel.IsVisible = false;
            infoScreenPanel.IsVisible = true;
            Core.Audio.PlaySong(_infoSong, true);
        }

        /// <summary>
        /// Update runs every frame: it stores the mouse position for the cursor sprite and passes
        /// the frame to Gum.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            cursorPos = new Vector2(Core.Input.Mouse.X, Core.Input.Mouse.Y);

            // Gum's update drives the hover states and the Click events, so the handlers above run
            // from inside this call.
            GumService.Default.Update(gameTime);
        }

        /// <summary>
        /// Drawing happens in three layers: a batch for the backdrop, then the Gum buttons, then a
        /// second batch for text and the cursor so they appear above the buttons.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Clears the entire screen with a cornflower blue color.
            Core.GraphicsDevice.Clear(Color.CornflowerBlue);

            // Start the sprite batch using the SpriteSortMode.Deferred.
            Core.SpriteBatch.Begin(SpriteSortMode.Deferred, null, SamplerState.PointClamp, null, null, null, null);

            // PointClamp sampling in both batches keeps the atlas sprites sharp instead of
            // filtering them.
            backGround.Draw(Core.SpriteBatch, Vector2.Zero);
            backGroundKlappe.Draw(Core.SpriteBatch, backGroundKlappePos);
            // The title image appears only on the menu; the high-score and info screens draw their
            // own text in that area.
            if (infoScreenPanel.IsVisible == false && scoreScreenPanel.IsVisible == false)
                title.Draw(Core.SpriteBatch, titlePos);

            Core.SpriteBatch.End();

            // The first batch is ended before Gum draws, so the buttons are layered over the
            // backdrop rather than mixed into the batch.
            GumService.Default.Draw();

            Core.SpriteBatch.Begin(SpriteSortMode.Deferred, null, SamplerState.PointClamp, null, null, null, null);


            if (infoScreenPanel.IsVisible == true)
            {
                float offSet = 60;
                Core.SpriteBatch.DrawString(_fontCSMS9_75, "Erledige so viele Mücken wie Du kannst. Du hast 3 Minuten Zeit.", new Vector2(offSet, 80f), Color.LightYellow);
                Core.SpriteBatch.DrawString(_fontCSMS9_75, "Zur Verfügung steht dir eine Mücken-Klatsche und ein Mücken-Spray.", new Vector2(offSet, 100f), Color.LightYellow);
                Core.SpriteBatch.DrawString(_fontCSMS9_75, "Mit der rechten Maustaste kannst Du zwischen der Klatsche", new Vector2(offSet, 120f), Color.LightYellow);
                Core.SpriteBatch.DrawString(_fontCSMS9_75, "und dem Spray umschalten. Viel Erfolg!", new Vector2(offSet, 140f), Color.LightYellow);

                // The credit line at y = 190 is followed by the small logo at wolfpackPos (105,
                // 245), to the left of the second column.
                Core.SpriteBatch.DrawString(_fontCSMS9italic, "Mückenjagd (c) 2002-2026 Max Mustermann", new Vector2(offSet, 190f), Color.LightYellow);
                wolfpackTexture.Draw(Core.SpriteBatch, wolfpackPos);

                // The second column moves to x = 240 and continues in 20-pixel steps from y = 240
                // to y = 320, beside the logo.
                offSet = 240;
                Core.SpriteBatch.DrawString(_fontCSMS9italic, "erstellt mit:", new Vector2(offSet, 240f), Color.LightYellow);
                Core.SpriteBatch.DrawString(_fontCSMS9_75, "MonoGame Framework (monogame.net)", new Vector2(offSet, 260f), Color.LightYellow);
                Core.SpriteBatch.DrawString(_fontCSMS9_75, "UI Gum FlatRedBall (docs.flatredball.com/gum)", new Vector2(offSet, 280f), Color.LightYellow);
                Core.SpriteBatch.DrawString(_fontCSMS9italic, "Musik und Sound:", new Vector2(offSet, 300f), Color.LightYellow);
                Core.SpriteBatch.DrawString(_fontCSMS9_75, "www.SoundDogs.com", new Vector2(offSet, 320f), Color.LightYellow);
            }
            if (scoreScreenPanel.IsVisible == true)
            {
                // The heading sits at (60, 80) in the large bold font, and the rows start below it
                // at y = 120.
                Core.SpriteBatch.DrawString(_fontCSMS20_25bold, "High Scores", new Vector2(60, 80), Color.LightYellow);
                int newLine = 0;
                // Scores are sorted highest first. OrderByDescending is stable, so tied scores
                // keep their order from Game1.ScoreList.
                foreach (GameObjects.HighScore h in Game1.ScoreList.OrderByDescending(x => x.Score))
                {
                    // Entries with a score of zero or less are not drawn. Because the list is
                    // sorted high to low, they can only leave empty rows at the end.
                    if (h.Score > 0)
                    {
                        // Each row is 25 pixels lower than the last, with the name at x = 120 and
                        // the score at x = 350. For example, the third entry (newLine 2) is drawn
                        // at y = 170.
                        Core.SpriteBatch.DrawString(_fontCSMS14_25bold, h.Name, new Vector2(120, 120 + 25 * (newLine)), Color.LightYellow);
                        Core.SpriteBatch.DrawString(_fontCSMS14_25bold, h.Score.ToString(), new Vector2(350, 120 + 25 * (newLine)), Color.LightYellow);
                    }
                    // The row counter advances even for entries that are not drawn, so skipped
                    // entries still count toward the limit below.
                    newLine++;
                    // At most ten entries are considered, so the last possible row sits at y = 120
                    // + 25 * 9 = 345.
                    if (newLine == 10)
                        break;
                }
            }

            // The cursor is drawn last in the final batch, so it stays on top of every other
            // layer.
            cursor.Draw(Core.SpriteBatch, cursorPos);
            Core.SpriteBatch.End();
        }
    }
}
