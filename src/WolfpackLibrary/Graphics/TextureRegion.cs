/*
 * Immutable pairing of a texture with the source rectangle that Sprite draws from and takes its
 * size from.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WolfpackLibrary.Graphics;

/// <summary>
/// Ein rechteckiger Ausschnitt einer Textur
/// </summary>
public class TextureRegion
{
    public Texture2D Texture { get; }
    public Rectangle SourceRectangle { get; }

    public TextureRegion(Texture2D texture, Rectangle sourceRectangle)
    {
        Texture = texture;
        SourceRectangle = sourceRectangle;
    }
}
