/*
 * Runs one timed round of swatting. Initialize creates the player and the effect and creature
 * objects, and LoadContent fills their sprite and sound arrays from one texture atlas. Each Update
 * counts down the round time, handles tool switching and clicks, and then passes the click flag, a
 * cursor circle and the shared player, blood, points and gift-cloud objects to the mosquitoes and
 * insects. When the time reaches zero, the score is added to Game1.ScoreList, the best ten are
 * written to disk and the title scene takes over. Draw layers backgrounds, creatures, effects,
 * text and then the cursor with its power bar.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Mueckenjagd.GameObjects;
using System;
using System.IO;
using System.Text;
using System.Linq;
using WolfpackLibrary;
using WolfpackLibrary.Graphics;
using WolfpackLibrary.Input;
using WolfpackLibrary.Primitives;
using WolfpackLibrary.Scenes;

namespace Mueckenjagd.Scenes;

/// <summary>
/// Spielszene
/// </summary>


public class GameScene : Scene
{
    /// <summary>
    /// Picks one of the three variants in klatscheSound and doseSound; Next(0,3) returns 0, 1 or 2.
    /// </summary>
    private readonly Random rnd = new Random();
    /// <summary>
    /// Screen position of the score text. countDownOffset below is the position of the remaining
    /// time, and backGround3Pos places the third background layer 441 pixels from the left edge.
    /// </summary>
    private Vector2 pointsOffset = new Vector2(550, 5);
    private Vector2 countDownOffset = new Vector2(20,5);
    private Vector2 backGround3Pos = new Vector2(441, 0);
    
    #region Sprites
    /// <summary>
    /// Holds the score, the remaining time, the active tool and the two power values that Update
    /// reads and changes.
    /// </summary>
    private Player player;
    private SpriteFont _fontCSMS20_25bold;
    private Sprite backGround;
    private Sprite backGround2;
    private Sprite backGround3;      
    /// <summary>
    /// Mouse position of the current frame; it is used as the draw position of the tool sprite and
    /// as the point where a gift cloud is placed.
    /// </summary>
    private Vector2 cursorPos = Vector2.Zero;
    private Sprite klatsche;
    private Sprite dose;
    private Moskitos moskitos;
    private Insects insects;
    private BloodParticle bloodParticle;
    private Points points;
    private GiftCloud giftcloud;
    #endregion

    #region Sound
    /// <summary>
    /// Three variants each, indexed by rnd so repeated clicks do not always sound the same.
    /// </summary>
    private SoundEffect[] klatscheSound = new SoundEffect[3];
    private SoundEffect[] doseSound = new SoundEffect[3];
    private SoundEffect wechselSound;

    private SoundEffect countdownSound;
    /// <summary>
    /// The condition for the warning stays true for every frame once the time is under 10 seconds.
    /// This flag makes the sound play once per GameScene instance, and timeOutPlayed does the same
    /// for the 3-second sound.
    /// </summary>
    private bool countdownPlayed;

    private SoundEffect timeOut;
    private bool timeOutPlayed;
    #endregion

    /// <summary>
    /// Escape exit is turned off because CheckKeyboardInput uses Escape to return to the title
    /// scene. The helper objects are created here because LoadContent writes into their arrays, so
    /// they must exist before it runs.
    /// </summary>
    public override void Initialize()
    {
        // Prevent the game from closing when pressing the escape key
        Core.ExitOnEscape = false;

        // Centres the mouse on the back buffer; with a 640 by 480 buffer this is (320, 240).
        Core.Input.Mouse.SetPosition((int)(Core.GraphicsDevice.PresentationParameters.BackBufferWidth * 0.5), (int)(Core.GraphicsDevice.PresentationParameters.BackBufferHeight * 0.5));

        player = new Player();
        moskitos = new Moskitos();
        insects = new Insects();
        bloodParticle = new BloodParticle();
        points = new Points();
        giftcloud = new GiftCloud();


        base.Initialize();
    }

    /// <summary>
    /// The font comes from Core.Content; the atlas and sounds come from the scene's Content. In
    /// every frame array, slot i gets the atlas region whose number suffix is i + 1, so animation
    /// order follows the numbering in the atlas.
    /// </summary>
    public override void LoadContent()
    {
        _fontCSMS20_25bold = Core.Content.Load<SpriteFont>("fonts/ComicSansMS20-25bold");

        TextureAtlas atlas = TextureAtlas.FromFile(Content, "images/Mueckenjagd_Atlas.xml");

        backGround = atlas.CreateSprite("background");
        backGround2 = atlas.CreateSprite("background2");
        backGround3 = atlas.CreateSprite("background3");
        klatsche = atlas.CreateSprite("klatsche");
        dose = atlas.CreateSprite("dose");

        // Four frames each for the mosquito start, left and right animations.
        moskitos.startSprite[0] = atlas.CreateSprite("moskito-start-1");
        moskitos.startSprite[1] = atlas.CreateSprite("moskito-start-2");
        moskitos.startSprite[2] = atlas.CreateSprite("moskito-start-3");
        moskitos.startSprite[3] = atlas.CreateSprite("moskito-start-4");

        moskitos.leftSprite[0] = atlas.CreateSprite("moskito-links-1");
        moskitos.leftSprite[1] = atlas.CreateSprite("moskito-links-2");
        moskitos.leftSprite[2] = atlas.CreateSprite("moskito-links-3");
        moskitos.leftSprite[3] = atlas.CreateSprite("moskito-links-4");

        moskitos.rightSprite[0] = atlas.CreateSprite("moskito-rechts-1");
        moskitos.rightSprite[1] = atlas.CreateSprite("moskito-rechts-2");
        moskitos.rightSprite[2] = atlas.CreateSprite("moskito-rechts-3");
        moskitos.rightSprite[3] = atlas.CreateSprite("moskito-rechts-4");

        // Sound variants for mosquito start, flight and hit; the arrays hold 3, 6 and 3 of them
        // here.
        moskitos.startSound[0] = Content.Load<SoundEffect>("audio/MoskStart");
        moskitos.startSound[1] = Content.Load<SoundEffect>("audio/MoskStart1");
        moskitos.startSound[2] = Content.Load<SoundEffect>("audio/MoskStart2");

        moskitos.flySound[0] = Content.Load<SoundEffect>("audio/MoskFly1");
        moskitos.flySound[1] = Content.Load<SoundEffect>("audio/MoskFly2");
        moskitos.flySound[2] = Content.Load<SoundEffect>("audio/MoskFly3");
        moskitos.flySound[3] = Content.Load<SoundEffect>("audio/MoskFly4");
        moskitos.flySound[4] = Content.Load<SoundEffect>("audio/MoskFly5");
        moskitos.flySound[5] = Content.Load<SoundEffect>("audio/MoskFly6");

        moskitos.hitSound[0] = Content.Load<SoundEffect>("audio/MoskHit");
        moskitos.hitSound[1] = Content.Load<SoundEffect>("audio/MoskHit1");
        moskitos.hitSound[2] = Content.Load<SoundEffect>("audio/MoskHit2");

        // Frame sets differ in length: 25 worm frames, 6 centipede frames, 18 bug frames, 24 fly
        // frames and 27 spider frames are assigned below.
        insects.wurmSprite[0] = atlas.CreateSprite("wurm-1");
        insects.wurmSprite[1] = atlas.CreateSprite("wurm-2");
        insects.wurmSprite[2] = atlas.CreateSprite("wurm-3");
        insects.wurmSprite[3] = atlas.CreateSprite("wurm-4");
        insects.wurmSprite[4] = atlas.CreateSprite("wurm-5");
        insects.wurmSprite[5] = atlas.CreateSprite("wurm-6");
        insects.wurmSprite[6] = atlas.CreateSprite("wurm-7");
        insects.wurmSprite[7] = atlas.CreateSprite("wurm-8");
        insects.wurmSprite[8] = atlas.CreateSprite("wurm-9");
        insects.wurmSprite[9] = atlas.CreateSprite("wurm-10");
        insects.wurmSprite[10] = atlas.CreateSprite("wurm-11");
        insects.wurmSprite[11] = atlas.CreateSprite("wurm-12");
        insects.wurmSprite[12] = atlas.CreateSprite("wurm-13");
        insects.wurmSprite[13] = atlas.CreateSprite("wurm-14");
        insects.wurmSprite[14] = atlas.CreateSprite("wurm-15");
        insects.wurmSprite[15] = atlas.CreateSprite("wurm-16");
        insects.wurmSprite[16] = atlas.CreateSprite("wurm-17");
        insects.wurmSprite[17] = atlas.CreateSprite("wurm-18");
        insects.wurmSprite[18] = atlas.CreateSprite("wurm-19");
        insects.wurmSprite[19] = atlas.CreateSprite("wurm-20");
        insects.wurmSprite[20] = atlas.CreateSprite("wurm-21");
        insects.wurmSprite[21] = atlas.CreateSprite("wurm-22");
        insects.wurmSprite[22] = atlas.CreateSprite("wurm-23");
        insects.wurmSprite[23] = atlas.CreateSprite("wurm-24");
        insects.wurmSprite[24] = atlas.CreateSprite("wurm-25");

        insects.tausendfussSprite[0] = atlas.CreateSprite("1000fuss-1");
        insects.tausendfussSprite[1] = atlas.CreateSprite("1000fuss-2");
        insects.tausendfussSprite[2] = atlas.CreateSprite("1000fuss-3");
        insects.tausendfussSprite[3] = atlas.CreateSprite("1000fuss-4");
        insects.tausendfussSprite[4] = atlas.CreateSprite("1000fuss-5");
        insects.tausendfussSprite[5] = atlas.CreateSprite("1000fuss-6");

        insects.bugSprite[0] = atlas.CreateSprite("bug-1");
        insects.bugSprite[1] = atlas.CreateSprite("bug-2");
        insects.bugSprite[2] = atlas.CreateSprite("bug-3");
        insects.bugSprite[3] = atlas.CreateSprite("bug-4");
        insects.bugSprite[4] = atlas.CreateSprite("bug-5");
        insects.bugSprite[5] = atlas.CreateSprite("bug-6");
        insects.bugSprite[6] = atlas.CreateSprite("bug-7");
        insects.bugSprite[7] = atlas.CreateSprite("bug-8");
        insects.bugSprite[8] = atlas.CreateSprite("bug-9");
        insects.bugSprite[9] = atlas.CreateSprite("bug-10");
        insects.bugSprite[10] = atlas.CreateSprite("bug-11");
        insects.bugSprite[11] = atlas.CreateSprite("bug-12");
        insects.bugSprite[12] = atlas.CreateSprite("bug-13");
        insects.bugSprite[13] = atlas.CreateSprite("bug-14");
        insects.bugSprite[14] = atlas.CreateSprite("bug-15");
        insects.bugSprite[15] = atlas.CreateSprite("bug-16");
        insects.bugSprite[16] = atlas.CreateSprite("bug-17");
        insects.bugSprite[17] = atlas.CreateSprite("bug-18");

        insects.fliegeSprite[0] = atlas.CreateSprite("fliege-1");
        insects.fliegeSprite[1] = atlas.CreateSprite("fliege-2");
        insects.fliegeSprite[2] = atlas.CreateSprite("fliege-3");
        insects.fliegeSprite[3] = atlas.CreateSprite("fliege-4");
        insects.fliegeSprite[4] = atlas.CreateSprite("fliege-5");
        insects.fliegeSprite[5] = atlas.CreateSprite("fliege-6");
        insects.fliegeSprite[6] = atlas.CreateSprite("fliege-7");
        insects.fliegeSprite[7] = atlas.CreateSprite("fliege-8");
        insects.fliegeSprite[8] = atlas.CreateSprite("fliege-9");
        insects.fliegeSprite[9] = atlas.CreateSprite("fliege-10");
        insects.fliegeSprite[10] = atlas.CreateSprite("fliege-11");
        insects.fliegeSprite[11] = atlas.CreateSprite("fliege-12");
        insects.fliegeSprite[12] = atlas.CreateSprite("fliege-13");
        insects.fliegeSprite[13] = atlas.CreateSprite("fliege-14");
        insects.fliegeSprite[14] = atlas.CreateSprite("fliege-15");
        insects.fliegeSprite[15] = atlas.CreateSprite("fliege-16");
        insects.fliegeSprite[16] = atlas.CreateSprite("fliege-17");
        insects.fliegeSprite[17] = atlas.CreateSprite("fliege-18");
        insects.fliegeSprite[18] = atlas.CreateSprite("fliege-19");
        insects.fliegeSprite[19] = atlas.CreateSprite("fliege-20");
        insects.fliegeSprite[20] = atlas.CreateSprite("fliege-21");
        insects.fliegeSprite[21] = atlas.CreateSprite("fliege-22");
        insects.fliegeSprite[22] = atlas.CreateSprite("fliege-23");
        insects.fliegeSprite[23] = atlas.CreateSprite("fliege-24");

        insects.spinneSprite[0] = atlas.CreateSprite("spinne-1");
        insects.spinneSprite[1] = atlas.CreateSprite("spinne-2");
        insects.spinneSprite[2] = atlas.CreateSprite("spinne-3");
        insects.spinneSprite[3] = atlas.CreateSprite("spinne-4");
        insects.spinneSprite[4] = atlas.CreateSprite("spinne-5");
        insects.spinneSprite[5] = atlas.CreateSprite("spinne-6");
        insects.spinneSprite[6] = atlas.CreateSprite("spinne-7");
        insects.spinneSprite[7] = atlas.CreateSprite("spinne-8");
        insects.spinneSprite[8] = atlas.CreateSprite("spinne-9");
        insects.spinneSprite[9] = atlas.CreateSprite("spinne-10");
        insects.spinneSprite[10] = atlas.CreateSprite("spinne-11");
        insects.spinneSprite[11] = atlas.CreateSprite("spinne-12");
        insects.spinneSprite[12] = atlas.CreateSprite("spinne-13");
        insects.spinneSprite[13] = atlas.CreateSprite("spinne-14");
        insects.spinneSprite[14] = atlas.CreateSprite("spinne-15");
        insects.spinneSprite[15] = atlas.CreateSprite("spinne-16");
        insects.spinneSprite[16] = atlas.CreateSprite("spinne-17");
        insects.spinneSprite[17] = atlas.CreateSprite("spinne-18");
        insects.spinneSprite[18] = atlas.CreateSprite("spinne-19");
        insects.spinneSprite[19] = atlas.CreateSprite("spinne-20");
        insects.spinneSprite[20] = atlas.CreateSprite("spinne-21");
        insects.spinneSprite[21] = atlas.CreateSprite("spinne-22");
        insects.spinneSprite[22] = atlas.CreateSprite("spinne-23");
        insects.spinneSprite[23] = atlas.CreateSprite("spinne-24");
        insects.spinneSprite[24] = atlas.CreateSprite("spinne-25");
        insects.spinneSprite[25] = atlas.CreateSprite("spinne-26");
        insects.spinneSprite[26] = atlas.CreateSprite("spinne-27");


        insects.faultSound = Content.Load<SoundEffect>("audio/fault");
        insects.fliegeSound = Content.Load<SoundEffect>("audio/fliege");
        
        bloodParticle.bloodSprite[0] = atlas.CreateSprite("blut-1");
        bloodParticle.bloodSprite[1] = atlas.CreateSprite("blut-2");
        bloodParticle.bloodSprite[2] = atlas.CreateSprite("blut-3");
        bloodParticle.bloodSprite[3] = atlas.CreateSprite("blut-4");
        bloodParticle.bloodSprite[4] = atlas.CreateSprite("blut-5");
        bloodParticle.bloodSprite[5] = atlas.CreateSprite("blut-6");
        bloodParticle.bloodSprite[6] = atlas.CreateSprite("blut-7");
        bloodParticle.bloodSprite[7] = atlas.CreateSprite("blut-8");

        // Digit sprites sit at the index equal to the digit, so a digit value can index the array
        // directly.
        points.numberSprite[0] = atlas.CreateSprite("zahl-0");
        points.numberSprite[1] = atlas.CreateSprite("zahl-1");
        points.numberSprite[2] = atlas.CreateSprite("zahl-2");
        points.numberSprite[3] = atlas.CreateSprite("zahl-3");
        points.numberSprite[4] = atlas.CreateSprite("zahl-4");
        points.numberSprite[5] = atlas.CreateSprite("zahl-5");
        points.numberSprite[6] = atlas.CreateSprite("zahl-6");
        points.numberSprite[7] = atlas.CreateSprite("zahl-7");
        points.numberSprite[8] = atlas.CreateSprite("zahl-8");
        points.numberSprite[9] = atlas.CreateSprite("zahl-9");

        // Index 10, right after the digits, holds the minus sign.
        points.numberSprite[10] = atlas.CreateSprite("minus");

        giftcloud.giftSprite[0] = atlas.CreateSprite("gift-1");
        giftcloud.giftSprite[1] = atlas.CreateSprite("gift-2");
        giftcloud.giftSprite[2] = atlas.CreateSprite("gift-3");
        giftcloud.giftSprite[3] = atlas.CreateSprite("gift-4");
        giftcloud.giftSprite[4] = atlas.CreateSprite("gift-5");

        klatscheSound[0] = Content.Load<SoundEffect>("audio/Klatsche");
        klatscheSound[1] = Content.Load<SoundEffect>("audio/Klatsche1");
        klatscheSound[2] = Content.Load<SoundEffect>("audio/Klatsche3");

        doseSound[0] = Content.Load<SoundEffect>("audio/Gift");
        doseSound[1] = Content.Load<SoundEffect>("audio/Gift2");
        doseSound[2] = Content.Load<SoundEffect>("audio/Gift3");

        wechselSound = Content.Load<SoundEffect>("audio/Wechsel");

        countdownSound = Content.Load<SoundEffect>("audio/Counter");

        timeOut = Content.Load<SoundEffect>("audio/GameOut");
    }

    /// <summary>
    /// The order of steps matters: the score text and cursor are refreshed and time is subtracted
    /// first, then keyboard, sounds and the round end are checked. After that the tool and click
    /// state is set, and only then are the creatures updated with that state.
    /// </summary>
    public override void Update(GameTime gameTime)
    {   
        // Cached as text so Draw uses the score as it was at the start of this frame.
        player.displayPoints = player.Points.ToString();

        cursorPos = new Vector2(
            Core.Input.Mouse.X, Core.Input.Mouse.Y);

        // Hit area for this frame, 15 pixels right and down from the mouse point that the tool
        // sprite is drawn at; moskitos and insects receive this circle, not the raw mouse point.
        Circle cursor = new Circle(
            Core.Input.Mouse.X + 15, Core.Input.Mouse.Y + 15, 14);

        // Elapsed frame time is subtracted every frame, so the value can drop below zero within
        // the last frame.
        player.Countdown = player.Countdown.Subtract(gameTime.ElapsedGameTime);

        // Handle keyboard input
        CheckKeyboardInput();

        if (player.Countdown.TotalSeconds <= 10 && !countdownPlayed)
        {        
                Core.Audio.PlaySoundEffect(countdownSound);
                countdownPlayed = true;            
        }

        if (player.Countdown.TotalSeconds <= 3 && !timeOutPlayed)
        {
                Core.Audio.PlaySoundEffect(timeOut);
                timeOutPlayed = true;
        }

        // Round over: the new entry is named with the current date and time and added to the
        // shared list before the file is rewritten.
        if (player.Countdown.TotalSeconds <= 0)
        {
            Game1.ScoreList.Add(new HighScore
            {
                Name = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString(),
                Score = player.Points
            });
      
              try
                {
                string filename = Path.Combine(AppContext.BaseDirectory, Game1.highScoreFilename);

                // FileMode.Create empties an existing file, so the file then holds only what is
                // written below.
                using var fs = File.Open(filename, FileMode.Create);
                using var bw = new BinaryWriter(fs, Encoding.UTF8, false);

                // count starts at 1 and the loop stops when it reaches 11, so at most ten records
                // are written, matching the ten that Game1 reads. With ten loaded entries plus
                // this round's entry, the lowest of the eleven is left out.
                int count = 1;
                foreach (var score in Game1.ScoreList.OrderByDescending(x => x.Score))
                {
                    bw.Write(score.Name);
                    bw.Write(score.Score);

                    count++;
                    if (count == 11)
                        break;
                }
            }
            catch (Exception)
            {
                // Fehler beim Schreiben ignorieren
            }

            // The title scene takes over even if the write failed, because the catch above
            // swallows the error.
            Core.ChangeScene(new TitleScene(true));
        }

        // A right click toggles between spray can and swatter and plays the switch sound on every
        // toggle.
        if (Core.Input.Mouse
                    .WasButtonJustPressed(MouseButton.Right))
        {
            if (player.Cursor == Cursor.DosenCursor)
            {
                player.Cursor = Cursor.KlatschenCursor;
            }
            else
            {
                player.Cursor = Cursor.DosenCursor;
            }

            Core.Audio.PlaySoundEffect(wechselSound);
        }

        // Set only by a swatter swing that had enough power; a spray click leaves it false.
        bool clicked = false;

        if (Core.Input.Mouse
                    .WasButtonJustPressed(MouseButton.Left))
        {
            if (player.Cursor == Cursor.KlatschenCursor)
            {
                // A swing needs more than 3 power and costs 3. For example, 3.5 drops to 0.5,
                // while exactly 3 gives no swing, no sound and no click.
                if (player.KlatschePower > 3)
                {
                    clicked = true;

                    Core.Audio.PlaySoundEffect(klatscheSound[rnd.Next(0,3)]);

                    player.KlatschePower -= 3;

                    if (player.KlatschePower < 0)
                        player.KlatschePower = 0;
                }
            }

            if (player.Cursor == Cursor.DosenCursor)
            {
                // Prüfe ob neue giftcloud gesetzt werden kann
                if (player.DosePower > 3 && giftcloud.SetNewGiftCloud(cursorPos))
                {
                    Core.Audio.PlaySoundEffect(doseSound[rnd.Next(0,3)]);

                    player.DosePower -= 3;

                    if (player.DosePower < 0)
                        player.DosePower = 0;
                }
            }
        }
        else
        {
            //Es wird nicht geklickt, Klatsche lädt wieder langsam auf
            if (player.KlatschePower < 100)
                player.KlatschePower += 0.05f;
        }

        // The effect objects are advanced first. Then moskitos and insects get them, together with
        // the click flag and cursor circle, so they can react to this frame's swing and cloud.
        bloodParticle.Update(gameTime);
        points.Update(gameTime);
        giftcloud.Update(gameTime);
        moskitos.Update(gameTime,clicked,cursor,player,bloodParticle,points,giftcloud);
        insects.Update(gameTime, clicked, cursor, player, bloodParticle, points, giftcloud);
    }

    /// <summary>
    /// Escape jumps straight to the title scene with no score saved; M toggles mute when the key is
    /// released, not when it is pressed.
    /// </summary>
    private void CheckKeyboardInput()
    {
        KeyboardInfo keyboard = Core.Input.Keyboard;

        // Escape is pressed this frame, go to the title scene
        if (keyboard.WasKeyJustPressed(Keys.Escape))
            Core.ChangeScene(new TitleScene());

        // Mute when m is pressed
        if (keyboard.WasKeyJustReleased(Keys.M))
            Core.Audio.ToggleMute();
    }

    /// <summary>
    /// Draw order sets the layers. The insects are drawn before backGround2 and backGround3, so
    /// those layers cover them. Blood, points, mosquitoes and the gift cloud come next, then the
    /// text, and the cursor last so it stays on top. PointClamp keeps the atlas pixels sharp when
    /// scaled.
    /// </summary>
    public override void Draw(GameTime gameTime)
    {

        Core.GraphicsDevice.Clear(Color.CornflowerBlue);

        Core.SpriteBatch.Begin(samplerState: SamplerState.PointClamp);

        backGround.Draw(Core.SpriteBatch, Vector2.Zero);

        insects.Draw();

        backGround2.Draw(Core.SpriteBatch, Vector2.Zero);

        backGround3.Draw(Core.SpriteBatch, backGround3Pos);

        bloodParticle.Draw();

        points.Draw();

        moskitos.Draw();

        giftcloud.Draw();

        // Draw Points

        Core.SpriteBatch.DrawString(_fontCSMS20_25bold, player.displayPoints, pointsOffset, Color.White);

        // Draw Countdown
        int m = player.Countdown.Minutes;
        // Example: 75 seconds left gives m = 1, s = 15 and the text "1 :15"; seconds always show
        // two digits.
        int s = player.Countdown.Seconds;

        string countdown = m.ToString() + " :" + s.ToString("00");

        Color countDowncolor = Color.White;
        // Same 10-second threshold as the countdown sound, so the time turns red when the warning
        // plays.
        if (player.Countdown.TotalSeconds <= 10)
        {
            countDowncolor = Color.Red;
        }

        Core.SpriteBatch.DrawString(_fontCSMS20_25bold, countdown, countDownOffset, countDowncolor);

        // Zeichne Cursors

        if (player.Cursor == Cursor.KlatschenCursor)
        {
            klatsche.Draw(Core.SpriteBatch, cursorPos);
            Primitives2D.DrawLine(Core.SpriteBatch, new Vector2(cursorPos.X, cursorPos.Y + klatsche.Height + 5), new Vector2(cursorPos.X + klatsche.Width, cursorPos.Y + klatsche.Height + 5), Color.Red);
            Primitives2D.DrawLine(Core.SpriteBatch, new Vector2(cursorPos.X, cursorPos.Y + klatsche.Height + 6), new Vector2(cursorPos.X + klatsche.Width, cursorPos.Y + klatsche.Height + 6), Color.Red);
            float len = 0.29f * player.KlatschePower;
            Primitives2D.DrawLine(Core.SpriteBatch, new Vector2(cursorPos.X, cursorPos.Y + klatsche.Height + 5), new Vector2(cursorPos.X + len, cursorPos.Y + klatsche.Height + 5), Color.LightGreen);
            Primitives2D.DrawLine(Core.SpriteBatch, new Vector2(cursorPos.X, cursorPos.Y + klatsche.Height + 6), new Vector2(cursorPos.X + len, cursorPos.Y + klatsche.Height + 6), Color.LightGreen);
        }
        else
        {
            // Same bar for the spray can, with its length taken from DosePower and its position
            // from the can sprite's size.
            dose.Draw(Core.SpriteBatch, cursorPos);
            Primitives2D.DrawLine(Core.SpriteBatch, new Vector2(cursorPos.X, cursorPos.Y + dose.Height + 5), new Vector2(cursorPos.X + dose.Width, cursorPos.Y + dose.Height + 5), Color.Red);
            Primitives2D.DrawLine(Core.SpriteBatch, new Vector2(cursorPos.X, cursorPos.Y + dose.Height + 6), new Vector2(cursorPos.X + dose.Width, cursorPos.Y + dose.Height + 6), Color.Red);
            float len = 0.29f * player.DosePower;
            Primitives2D.DrawLine(Core.SpriteBatch, new Vector2(cursorPos.X, cursorPos.Y + dose.Height + 5), new Vector2(cursorPos.X + len, cursorPos.Y + dose.Height + 5), Color.LightGreen);
            Primitives2D.DrawLine(Core.SpriteBatch, new Vector2(cursorPos.X, cursorPos.Y + dose.Height + 6), new Vector2(cursorPos.X + len, cursorPos.Y + dose.Height + 6), Color.LightGreen);
        }

        Core.SpriteBatch.End();
    }
}
