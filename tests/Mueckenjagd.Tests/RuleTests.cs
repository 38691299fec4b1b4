/*
 * Checks the rules that the jobs build on, reusing the JobTests helpers and ScriptedGame's Field
 * and Play. These rules are the swatter's power and misses, a full set of spray clouds, a creature
 * caught in a cloud, and the score file's top ten written at round end and read back at the next
 * start. Each test begins without a score file.
 */
using Microsoft.Xna.Framework;
using Mueckenjagd.GameObjects;
using Mueckenjagd.Scenes;
using Xunit;
using static Mueckenjagd.Tests.JobTests;
using static Mueckenjagd.Tests.ScriptedGame;

namespace Mueckenjagd.Tests;

/// <summary>The rules that the jobs rest on, each played through the real Game1.</summary>
public class RuleTests
{
    public RuleTests()
    {
        // The constructor runs before each test, so no test sees scores left by another.
        File.Delete(ScoreFile);
    }

    [Fact]
    public void SwatterMissesCostPowerNeedsMoreThanThreeAndASlowMosquitoIsWorthFive()
    {
        PlayRound(Script);

        static IEnumerable<int> Script(ScriptedGame game)
        {
            Player player = Field<Player>(game.Scene, "player");
            // Speed 0.8 is a slow mosquito, worth 5 points when swatted.
            Moskitos.Moskito moskito = Hover(Field<Moskitos>(game.Scene, "moskitos"), new Vector2(100, 200), 0.8f);

            // A miss kills nothing and scores nothing, yet it still costs swatter power.
            game.Click(300, 400);
            yield return 10;
            Assert.True(moskito.active);
            Assert.Equal(0, player.Points);
            Assert.InRange(player.KlatschePower, 97, 99);

            // At a power of 3 the swing does not kill, even with the mosquito right under the
            // cursor.
            player.KlatschePower = 3;
            game.Click(100, 200);
            yield return 10;
            Assert.True(moskito.active);
            Assert.InRange(player.KlatschePower, 3, 5);

            // With full power the same swat kills it, and the slow speed gives only 5 points.
            player.KlatschePower = 100;
            game.Click(100, 200);
            yield return 10;
            Assert.True(Killed(moskito));
            Assert.Equal(5, player.Points);
        }
    }

    [Fact]
    public void SprayPutsNoCloudPastTwentyAndACloudCatchingACreatureCosts125()
    {
        PlayRound(Script);

        static IEnumerable<int> Script(ScriptedGame game)
        {
            GameScene round = (GameScene)game.Scene;
            Player player = Field<Player>(round, "player");
            GiftCloud.Gift[] clouds = Field<GiftCloud>(round, "giftcloud").giftclouds;
            // A right click switches to the spray can before the clouds are filled.
            game.Click(300, 300, 3);
            yield return 10;

            // Every cloud slot is made active and parked far from the click point, so no slot is
            // free for a new cloud.
            foreach (GiftCloud.Gift cloud in clouds)
            {
                cloud.active = true;
                cloud.blend = 1;
                cloud.position = new Vector2(600, 20);
            }
            game.Click(300, 300);
            yield return 10;
            // With no free slot the spray puts no cloud and costs no spray power.
            Assert.Equal(100, player.DosePower);
            Assert.All(clouds, cloud => Assert.Equal(new Vector2(600, 20), cloud.position));

            Insects.Insect wurm = Field<Insects>(round, "insects").wurm;
            wurm.active = true;
            // Moving the first cloud onto the worm is enough for it to be caught on the next
            // frames.
            clouds[0].position = wurm.position;
            yield return 5;
            Assert.False(wurm.active);
            Assert.Equal(-125, player.Points);
            // As with a swatted creature, a caught one costs 125 points and refills the swatter
            // power to 100.
            Assert.Equal(100, player.KlatschePower);

            // Swatted in the frame it meets a cloud, a creature costs 125 once
            game.Click(300, 300, 3);
            yield return 10;
            // The worm is made active again in the same spot, still inside the cloud, and is
            // swatted in that frame.
            wurm.active = true;
            game.Click((int)wurm.position.X, (int)wurm.position.Y);
            yield return 10;
            // -250 is two charges of 125, so the swat and the cloud together cost only once.
            Assert.Equal(-250, player.Points);
        }
    }

    [Fact]
    public void RoundEndWritesTheTenBestAndTheNextStartReadsThemBack()
    {
        // Ten entries are written in ascending order, 100 to 1000.
        using (var writer = new BinaryWriter(File.Create(ScoreFile)))
            for (int i = 1; i <= 10; i++)
            {
                writer.Write("Runde " + i);
                writer.Write(100L * i);
            }

        PlayRound(RoundWith550Points);
        var written = new List<(string, long)>();
        using (var reader = new BinaryReader(File.OpenRead(ScoreFile)))
            while (reader.BaseStream.Position < reader.BaseStream.Length)
                written.Add((reader.ReadString(), reader.ReadInt64()));
        // 550 is put between 600 and 500, the list is sorted with the highest first, and the
        // lowest, 100, drops out to keep ten entries.
        Assert.Equal(new long[] { 1000, 900, 800, 700, 600, 550, 500, 400, 300, 200 }, written.Select(score => score.Item2));

        // A fresh start must read back exactly what was written, in the same order.
        Assert.True(Play(ReadBack));

        static IEnumerable<int> RoundWith550Points(ScriptedGame game)
        {
            Player player = Field<Player>(game.Scene, "player");
            player.Points = 550;
            // A countdown of zero ends the round, and five frames later the title scene is
            // showing.
            player.Countdown = TimeSpan.Zero;
            yield return 5;
            Assert.IsType<TitleScene>(game.Scene);
        }

        // This one is not static, because it uses the list read from the file above.
        IEnumerable<int> ReadBack(ScriptedGame game)
        {
            yield return 1;
            Assert.Equal(written, Game1.ScoreList.Select(score => (score.Name, score.Score)));
        }
    }

    [Fact]
    public void MissingOrBrokenScoreDatGivesTenEmptyEntries()
    {
        // With no file at all, the start fills in ten entries with an empty name and a score of 0.
        Assert.True(Play(TenEmpty));
        // A one-byte file cannot be read as a full entry, and it gives the same ten empty entries.
        File.WriteAllBytes(ScoreFile, new byte[] { 200 });
        Assert.True(Play(TenEmpty));

        static IEnumerable<int> TenEmpty(ScriptedGame game)
        {
            yield return 1;
            Assert.Equal(Enumerable.Repeat(("", 0L), 10), Game1.ScoreList.Select(score => (score.Name, score.Score)));
        }
    }
}
