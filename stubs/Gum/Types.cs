// Stand-in for the Gum UI library (package Gum.MonoGame, not served here): only the types and members
// that Game1.cs and TitleScene.cs use, written from those callers.
using Gum.Managers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Gum.Forms
{
    public enum DefaultVisualsVersion { V3 }
}

namespace Gum.DataTypes
{
    public enum DimensionUnitType { Absolute }
}

namespace Gum.Managers
{
    public enum TextureAddress { Custom }
}

namespace Gum.Wireframe
{
    public enum Dock { Fill }

    /// <summary>An element of the UI tree, placed relative to its parent.</summary>
    public class GraphicalUiElement
    {
        public List<GraphicalUiElement> Children { get; } = new();
        public bool Visible { get; set; } = true;
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }
}

namespace Gum.Forms.DefaultVisuals.V3
{
    /// <summary>The part of a texture that a button shows, and its colour.</summary>
    public class NineSliceRuntime
    {
        public Texture2D Texture { get; set; }
        public TextureAddress TextureAddress { get; set; }
        public int TextureLeft { get; set; }
        public int TextureTop { get; set; }
        public int TextureWidth { get; set; }
        public int TextureHeight { get; set; }
        public Color Color { get; set; } = Color.White;
    }

    public class StateSave
    {
        public Action Apply { get; set; }

        public void Clear() => Apply = null;
    }

    public class ButtonStates
    {
        public StateSave Enabled { get; } = new();
        public StateSave Highlighted { get; } = new();
        public StateSave Pushed { get; } = new();
    }

    public class ButtonVisual : Gum.Wireframe.GraphicalUiElement
    {
        internal Gum.Forms.Controls.Button Button { get; init; }
        public NineSliceRuntime Background { get; } = new();
        public ButtonStates States { get; } = new();

        public Color BackgroundColor
        {
            get => Background.Color;
            set => Background.Color = value;
        }
    }
}
