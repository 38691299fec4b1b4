/*
 * Plays each job of the game as a script through ScriptedGame.Play, where every yielded number is
 * how many frames to wait before the script goes on. PlayRound puts a click on the title screen's
 * Start in front of a script, so that script begins inside a GameScene. The scenes' private fields
 * are then read by name with Field, and the tests assert on them. Hover parks a mosquito in a free
 * slot, and Killed judges its end. One game instance, the static Game1.ScoreList and the score
 * file are shared by all tests, so the constructor clears the file before each one.
 */
using Gum.Forms.Controls;
using Gum.Forms.DefaultVisuals.V3;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Mueckenjagd.GameObjects;
using Mueckenjagd.Scenes;
using WolfpackLibrary;
using WolfpackLibrary.Graphics;
using Xunit;
using static Mueckenjagd.Tests.ScriptedGame;

namespace Mueckenjagd.Tests;

/// <summary>One test a job of ../shared/JOBS.md, each played through the real Game1.</summary>
public class JobTests
{
    // Button centres, from the places TitleScene gives the buttons
    public static readonly Point Start = new(133, 407), Info = new(254, 407), Highscore = new(341, 407), Exit = new(533, 407);
    /// <summary>
    /// These are compared with the Name of the media queue's active song: the theme belongs to the
    /// title screen, InfoSong to the info panel, and HighscoreSong to the score panel, also when a
    /// round ends.
    /// </summary>
    public const string ThemeSong = "Irie_Irie_I-tal_-_Happ207574", InfoSong = "TV_Toons_Classic_Carto159588", HighscoreSong = "Short_Circuits_-_Happy207200";

    /// <summary>
    /// The score file lies beside the test assembly under the game's own file name, so the tests
    /// can write what the game reads at start and read what it writes at round end.
    /// </summary>
    public static string ScoreFile => Path.Combine(AppContext.BaseDirectory, Game1.highScoreFilename);

    public JobTests()
    {
        // xUnit makes a new instance for every test, so each test starts without a score file;
        // File.Delete does nothing when the file is already gone.
        File.Delete(ScoreFile);
    }

    internal static void AssertSong(string name)
    {
        // Checking the state first makes a stopped or paused queue fail even when the right song
        // is still queued.
        Assert.Equal(MediaState.Playing, MediaPlayer.State);
        Assert.Equal(name, MediaPlayer.Queue.ActiveSong.Name);
    }

    /// <summary>
    /// Reads the private panel field by reflection; a misspelt field name ends in an exception, not
    /// in false.
    /// </summary>
    internal static bool Visible(TitleScene title, string panel) => Field<Panel>(title, panel).IsVisible;

    /// <summary>Plays the script to its end in a round, begun with the title screen's Start.</summary>
    internal static void PlayRound(Func<ScriptedGame, IEnumerable<int>> script)
    {
        // StartRound's steps run before the script's own; false from Play means the game quit
        // first, which fails the test as well.
        Assert.True(Play(game => StartRound(game).Concat(script(game))));

        static IEnumerable<int> StartRound(ScriptedGame game)
        {
            // Five frames give the fresh start time to lay out and show the title buttons before
            // the click.
            yield return 5;
            game.Click(Start.X, Start.Y);
            // Ten frames cover the button release, which is queued three frames after the press,
            // and the switch of scene; the script's casts to GameScene rest on this check.
            yield return 10;
            Assert.IsType<GameScene>(game.Scene);
        }
    }

    /// <summary>Opens a panel of the title screen with its button, then goes back with its Exit.</summary>
    private static IEnumerable<int> OpenAndExit(ScriptedGame game, Point button, string panel, string song)
    {
        game.Click(button.X, button.Y);
        yield return 10;
        TitleScene title = Assert.IsType<TitleScene>(game.Scene);
        // The opened panel replaces the title panel rather than showing over it, and brings its
        // own song.
        Assert.True(Visible(title, panel));
        Assert.False(Visible(title, "titleScreenPanel"));
        AssertSong(song);

        // The panel's way back is clicked at the Exit point, the same place where the title
        // screen's Exit button sits.
        game.Click(Exit.X, Exit.Y);
        yield return 10;
        Assert.True(Visible(title, "titleScreenPanel"));
        Assert.False(Visible(title, panel));
        AssertSong(ThemeSong);
    }

    [Fact]
    public void J1_StartShowsTheTitleScreen()
    {
        // True means the script ran to its end without the game quitting.
        Assert.True(Play(Script));

        static IEnumerable<int> Script(ScriptedGame game)
        {
            yield return 5;
            Assert.Equal("Mückenjagd", game.Window.Title);
            // The back buffer must be 640 by 480, the size that all the button and cursor points
            // in these tests are given in.
            Assert.Equal(640, Core.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(480, Core.GraphicsDevice.PresentationParameters.BackBufferHeight);
            // The system pointer is hidden; the scene's cursorPos is checked below instead.
            Assert.False(game.IsMouseVisible);
            TitleScene title = Assert.IsType<TitleScene>(game.Scene);
            Assert.True(Visible(title, "titleScreenPanel"));
            // Children holds hidden buttons too, so only the visible ones are counted: exactly
            // four.
            Assert.Equal(4, Field<Panel>(title, "titleScreenPanel").Visual.Children.Count(button => button.Visible));
            AssertSong(ThemeSong);

            // Moving without clicking is enough for the hover state to be applied on the next
            // update.
            game.Move(Start.X, Start.Y);
            yield return 5;
            // The first child of the title panel is taken to be the Start button.
            var start = (ButtonVisual)Field<Panel>(title, "titleScreenPanel").Visual.Children[0];
            // The rectangle is built from the same background fields that the UI draw uses, so
            // this compares what is really shown with the hover sprite's source rectangle.
            Rectangle shown = new(start.Background.TextureLeft, start.Background.TextureTop, start.Background.TextureWidth, start.Background.TextureHeight);
            Assert.Equal(Field<Sprite>(title, "startButtonHoverTexture").Region.SourceRectangle, shown);
            // The cursor position is in window coordinates, the same ones that Move is given.
            Assert.Equal(new Vector2(Start.X, Start.Y), Field<Vector2>(title, "cursorPos"));
        }
    }

    [Fact]
    public void J2_InfoOpensTheInfoPanelAndExitGoesBack()
    {
        // Five frames pass before Info is clicked; the rest is the shared open-and-exit walk.
        Assert.True(Play(game => new[] { 5 }.Concat(OpenAndExit(game, Info, "infoScreenPanel", InfoSong))));
    }

    [Fact]
    public void J3_HighscoreShowsTheScoresReadAtStartAndExitGoesBack()
    {
        // Each entry is a length-prefixed BinaryWriter string followed by an Int64, for example
        // "Spieler 3" and 300.
        using (var writer = new BinaryWriter(File.Create(ScoreFile)))
            for (int i = 0; i < 10; i++)
            {
                writer.Write("Spieler " + i);
                writer.Write(100L * i);
            }

        // The scores are checked right after the fresh start, before the highscore panel is
        // opened.
        Assert.True(Play(game => ReadAtStart().Concat(OpenAndExit(game, Highscore, "scoreScreenPanel", HighscoreSong))));
        // A score.dat that can be read but not written (read-only, or here held open by another reader) is read all the same
        using (File.OpenRead(ScoreFile))
            Assert.True(Play(game => ReadAtStart()));

        static IEnumerable<int> ReadAtStart()
        {
            yield return 5;
            // The order is compared too, so ScoreList must keep the order of the file.
            Assert.Equal(Enumerable.Range(0, 10).Select(i => ("Spieler " + i, 100L * i)), Game1.ScoreList.Select(h => (h.Name, h.Score)));
        }
    }

    [Fact]
    public void J4_ExitOrEscapeOnTheTitleScreenQuits()
    {
        // False is expected here: the game's quit cancels the exit and ends the script early, and
        // it must do so for both the Exit click and Escape.
        Assert.False(Play(game => Quit(game, () => game.Click(Exit.X, Exit.Y))));
        Assert.False(Play(game => Quit(game, () => game.Key("Escape"))));

        static IEnumerable<int> Quit(ScriptedGame game, Action action)
        {
            yield return 5;
            action();
            // Sixty frames give the quit time to arrive; if no quit comes, the script ends, Play
            // returns true and the assertion fails.
            yield return 60;
        }
    }

    [Fact]
    public void J5_SwatterKillsAMosquitoForPointsByItsSpeed()
    {
        PlayRound(Script);

        static IEnumerable<int> Script(ScriptedGame game)
        {
            GameScene round = (GameScene)game.Scene;
            // No music plays during a round.
            Assert.NotEqual(MediaState.Playing, MediaPlayer.State);
            Player player = Field<Player>(round, "player");
            // A round starts at three minutes, and the frames since Start have used less than a
            // second of that.
            Assert.InRange(player.Countdown, TimeSpan.FromSeconds(179), TimeSpan.FromSeconds(180));

            // The mosquito is parked right under the click point with speed 2.5.
            Moskitos.Moskito moskito = Hover(Field<Moskitos>(round, "moskitos"), new Vector2(100, 200), 2.5f);
            game.Click(100, 200);
            yield return 10;
            Assert.True(Killed(moskito));
            // 25 points at speed 2.5, against 5 at speed 0.8 in RuleTests, so the reward rises
            // with the speed.
            Assert.Equal(25, player.Points);
            // One swing leaves the swatter power between 97 and 99.
            Assert.InRange(player.KlatschePower, 97, 99);
            Assert.Contains(Field<BloodParticle>(round, "bloodParticle").blood, blood => blood.active);
            // The floating point number that appears carries the same value that was added to the
            // score.
            Assert.Contains(Field<Points>(round, "points").points, point => point.active && point.value == 25);

            // A mosquito hatches through its four start frames of 200 ms, also in the slot of a killed one
            Moskitos.Moskito[] free = Field<Moskitos>(round, "moskitos").moskitos.Where(slot => !slot.active).ToArray();
            // A leftover frame 3 would end hatching after a single 200 ms frame, which the 400 ms
            // lower bound below would catch; so a new hatch must start again from its first frame.
            foreach (Moskitos.Moskito slot in free)
                slot.currentFrame = 3;
            // Yielding 0 resumes the script on the very next frame, so this polls once per frame
            // until a free slot hatches.
            while (!free.Any(slot => slot.active))
                yield return 0;
            Moskitos.Moskito hatching = free.First(slot => slot.active);
            // The round's Countdown serves as the clock for measuring how long the hatching takes.
            TimeSpan hatched = player.Countdown;
            while (hatching.birth)
                yield return 0;
            Assert.InRange(hatched - player.Countdown, TimeSpan.FromMilliseconds(400), TimeSpan.FromSeconds(2));
        }
    }

    /// <summary>A killed mosquito's slot may hatch a new one at once.</summary>
    internal static bool Killed(Moskitos.Moskito moskito) => !moskito.active || moskito.birth;

    /// <summary>A flying mosquito at the given place, staying there until something kills it.</summary>
    internal static Moskitos.Moskito Hover(Moskitos moskitos, Vector2 position, float speed)
    {
        // First throws when every slot is active, so a test calling Hover needs at least one free
        // slot.
        Moskitos.Moskito moskito = moskitos.moskitos.First(m => !m.active);
        moskito.active = true;
        moskito.birth = false;
        // With destination equal to position and a one-hour delay before the next destination, the
        // mosquito stays put for the whole test.
        moskito.position = moskito.destination = position;
        moskito.speedBase = speed;
        moskito.destinationDelay = TimeSpan.FromHours(1);
        return moskito;
    }

    [Fact]
    public void J6_SprayPutsACloudThatKillsAMosquitoFlyingIntoIt()
    {
        PlayRound(Script);

        static IEnumerable<int> Script(ScriptedGame game)
        {
            GameScene round = (GameScene)game.Scene;
            Player player = Field<Player>(round, "player");

            // A right click (button 3) switches the cursor to the spray can.
            game.Click(300, 100, 3);
            yield return 10;
            Assert.Equal(Cursor.DosenCursor, player.Cursor);

            game.Click(300, 100);
            yield return 10;
            GiftCloud.Gift cloud = Assert.Single(Field<GiftCloud>(round, "giftcloud").giftclouds, gift => gift.active);
            // The cloud is placed 15 pixels up and left of the click: (300, 100) gives (285, 85).
            Assert.Equal(new Vector2(285, 85), cloud.position);
            // One spray costs 3 of the spray power.
            Assert.Equal(97, player.DosePower);

            // The mosquito starts 100 pixels to the left of the cloud and is then sent into it;
            // sixty frames let it arrive.
            Moskitos.Moskito moskito = Hover(Field<Moskitos>(round, "moskitos"), new Vector2(185, 85), 2.5f);
            moskito.destination = cloud.position;
            yield return 60;
            Assert.True(Killed(moskito));
            Assert.Equal(25, player.Points);

            // Swatted in the frame it meets a cloud, a mosquito scores once
            game.Click(300, 100, 3);
            // Ten frames let the right click switch the cursor back to the swatter before the
            // swat.
            yield return 10;
            Hover(Field<Moskitos>(round, "moskitos"), cloud.position, 2.5f);
            game.Click((int)cloud.position.X, (int)cloud.position.Y);
            yield return 10;
            // 50 is 25 from the earlier kill plus 25 scored only once, not once for the swat and
            // again for the cloud.
            Assert.Equal(50, player.Points);
        }
    }

    [Fact]
    public void J7_ACreatureStartsEveryThreeSecondsAndSwattingItCosts125()
    {
        PlayRound(Script);

        static IEnumerable<int> Script(ScriptedGame game)
        {
            GameScene round = (GameScene)game.Scene;
            Player player = Field<Player>(round, "player");
            Insects insects = Field<Insects>(round, "insects");
            Insects.Insect[] creatures = { insects.wurm, insects.tausendfuss, insects.bug, insects.fliege, insects.spinne };
            // No creature is out at the start of a round.
            Assert.DoesNotContain(creatures, creature => creature.active);

            // After 180 frames exactly one of the five creatures has started.
            yield return 180;
            Insects.Insect started = Assert.Single(creatures, creature => creature.active);

            // Power is lowered first so that the refill to 100 after the swat can be seen.
            player.KlatschePower = 80;
            game.Click((int)started.position.X, (int)started.position.Y);
            yield return 10;
            Assert.False(started.active);
            Assert.Equal(-125, player.Points);
            Assert.Equal(100, player.KlatschePower);
            Assert.Contains(Field<Points>(round, "points").points, point => point.active && point.value == -125);
        }
    }

    [Fact]
    public void J8_RoundEndAddsTheScoreAndShowsTheHighScores()
    {
        PlayRound(Script);
        // The file was deleted before the round, so its first entry is this round's 4711.
        using var reader = new BinaryReader(File.OpenRead(ScoreFile));
        reader.ReadString();
        Assert.Equal(4711, reader.ReadInt64());

        static IEnumerable<int> Script(ScriptedGame game)
        {
            GameScene round = (GameScene)game.Scene;
            Player player = Field<Player>(round, "player");

            // From 10.5 s, forty frames bring the countdown past the point where its warning sound
            // plays, while the time-out sound waits for a later point.
            player.Countdown = TimeSpan.FromSeconds(10.5);
            yield return 40;
            Assert.True(Field<bool>(round, "countdownPlayed"));
            Assert.False(Field<bool>(round, "timeOutPlayed"));

            player.Countdown = TimeSpan.FromSeconds(3);
            yield return 5;
            Assert.True(Field<bool>(round, "timeOutPlayed"));

            player.Points = 4711;
            // 0.05 s runs out within the ten frames, and the round returns straight to the score
            // panel rather than the plain title screen.
            player.Countdown = TimeSpan.FromSeconds(0.05);
            yield return 10;
            TitleScene title = Assert.IsType<TitleScene>(game.Scene);
            Assert.True(Visible(title, "scoreScreenPanel"));
            Assert.False(Visible(title, "titleScreenPanel"));
            AssertSong(HighscoreSong);
            Assert.Equal(4711, Game1.ScoreList.Max(score => score.Score));
        }
    }

    [Fact]
    public void J9_EscapeInARoundGoesBackToTheTitleAndMToggesMute()
    {
        PlayRound(Script);

        static IEnumerable<int> Script(ScriptedGame game)
        {
            // Each press of m flips MediaPlayer.IsMuted, so two presses bring it back.
            game.Key("m");
            yield return 10;
            Assert.True(MediaPlayer.IsMuted);
            game.Key("m");
            yield return 10;
            Assert.False(MediaPlayer.IsMuted);

            game.Key("Escape");
            yield return 10;
            TitleScene title = Assert.IsType<TitleScene>(game.Scene);
            Assert.True(Visible(title, "titleScreenPanel"));
            // Thirty more frames on the title screen show that the Escape which ended the round
            // does not also quit the game, which would make Play return false.
            yield return 30;
        }
    }
}
