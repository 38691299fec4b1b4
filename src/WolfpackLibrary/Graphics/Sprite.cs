/*
 * Draws one region of its texture at a position, unrotated and unscaled; the public overloads fill
 * in a white tint or no flip and all reach the one private Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WolfpackLibrary.Graphics;

public class Sprite
{
    public TextureRegion Region { get; }
    public int Width => Region.SourceRectangle.Width;
    public int Height => Region.SourceRectangle.Height;

    public Sprite(TextureRegion region)
    {
        Region = region;
    }

    public void Draw(SpriteBatch spriteBatch, Vector2 position)
    {
        Draw(spriteBatch, position, Color.White, SpriteEffects.None);
    }

    public void Draw(SpriteBatch spriteBatch, Vector2 position, Color color)
    {
        Draw(spriteBatch, position, color, SpriteEffects.None);
    }

    public void Draw(SpriteBatch spriteBatch, Vector2 position, SpriteEffects effects)
    {
        Draw(spriteBatch, position, Color.White, effects);
    }

    private void Draw(SpriteBatch spriteBatch, Vector2 position, Color color, SpriteEffects effects)
    {
        // Origin zero puts the region's top-left corner at position; depth 0 leaves the order to
        // the batch's sort mode.
        spriteBatch.Draw(Region.Texture, position, Region.SourceRectangle, color, 0f, Vector2.Zero, 1f, effects, 0f);
    }
}
