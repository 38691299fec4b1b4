/*
 * Simulates up to 30 moskitos that the player scores by hitting. Update places a new one in a free
 * slot every 450 to 750 ms and plays a four-frame birth at 200 ms per frame. The moskito then
 * flies toward a random target that is replaced every 750 to 1500 ms. A cursor strike or
 * gift-cloud contact awards points scaled by its speed, and leaving the area frees its slot. A
 * random buzz plays every 4 seconds. Draw chooses start, left or right sprites from the birth flag
 * and direction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using WolfpackLibrary;
using WolfpackLibrary.Graphics;

namespace Mueckenjagd.GameObjects;

public class Moskitos
{
    #region variablen
    private Random rnd;

    /// <summary>
    /// maxAnimationFrame is shared by the birth and flight animations; startSprite, leftSprite and
    /// rightSprite each have 4 entries to match.
    /// </summary>
    private readonly byte maxMoskitos = 30, maxAnimationFrame = 4;

    /// <summary>
    /// birthDelay is drawn again after every spawn, so the gaps between new moskitos vary.
    /// </summary>
    private TimeSpan birthDelay, birthElapsed;

    private readonly TimeSpan startDelay = TimeSpan.FromMilliseconds(200),
        flyDelay = TimeSpan.FromMilliseconds(25);

    public Moskito[] moskitos;
    public Sprite[] startSprite = new Sprite[4],
        leftSprite = new Sprite[4],
        rightSprite = new Sprite[4];
    private readonly TimeSpan soundDelay = TimeSpan.FromMilliseconds(4000);
    private TimeSpan soundElapsed;
    public SoundEffect[]
        startSound = new SoundEffect[3],
        flySound = new SoundEffect[6],
        hitSound = new SoundEffect[3];

    public Moskitos()
    {
        this.rnd = new Random();

        this.moskitos = new Moskito[this.maxMoskitos];
        this.birthDelay = TimeSpan.FromMilliseconds(rnd.Next(450, 751));

        for (byte i = 0; i < this.maxMoskitos; i++)
        {
            this.moskitos[i] = new();
        }
    }

    /// <summary>
    /// direction 0 selects the left-facing sprites and 1 the right-facing ones. birth marks the
    /// hatching phase, during which the moskito neither moves nor can be hit.
    /// </summary>
    public class Moskito
    {
        public bool active, birth;
        public int currentFrame;
        public TimeSpan elapsed;
        public Vector2 position, destination, speed;
        public float speedBase;
        public TimeSpan destinationDelay, destinationElapsed;
        public int direction;
    }
    #endregion variablen

    #region Update
    public void Update(
        GameTime gameTime,
        bool checkHit,
        Circle cursorCheck,
        Player player,
        BloodParticle bloodParticle,
        Points points,
        GiftCloud giftCloud)
    {
        for (byte i = 0; i < maxMoskitos; i++)
        {
            if (this.moskitos[i].active)
            {
                this.moskitos[i].elapsed += gameTime.ElapsedGameTime;

                if (this.moskitos[i].birth)
                {
                    if (this.moskitos[i].elapsed >= startDelay)
                    {
                        // Leftover time carries into the flight phase, since elapsed is not reset
                        // when birth ends.
                        this.moskitos[i].elapsed -= startDelay;

                        this.moskitos[i].currentFrame++;
                        if (this.moskitos[i].currentFrame >= maxAnimationFrame)
                        {
                            this.moskitos[i].currentFrame = 0;
                            this.moskitos[i].birth = false;

                            // Take-off lifts the moskito 5 pixels.
                            this.moskitos[i].position.Y -= 5;

                            this.moskitos[i].destination = NewDestination();
                            // rnd.Next(10, 31) yields 10 to 30, so speedBase ranges from 1.0 to
                            // 3.0 pixels per Update call.
                            this.moskitos[i].speedBase = rnd.Next(10, 31) * .1f;
                            if (this.moskitos[i].destination.X < this.moskitos[i].position.X)
                            {
                                this.moskitos[i].direction = 0;
                            }
                            else
                            {
                                this.moskitos[i].direction = 1;
                            }

                            this.moskitos[i].destinationElapsed = TimeSpan.FromMilliseconds(0);
                            this.moskitos[i].destinationDelay = TimeSpan.FromMilliseconds(rnd.Next(750, 1501));
                        }
                    }
                }
                else
                {
                    if (checkHit)
                    {
                        // The hit test uses the position from before this call's movement.
                        Circle moskitoCircle = new(
                        (int)moskitos[i].position.X + 15,
                        (int)moskitos[i].position.Y + 13,
                        12);

                        if (moskitoCircle.Intersects(cursorCheck))
                        {
                            this.moskitos[i].active = false;
                            int points_ = GetPoints(this.moskitos[i]);
                            player.Points += points_;
                            points.SetNewPoint(this.moskitos[i].position, points_);
                            bloodParticle.SetNewBlood(this.moskitos[i].position);
                            Core.Audio.PlaySoundEffect(this.hitSound[rnd.Next(0, 3)]);
                        }
                    }

                    // The active check stops a moskito already struck in this call from also being
                    // counted by a cloud.
                    if (this.moskitos[i].active && giftCloud.CheckGiftCloudWithMoskito(this.moskitos[i].position))
                    {
                        this.moskitos[i].active = false;
                        int points_ = GetPoints(this.moskitos[i]);
                        player.Points += points_;
                        points.SetNewPoint(this.moskitos[i].position, points_);
                        bloodParticle.SetNewBlood(this.moskitos[i].position);
                        Core.Audio.PlaySoundEffect(this.hitSound[rnd.Next(0,3)]);
                    }

                    #region Animation
                    // Only the wing animation waits for flyDelay; the movement below runs on every
                    // call.
                    if (this.moskitos[i].elapsed >= flyDelay)
                    {
                        this.moskitos[i].elapsed -= flyDelay;
                        this.moskitos[i].currentFrame++;
                        if (moskitos[i].currentFrame >= maxAnimationFrame)
                        {
                            this.moskitos[i].currentFrame = 0;
                        }
                    }
                    #endregion Animation

                    #region NewDestination
                    // The heading is recomputed from the current position on every call, so the
                    // moskito keeps steering toward its destination.
                    double angle = Utils.GetAngleInRadians(
                        (int)moskitos[i].position.X,
                        (int)moskitos[i].position.Y,
                        (int)moskitos[i].destination.X,
                        (int)moskitos[i].destination.Y);

                    moskitos[i].speed = new Vector2(
                        (float)Math.Cos(angle) * moskitos[i].speedBase,
                        (float)Math.Sin(angle) * moskitos[i].speedBase);

                    // Each axis stops moving once its integer part equals the target's. A moskito
                    // can therefore stop on one axis while still moving on the other, and it rests
                    // at the target until a new one is chosen.
                    if ((int)moskitos[i].position.X != (int)moskitos[i].destination.X)
                    {
                        this.moskitos[i].position.X += moskitos[i].speed.X;
                    }
                    if ((int)moskitos[i].position.Y != (int)moskitos[i].destination.Y)
                    {
                        this.moskitos[i].position.Y += moskitos[i].speed.Y;
                    }

                    // Targets from NewDestination reach X from -29 to 669 and Y from -24 to 504,
                    // past these limits, so a moskito heading out is freed here and its slot can
                    // be reused.
                    if (this.moskitos[i].position.X <= -20 ||
                        this.moskitos[i].position.X >= 640)
                    {
                        this.moskitos[i].active = false;
                    }
                    if (this.moskitos[i].position.Y <= -20 ||
                        this.moskitos[i].position.Y >= 480)
                    {
                        this.moskitos[i].active = false;
                    }

                    this.moskitos[i].destinationElapsed += gameTime.ElapsedGameTime;
                    if (moskitos[i].destinationElapsed >= moskitos[i].destinationDelay)
                    {
                        // Choosing a new target also recomputes direction, which can switch the
                        // sprite set on the next Draw.
                        moskitos[i].destination = NewDestination();
                        moskitos[i].speedBase = rnd.Next(10, 31) * .1f;
                        if (moskitos[i].destination.X < moskitos[i].position.X)
                        {
                            moskitos[i].direction = 0;
                        }
                        else
                        {
                            moskitos[i].direction = 1;
                        }

                        // Subtracting the delay keeps the overshoot, so retarget times do not
                        // drift.
                        moskitos[i].destinationElapsed -= moskitos[i].destinationDelay;
                        moskitos[i].destinationDelay = TimeSpan.FromMilliseconds(rnd.Next(750, 1501));
                    }
                    #endregion NewDestination
                }
            }
        }

        #region flySound
        soundElapsed += gameTime.ElapsedGameTime;
        if (soundElapsed >= soundDelay)
        {
            soundElapsed -= soundDelay;
            Core.Audio.PlaySoundEffect(this.flySound[rnd.Next(0, 6)]);
        }
        #endregion flySound

        #region Geburt
        birthElapsed += gameTime.ElapsedGameTime;

        if (birthElapsed >= birthDelay)
        {
            birthElapsed -= birthDelay;
            birthDelay = TimeSpan.FromMilliseconds(rnd.Next(450, 751));
            // The new moskito takes the first free slot. With all 30 slots busy, the spawn is
            // skipped, but the timer has already restarted.
            for (byte i = 0; i < maxMoskitos; i++)
            {
                if (!this.moskitos[i].active)
                {
                    this.moskitos[i].active = true;
                    this.moskitos[i].birth = true;
                    this.moskitos[i].currentFrame = 0;
                    // Hatching spots fall between X 190 and 465 and between Y 150 and 310.
                    this.moskitos[i].position = new Vector2(rnd.Next(190, 466), rnd.Next(150, 311));
                    this.moskitos[i].direction = rnd.Next(0, 2);
                    Core.Audio.PlaySoundEffect(this.startSound[rnd.Next(0, 3)]);
                    break;
                }
            }
        }
        #endregion Geburt
    }
    #endregion Update

    #region GetPoints
    /// <summary>
    /// A moskito is worth 5 when its speedBase is 1.0 or less, and otherwise ten times its
    /// speedBase, truncated; a speedBase of 3.0 gives 30.
    /// </summary>
    private int GetPoints(Moskito moskito)
    {
        int points = 5;

        if (moskito.speedBase > 1)
        {
            points = (int)(10 * moskito.speedBase);
        }

        return points;
    }
    #endregion GetPoints

    #region NewDestination
    private Vector2 NewDestination()
    {
        // The upper bounds of Next are exclusive, so X runs from -29 to 669 and Y from -24 to 504.
        return new Vector2(rnd.Next(-29, 670), rnd.Next(-24, 505));
    }
    #endregion NewDestination

    #region Draw
    public void Draw()
    {
        for (byte i = 0; i < maxMoskitos; i++)
        {
            if (this.moskitos[i].active && this.moskitos[i].birth)
            {
                // There is only one set of start frames, so direction 1 draws them mirrored.
                if (this.moskitos[i].direction == 0)
                {
                    startSprite[moskitos[i].currentFrame].Draw(Core.SpriteBatch, moskitos[i].position);
                }
                else
                {
                    startSprite[moskitos[i].currentFrame].Draw(Core.SpriteBatch, moskitos[i].position, SpriteEffects.FlipHorizontally);
                }
            }
            if (this.moskitos[i].active && !this.moskitos[i].birth)
            {
                if (this.moskitos[i].direction == 0)
                {
                    leftSprite[moskitos[i].currentFrame].Draw(Core.SpriteBatch, moskitos[i].position);
                }
                else
                {
                    rightSprite[moskitos[i].currentFrame].Draw(Core.SpriteBatch, moskitos[i].position);
                }
            }
        }
    }
    #endregion Draw
}
