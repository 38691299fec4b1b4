/*
 * Reads an XML atlas description from the content folder, loads the texture it names through the
 * given ContentManager and stores each Region's rectangle under its name; CreateSprite wraps a
 * stored region in a new Sprite.
 */
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace WolfpackLibrary.Graphics;

/// <summary>
/// Eine Textur mit benannten Ausschnitten, beschrieben in einer XML-Datei im Content-Ordner:
/// &lt;TextureAtlas&gt;&lt;Texture&gt;Asset&lt;/Texture&gt;&lt;Region name="" x="" y="" width="" height="" /&gt;...&lt;/TextureAtlas&gt;
/// </summary>
public class TextureAtlas
{
    private readonly Dictionary<string, TextureRegion> regions = new();

    public static TextureAtlas FromFile(ContentManager content, string fileName)
    {
        TextureAtlas atlas = new TextureAtlas();

        using Stream stream = TitleContainer.OpenStream(Path.Combine(content.RootDirectory, fileName));
        // The XML is read raw from under the content root, not through the content pipeline.
        XElement root = XDocument.Load(stream).Root;

        Texture2D texture = content.Load<Texture2D>(root.Element("Texture").Value);

        foreach (XElement region in root.Elements("Region"))
        {
            Rectangle rectangle = new Rectangle(
                (int)region.Attribute("x"),
                (int)region.Attribute("y"),
                (int)region.Attribute("width"),
                (int)region.Attribute("height"));
            // A repeated name makes Add throw; a missing coordinate attribute already throws in
            // the int casts.
            atlas.regions.Add(region.Attribute("name").Value, new TextureRegion(texture, rectangle));
        }

        return atlas;
    }

    public Sprite CreateSprite(string regionName)
    {
        // An unknown name throws KeyNotFoundException.
        return new Sprite(regions[regionName]);
    }
}
