/*
 * Runs a fixed pool of 30 short blood-splash animations. SetNewBlood claims a free slot at a
 * position. Update advances each active splash one frame every 50 ms until all 8 frames have
 * played, and then frees the slot. Draw renders the active splashes from bloodSprite. Slots are
 * reused, so nothing is allocated after construction.
 */
using Microsoft.Xna.Framework;
using WolfpackLibrary;
using WolfpackLibrary.Graphics;

namespace Mueckenjagd.GameObjects;

public class BloodParticle
{
    #region variablen
    private byte maxBlood = 30, maxAnimationFrame = 8;
    private TimeSpan delay = TimeSpan.FromMilliseconds(50);
    public Blood[] blood;
    /// <summary>
    /// Draw indexes this array by currentFrame, which stays between 0 and 7 while a splash is
    /// active, so all 8 entries need a sprite before the first Draw.
    /// </summary>
    public Sprite[] bloodSprite = new Sprite[8];

    public BloodParticle()
    {
        this.blood = new Blood[maxBlood];

        for (byte i = 0; i < maxBlood; i++)
        {
            this.blood[i] = new();
        }
    }

    public class Blood
    {
        public bool active;
        public int currentFrame;
        public TimeSpan elapsed;
        public Vector2 position;
    }
    #endregion variablen

    #region Update
    public void Update(GameTime gameTime)
    {
        for (byte i = 0; i < maxBlood; i++)
        {
            if (this.blood[i].active)
            {
                this.blood[i].elapsed += gameTime.ElapsedGameTime;
                if (this.blood[i].elapsed >= delay)
                {
                    // Subtracting the delay instead of zeroing keeps the leftover time, so the 50
                    // ms steps keep their pace when frame times are uneven.
                    this.blood[i].elapsed -= delay;
                    this.blood[i].currentFrame++;
                    // A splash is freed on the same tick its frame reaches 8, so Draw never reads
                    // bloodSprite[8]; the whole splash lasts about 400 ms.
                    if (this.blood[i].currentFrame >= this.maxAnimationFrame)
                    {
                        this.blood[i].active = false;
                    }
                }
            }
        }
    }
    #endregion Update

    #region NewBlood
    /// <summary>
    /// Takes the first inactive slot and resets its frame and timer; when all 30 slots are busy,
    /// the request is dropped without notice.
    /// </summary>
    public void SetNewBlood(Vector2 position)
    {
        for (byte i = 0; i < maxBlood; i++)
        {
            if (!this.blood[i].active)
            {
                this.blood[i].active = true;
                this.blood[i].position = position;
                this.blood[i].currentFrame = 0;
                this.blood[i].elapsed = TimeSpan.Zero;
                break;
            }
        }
    }
    #endregion NewBlood

    #region Draw
    public void Draw()
    {
        for (byte i = 0; i < maxBlood; i++)
        {
            if (this.blood[i].active)
            {
                this.bloodSprite[this.blood[i].currentFrame].Draw(Core.SpriteBatch, this.blood[i].position);
            }
        }
    }
    #endregion Draw
}
