/*
 * Drives five single-instance critters that cost the player points when they are killed. Every 3
 * seconds, Update picks one of the five at random and starts it if it is idle. Each active critter
 * then advances its timed animation or path. If the cursor strike or a gift cloud touches it, the
 * player loses 125 points, a score popup and a blood splash are spawned through the passed-in
 * Points and BloodParticle objects, and a fault sound plays. Draw renders the active critters by
 * currentFrame and hangs the spider from a drawn thread.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using WolfpackLibrary;
using WolfpackLibrary.Graphics;
using WolfpackLibrary.Primitives;

namespace Mueckenjagd.GameObjects;

public class Insects
{
    #region variablen
    private Random rnd;

    /// <summary>
    /// startElapsed collects frame time toward startDelay, and the remainder is kept after each
    /// spawn attempt, so attempts stay on a steady 3-second beat.
    /// </summary>
    private TimeSpan startDelay = TimeSpan.FromMilliseconds(3000),
        startElapsed;

    /// <summary>
    /// Each critter is one Insect object reused for every appearance, so at most one of each kind
    /// is on screen at a time.
    /// </summary>
    public Insect
        wurm, tausendfuss, bug, fliege, spinne;
    /// <summary>
    /// Each array size equals that critter's maxAnimationFrame, so currentFrame can index it
    /// directly.
    /// </summary>
    public Sprite[]
        wurmSprite = new Sprite[25],
        tausendfussSprite = new Sprite[6],
        bugSprite = new Sprite[18],
        fliegeSprite = new Sprite[24],
        spinneSprite = new Sprite[27];
    public SoundEffect
        faultSound, fliegeSound;

    /// <summary>
    /// Per-critter state. elapsed counts up toward delay between animation or movement steps.
    /// direction serves as a phase number for fliege and spinne.
    /// </summary>
    public class Insect
    {
        public bool active;
        public int currentFrame, maxAnimationFrame;
        public TimeSpan delay, elapsed;
        public Vector2 position, destination, speed;
        public TimeSpan destinationDelay, destinationElapsed;
        public int direction;
    }

    public Insects()
    {
        this.rnd = new Random();

        // The worm never moves: it plays its 25 frames in place at 150 ms each, about 3.75
        // seconds, and then disappears.
        this.wurm = new Insect()
        {
            active = false,
            currentFrame = 0,
            maxAnimationFrame = 25,
            delay = TimeSpan.FromMilliseconds(150),
            position = new Vector2(145, 380)
        };
        // tausendfuss and bug move one pixel per 35 ms step, and their starting X values here are
        // restored on every spawn.
        this.tausendfuss = new Insect()
        {
            active = false,
            currentFrame = 0,
            maxAnimationFrame = 6,
            delay = TimeSpan.FromMilliseconds(35),
            position = new Vector2(260, 50)
        };
        this.bug = new Insect()
        {
            active = false,
            currentFrame = 0,
            maxAnimationFrame = 18,
            delay = TimeSpan.FromMilliseconds(35),
            position = new Vector2(50, 70)
        };
        this.fliege = new Insect()
        {
            active = false,
            currentFrame = 0,
            maxAnimationFrame = 24,
            delay = TimeSpan.FromMilliseconds(35),
            position = new Vector2(641, 440),
            direction = 1
        };
        this.spinne = new Insect()
        {
            active = false,
            currentFrame = 0,
            maxAnimationFrame = 27,
            delay = TimeSpan.FromMilliseconds(35),
            position = new Vector2(445, 10),
            direction = 1
        };
    }
    #endregion variablen

    #region Update
    /// <summary>
    /// checkHit tells Update whether a strike happened during this call; only then is cursorCheck
    /// compared with each critter's circle. Gift clouds are checked on every call.
    /// </summary>
    public void Update(
        GameTime gameTime,
        bool checkHit,
        Circle cursorCheck,
        Player player,
        BloodParticle bloodParticle,
        Points points,
        GiftCloud giftCloud)
    {
        #region Wurm
        if (wurm.active)
        {
            wurm.elapsed += gameTime.ElapsedGameTime;
            if (wurm.elapsed >= wurm.delay)
            {
                wurm.elapsed -= wurm.delay;
                wurm.currentFrame++;
                // The worm is deactivated on the step its frame reaches 25, and Draw skips
                // inactive critters, so wurmSprite[25] is never read.
                if (wurm.currentFrame >= wurm.maxAnimationFrame)
                {
                    wurm.active = false;
                }
            }

            // The hit circle is rebuilt on each call from the current position, with offsets and
            // radius set per critter.
            Circle insectCircle = new((int)wurm.position.X + 10, (int)wurm.position.Y + 12, 10);
            if (checkHit)
            {
                if (insectCircle.Intersects(cursorCheck))
                {
                    wurm.active = false;
                    player.Points -= 125;
                    // The compound assignment adds 50 first and then compares the new value, so a
                    // power of 80 becomes 130 and is clamped to 100.
                    if ((player.KlatschePower += 50) > 100)
                    {
                        player.KlatschePower = 100;
                    }
                    points.SetNewPoint(wurm.position, -125);
                    // The worm's blood goes to a fixed point, 5 pixels up and left of its fixed
                    // position.
                    bloodParticle.SetNewBlood(new Vector2(140, 375));
                    Core.Audio.PlaySoundEffect(faultSound);
                }
            }

            // Checking active first skips the cloud test when the cursor already killed the
            // critter in this call, so the penalty is charged only once. Cloud kills, unlike
            // strikes, grant no KlatschePower.
            if (wurm.active && giftCloud.CheckGiftCloudWithInsect(insectCircle))
            {
                wurm.active = false;
                player.Points -= 125;
                points.SetNewPoint(wurm.position, -125);
                bloodParticle.SetNewBlood(new Vector2(140, 375));
                Core.Audio.PlaySoundEffect(faultSound);
            }
        }
        #endregion Wurm

        #region Tausendfuss
        if (tausendfuss.active)
        {
            tausendfuss.elapsed += gameTime.ElapsedGameTime;
            if (tausendfuss.elapsed >= tausendfuss.delay)
            {
                tausendfuss.elapsed -= tausendfuss.delay;
                // Starting from X = 260, it takes 216 one-pixel steps to drop below 45, which is
                // about 7.5 seconds at 35 ms per step.
                tausendfuss.position.X--;
                if (tausendfuss.position.X < 45)
                {
                    tausendfuss.active = false;
                }
                // The walking frames loop from 0 to 5 for as long as the critter moves.
                tausendfuss.currentFrame++;
                if (tausendfuss.currentFrame >= tausendfuss.maxAnimationFrame)
                {
                    tausendfuss.currentFrame = 0;
                }
            }

            Circle insectCircle = new((int)tausendfuss.position.X + 10, (int)tausendfuss.position.Y + 9, 10);
            if (checkHit)
            {
                if (insectCircle.Intersects(cursorCheck))
                {
                    tausendfuss.active = false;
                    player.Points -= 125;
                    if ((player.KlatschePower += 50) > 100)
                    {
                        player.KlatschePower = 100;
                    }
                    points.SetNewPoint(tausendfuss.position, -125);
                    // This blood splash is offset from the critter's corner, 10 pixels right and 5
                    // pixels up.
                    bloodParticle.SetNewBlood(new Vector2(tausendfuss.position.X + 10, tausendfuss.position.Y - 5));
                    Core.Audio.PlaySoundEffect(faultSound);
                }
            }

            if (tausendfuss.active && giftCloud.CheckGiftCloudWithInsect(insectCircle))
            {
                tausendfuss.active = false;
                player.Points -= 125;
                points.SetNewPoint(tausendfuss.position, -125);
                bloodParticle.SetNewBlood(new Vector2(tausendfuss.position.X + 10, tausendfuss.position.Y - 5));
                Core.Audio.PlaySoundEffect(faultSound);
            }
        }
        #endregion Tausendfuss

        #region Bug
        if (bug.active)
        {
            bug.elapsed += gameTime.ElapsedGameTime;
            if (bug.elapsed >= bug.delay)
            {
                bug.elapsed -= bug.delay;
                // Starting from X = 50, the bug needs 201 steps to pass 250, which is about 7
                // seconds.
                bug.position.X++;
                if (bug.position.X > 250)
                {
                    bug.active = false;
                }
                // The frames loop from 0 to 17, matching bugSprite's 18 entries.
                bug.currentFrame++;
                if (bug.currentFrame >= bug.maxAnimationFrame)
                {
                    bug.currentFrame = 0;
                }
            }

            Circle insectCircle = new((int)bug.position.X + 15, (int)bug.position.Y + 15, 10);
            if (checkHit)
            {
                if (insectCircle.Intersects(cursorCheck))
                {
                    bug.active = false;
                    player.Points -= 125;
                    if ((player.KlatschePower += 50) > 100)
                    {
                        player.KlatschePower = 100;
                    }
                    points.SetNewPoint(bug.position, -125);
                    bloodParticle.SetNewBlood(new Vector2(bug.position.X + 3, bug.position.Y - 5));
                    Core.Audio.PlaySoundEffect(faultSound);
                }
            }

            if (bug.active && giftCloud.CheckGiftCloudWithInsect(insectCircle))
            {
                bug.active = false;
                player.Points -= 125;
                points.SetNewPoint(bug.position, -125);
                bloodParticle.SetNewBlood(new Vector2(bug.position.X + 3, bug.position.Y - 5));
                Core.Audio.PlaySoundEffect(faultSound);
            }
        }
        #endregion Bug

        #region Fliege
        if (fliege.active)
        {
            fliege.elapsed += gameTime.ElapsedGameTime;
            if (fliege.elapsed >= fliege.delay)
            {
                fliege.elapsed -= fliege.delay;

                #region Flug
                // Phase 1 flies left 4 pixels per 35 ms step while looping frames 0 to 7. Starting
                // from X = 641, it drops below 450 after 48 steps, at X = 449, and then slows to
                // 250 ms steps for the fall.
                if (fliege.direction == 1)
                {
                    fliege.position.X -= 4;

                    fliege.currentFrame++;
                    if (fliege.currentFrame > 7)
                    {
                        fliege.currentFrame = 0;
                    }

                    if (fliege.position.X < 450)
                    {
                        fliege.direction = 2;
                        fliege.currentFrame = 8;
                        fliege.delay = TimeSpan.FromMilliseconds(250);
                    }
                }
                #endregion Flug

                #region Tot fallen
                // The phase blocks are separate if statements, so a phase change also runs the
                // next block in the same step. Entering phase 2 sets frame 8, and this block
                // immediately moves it to 9; the frames then advance every 250 ms up to 13.
                if (fliege.direction == 2)
                {
                    fliege.currentFrame++;
                    if (fliege.currentFrame > 13)
                    {
                        fliege.direction = 3;
                        fliege.currentFrame = 13;
                    }
                }
                #endregion Tot fallen

                #region Weg kriechen
                // Entering phase 3 lifts the frame from 13 to 14 in the same step. Phase 3 holds
                // frame 14 for one 250 ms step; leaving it restores the 35 ms pace and plays the
                // buzz sound again.
                if (fliege.direction == 3)
                {
                    fliege.currentFrame++;
                    if (fliege.currentFrame > 14)
                    {
                        fliege.direction = 4;
                        fliege.currentFrame = 14;
                        Core.Audio.PlaySoundEffect(this.fliegeSound);
                        fliege.delay = TimeSpan.FromMilliseconds(35);
                    }
                }
                #endregion Weg kriechen

                #region Anfliegen
                // Phase 4 flies right. The first step, run in the same step that left phase 3,
                // shows frame 15; after that, frames 16 to 23 loop until X passes 640.
                if (fliege.direction == 4)
                {
                    fliege.position.X += 4;

                    fliege.currentFrame++;
                    if (fliege.currentFrame > 23)
                    {
                        fliege.currentFrame = 16;
                    }

                    if (fliege.position.X > 640)
                    {
                        fliege.active = false;
                    }
                }
                #endregion Anfliegen
            }

            // The circle follows the fly through every phase, so it can still be struck while
            // falling or crawling.
            Circle insectCircle = new((int)fliege.position.X + 15, (int)fliege.position.Y + 15, 10);
            if (checkHit)
            {
                if (insectCircle.Intersects(cursorCheck))
                {
                    fliege.active = false;
                    player.Points -= 125;
                    if ((player.KlatschePower += 50) > 100)
                    {
                        player.KlatschePower = 100;
                    }
                    points.SetNewPoint(fliege.position, -125);
                    bloodParticle.SetNewBlood(new Vector2(fliege.position.X, fliege.position.Y));
                    Core.Audio.PlaySoundEffect(faultSound);
                }
            }

            if (fliege.active && giftCloud.CheckGiftCloudWithInsect(insectCircle))
            {
                fliege.active = false;
                player.Points -= 125;
                points.SetNewPoint(fliege.position, -125);
                bloodParticle.SetNewBlood(new Vector2(fliege.position.X, fliege.position.Y));
                Core.Audio.PlaySoundEffect(faultSound);
            }
        }
        #endregion Fliege

        #region Spinne
        if (spinne.active)
        {
            spinne.elapsed += gameTime.ElapsedGameTime;
            if (spinne.elapsed >= spinne.delay)
            {
                spinne.elapsed -= spinne.delay;

                #region Runterfallen
                // Phase 1 lowers the spider 1 pixel per 35 ms step, from Y = 10 to Y = 51, which
                // takes 41 steps and keeps frame 0 on screen.
                if (spinne.direction == 1)
                {
                    spinne.position.Y += 1;
                    if (spinne.position.Y > 50)
                    {
                        spinne.direction = 2;
                        spinne.delay = TimeSpan.FromMilliseconds(100);
                    }
                }
                #endregion Runterfallen

                #region an Land enter
                // Phase 2 plays frames 1 to 26 at 100 ms each. Frame 26 then stays on screen while
                // phase 3 climbs, and it is the last entry of spinneSprite.
                if (spinne.direction == 2)
                {
                    spinne.currentFrame++;
                    if (spinne.currentFrame > 25)
                    {
                        spinne.direction = 3;
                        spinne.delay = TimeSpan.FromMilliseconds(35);
                    }
                }
                #endregion an Land enter

                #region Hochziehen
                if (spinne.direction == 3)
                {
                    // Climbing 1 pixel per step from Y = 50 until Y drops below 10 ends the visit.
                    spinne.position.Y--;
                    if (spinne.position.Y < 10)
                    {
                        spinne.active = false;
                    }
                }
                #endregion Hochziehen
            }

            Circle insectCircle = new((int)spinne.position.X + 15, (int)spinne.position.Y + 15, 10);
            if (checkHit)
            {
                if (insectCircle.Intersects(cursorCheck))
                {
                    spinne.active = false;
                    player.Points -= 125;
                    if ((player.KlatschePower += 50) > 100)
                    {
                        player.KlatschePower = 100;
                    }
                    points.SetNewPoint(spinne.position, -125);
                    bloodParticle.SetNewBlood(new Vector2(spinne.position.X, spinne.position.Y));
                    Core.Audio.PlaySoundEffect(faultSound);
                }
            }

            if (spinne.active && giftCloud.CheckGiftCloudWithInsect(insectCircle))
            {
                spinne.active = false;
                player.Points -= 125;
                points.SetNewPoint(spinne.position, -125);
                bloodParticle.SetNewBlood(new Vector2(spinne.position.X, spinne.position.Y));
                Core.Audio.PlaySoundEffect(faultSound);
            }
        }
        #endregion Spinne

        // The spawn timer runs whether or not any critter is active.
        startElapsed += gameTime.ElapsedGameTime;
        if (startElapsed >= startDelay)
        {
            startElapsed -= startDelay;

            // Picks a number from 0 to 4. If the chosen critter is still active, nothing spawns
            // and that 3-second slot passes empty.
            switch (this.rnd.Next(0, 5))
            {
                case 0:
                    if (!wurm.active)
                    {
                        // The worm's position never changes, so only its frame needs resetting.
                        wurm.active = true;
                        wurm.currentFrame = 0;
                    }
                    break;

                case 1:
                    if (!tausendfuss.active)
                    {
                        tausendfuss.active = true;
                        tausendfuss.position.X = 260;
                        tausendfuss.currentFrame = 0;
                    }
                    break;

                case 2:
                    if (!bug.active)
                    {
                        bug.active = true;
                        bug.position.X = 50;
                        bug.currentFrame = 0;
                    }
                    break;

                case 3:
                    if (!fliege.active)
                    {
                        // All phase fields are reset because a fly killed mid-sequence keeps its
                        // last direction and possibly its 250 ms delay.
                        fliege.active = true;
                        fliege.position.X = 641;
                        fliege.currentFrame = 0;
                        fliege.direction = 1;
                        fliege.delay = TimeSpan.FromMilliseconds(35);
                        Core.Audio.PlaySoundEffect(this.fliegeSound);
                    }
                    break;

                case 4:
                    if (!spinne.active)
                    {
                        spinne.active = true;
                        // Only Y is reset; X is never changed, so the spider always drops at X =
                        // 445.
                        spinne.position.Y = 10;
                        spinne.currentFrame = 0;
                        spinne.direction = 1;
                        spinne.delay = TimeSpan.FromMilliseconds(35);
                    }
                    break;

                default:
                    break;
            }
        }
    }
    #endregion Update

    #region Draw
    public void Draw()
    {
        if (this.wurm.active)
        {
            this.wurmSprite[this.wurm.currentFrame].Draw(Core.SpriteBatch, this.wurm.position);
        }
        if (this.tausendfuss.active)
        {
            this.tausendfussSprite[this.tausendfuss.currentFrame].Draw(Core.SpriteBatch, this.tausendfuss.position);
        }
        if (this.bug.active)
        {
            this.bugSprite[this.bug.currentFrame].Draw(Core.SpriteBatch, this.bug.position);
        }
        if (this.fliege.active)
        {
            this.fliegeSprite[this.fliege.currentFrame].Draw(Core.SpriteBatch, this.fliege.position);
        }
        if (this.spinne.active)
        {
            // The thread is a black line at the horizontal centre of the first spider sprite. It
            // runs from Y = 20 down to 3 pixels below the spider's top edge, so it stretches and
            // shrinks as the spider moves. It is drawn before the sprite, so the spider covers its
            // lower end.
            Primitives2D.DrawLine(
                Core.SpriteBatch,
                new Vector2(this.spinne.position.X + (this.spinneSprite[0].Width * 0.5f), 20),
                new Vector2(this.spinne.position.X + (this.spinneSprite[0].Width * 0.5f), this.spinne.position.Y + 3),
                Color.Black);
            this.spinneSprite[this.spinne.currentFrame].Draw(Core.SpriteBatch, this.spinne.position);
        }
    }
    #endregion Draw
}
