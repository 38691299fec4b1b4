/*
 * Draws lines by stretching a lazily created, cached white pixel along the segment.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WolfpackLibrary.Primitives;

public static class Primitives2D
{
    private static Texture2D pixel;

    /// <summary>
    /// Zeichnet eine ein Pixel breite Linie
    /// </summary>
    public static void DrawLine(SpriteBatch spriteBatch, Vector2 from, Vector2 to, Color color)
    {
        if (pixel == null)
        {
            pixel = new Texture2D(spriteBatch.GraphicsDevice, 1, 1);
            pixel.SetData(new[] { Color.White });
        }

        Vector2 line = to - from;
        // Rotation is the segment's angle and x-scale its length; from (0,0) to (3,4) gives length
        // 5 at about 0.93 radians.
        spriteBatch.Draw(pixel, from, null, color, (float)Math.Atan2(line.Y, line.X), Vector2.Zero, new Vector2(line.Length(), 1f), SpriteEffects.None, 0f);
    }
}
