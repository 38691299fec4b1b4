/*
 * Manages up to 20 fading clouds that kill whatever they touch. SetNewGiftCloud places a cloud in
 * a free slot and picks a random sprite for it. Update lowers each cloud's opacity by 0.05 every
 * 250 ms and frees the slot once opacity reaches zero. The two Check methods let moskitos and
 * insects test themselves against every active cloud. Draw tints each sprite with white scaled by
 * that opacity, which makes the fade visible.
 */
using Microsoft.Xna.Framework;
using WolfpackLibrary;
using WolfpackLibrary.Graphics;

namespace Mueckenjagd.GameObjects;

public class GiftCloud
{
    #region variablen
    private readonly byte maxGiftCloud = 20;
    public Gift[] giftclouds;
    private readonly TimeSpan delay = TimeSpan.FromMilliseconds(250);
    public Sprite[] giftSprite = new Sprite[5];
    private Random rnd;

    public GiftCloud()
    {
        this.rnd = new Random();
        this.giftclouds = new Gift[maxGiftCloud];

        for (byte i = 0; i < maxGiftCloud; i++)
        {
            this.giftclouds[i] = new();
        }
    }

    public class Gift
    {
        public bool active;
        public float blend;
        public TimeSpan elapsed;
        public Vector2 position;
        /// <summary>
        /// Index into giftSprite; it is drawn from 0 to 4, so it always fits the five-entry array.
        /// </summary>
        public int value;
    }
    #endregion variablen

    #region Update
    public void Update(GameTime gameTime)
    {
        for (byte i = 0; i < maxGiftCloud; i++)
        {
            if (this.giftclouds[i].active)
            {
                this.giftclouds[i].elapsed += gameTime.ElapsedGameTime;
                if (this.giftclouds[i].elapsed >= delay)
                {
                    this.giftclouds[i].elapsed -= delay;
                    // Starting from 1, about twenty steps of 250 ms empty a cloud, so each cloud
                    // lasts roughly five seconds.
                    giftclouds[i].blend -= .05f;
                    if (giftclouds[i].blend <= 0)
                    {
                        giftclouds[i].active = false;
                    }
                }
            }
        }
    }
    #endregion Update

    #region NewGiftCloud
    /// <summary>
    /// Returns false when all 20 slots are in use, so the caller can tell that no cloud was placed.
    /// </summary>
    public bool SetNewGiftCloud(Vector2 position)
    {
        bool value = false;
        for (byte i = 0; i < maxGiftCloud; i++)
        {
            if (!giftclouds[i].active)
            {
                this.giftclouds[i].active = true;
                // The stored corner sits 15 pixels up and left of the given point, and the
                // collision circles add the 15 back. A cloud requested at (100, 100) is stored at
                // (85, 85) and collides as a radius-15 circle centred on (100, 100).
                this.giftclouds[i].position = new Vector2(position.X - 15, position.Y - 15);
                this.giftclouds[i].blend = 1;
                this.giftclouds[i].elapsed = TimeSpan.Zero;
                this.giftclouds[i].value = this.rnd.Next(0, 5);
                value = true;
                break;
            }
        }
        return value;
    }
    #endregion NewGiftCloud

    #region CheckGiftCloudWithMoskito
    /// <summary>
    /// Builds the moskito circle with the same offsets and radius (15, 13, radius 12) that Moskitos
    /// uses for cursor hits. Returns true on the first overlapping cloud and false when no cloud is
    /// active.
    /// </summary>
    public bool CheckGiftCloudWithMoskito(Vector2 position)
    {
        for (byte i = 0; i < maxGiftCloud; i++)
        {
            if (giftclouds[i].active)
            {
                Circle moskitoCircle = new(
                    (int)position.X + 15,
                    (int)position.Y + 13,
                    12);

                Circle cloudCircle = new(
                    (int)giftclouds[i].position.X + 15,
                    (int)giftclouds[i].position.Y + 15,
                    15);

                if (moskitoCircle.Intersects(cloudCircle))
                {
                    return true;
                }
            }
        }

        return false;
    }
    #endregion CheckGiftCloudWithMoskito

    #region CheckGiftCloudWithInsect
    /// <summary>
    /// Takes a ready-made circle because each insect uses its own offsets and radius.
    /// </summary>
    public bool CheckGiftCloudWithInsect(Circle checkCircle)
    {
        for (byte i = 0; i < maxGiftCloud; i++)
        {
            if (giftclouds[i].active)
            {
                Circle cloudCircle = new(
                    (int)giftclouds[i].position.X + 15,
                    (int)giftclouds[i].position.Y + 15,
                    15);

                if (checkCircle.Intersects(cloudCircle))
                {
                    return true;
                }
            }
        }

        return false;
    }
    #endregion CheckGiftCloudWithInsect

    #region Draw
    public void Draw()
    {
        for (byte i = 0; i < maxGiftCloud; i++)
        {
            if (this.giftclouds[i].active)
            {
                Color color = Color.White * giftclouds[i].blend;
                this.giftSprite[this.giftclouds[i].value].Draw(
                    Core.SpriteBatch, this.giftclouds[i].position, color);
            }
        }
    }
    #endregion Draw
}
