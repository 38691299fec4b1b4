// Stand-in for the Gum UI library (package Gum.MonoGame, not served here): the service that updates
// and draws the UI tree. A visible button under the mouse shows its Highlighted state, the others
// their Enabled state; a left click goes to the topmost visible button under the mouse only.
using Gum.Forms;
using Gum.Forms.DefaultVisuals.V3;
using Gum.Wireframe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MonoGameGum
{
    public class GumService
    {
        private SpriteBatch spriteBatch;
        private MouseState previousMouse;

        public static GumService Default { get; } = new();

        public ContentLoader ContentLoader { get; } = new();
        public MonoGameGum.Input.Keyboard Keyboard { get; } = new();
        public GraphicalUiElement Root { get; } = new();
        public int CanvasWidth { get; set; }
        public int CanvasHeight { get; set; }

        public void Initialize(Game game, DefaultVisualsVersion version)
        {
            spriteBatch = new SpriteBatch(game.GraphicsDevice);
        }

        public void Update(GameTime gameTime)
        {
            MouseState mouse = Mouse.GetState();
            bool clicked = mouse.LeftButton == ButtonState.Pressed && previousMouse.LeftButton == ButtonState.Released;
            previousMouse = mouse;

            var buttons = VisibleButtons(Root, 0, 0).ToList();
            ButtonVisual hovered = buttons.LastOrDefault(b => b.Bounds.Contains(mouse.Position)).Visual;

            foreach (var (visual, _) in buttons)
                (visual == hovered ? visual.States.Highlighted : visual.States.Enabled).Apply?.Invoke();

            if (clicked && hovered != null)
                hovered.Button.RaiseClick();
        }

        public void Draw()
        {
            spriteBatch.Begin(samplerState: SamplerState.PointClamp);
            foreach (var (visual, bounds) in VisibleButtons(Root, 0, 0))
            {
                NineSliceRuntime background = visual.Background;
                Rectangle source = new Rectangle(background.TextureLeft, background.TextureTop, background.TextureWidth, background.TextureHeight);
                spriteBatch.Draw(background.Texture, bounds, source, background.Color);
            }
            spriteBatch.End();
        }

        /// <summary>The visible buttons in drawing order, with their places on the canvas.</summary>
        private static IEnumerable<(ButtonVisual Visual, Rectangle Bounds)> VisibleButtons(GraphicalUiElement parent, float x, float y)
        {
            foreach (GraphicalUiElement child in parent.Children.Where(c => c.Visible))
            {
                Rectangle bounds = new Rectangle((int)(x + child.X), (int)(y + child.Y), (int)child.Width, (int)child.Height);
                if (child is ButtonVisual button)
                    yield return (button, bounds);
                foreach (var inner in VisibleButtons(child, bounds.X, bounds.Y))
                    yield return inner;
            }
        }
    }

    /// <summary>Where Gum loads its content from.</summary>
    public class ContentLoader
    {
        public ContentManager XnaContentManager { get; set; }
    }
}

namespace MonoGameGum.Input
{
    /// <summary>A keyboard that UI controls take input from; the title menu is used with the mouse only.</summary>
    public class Keyboard
    {
    }
}
