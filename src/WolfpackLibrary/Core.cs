/*
 * Game base that sets the window up in its constructor and, once Initialize has run, exposes
 * device, sprite batch, content, audio and input as statics. Each Update polls input, may exit on
 * Escape, then swaps in a scene requested through ChangeScene before updating it; Draw only
 * forwards to the active scene. A second construction overwrites Instance and Content.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using WolfpackLibrary.Input;
using WolfpackLibrary.Scenes;

namespace WolfpackLibrary;

/// <summary>
/// Basis des Spiels: Fenster, Grafik, Audio, Eingabe und die aktive Szene
/// </summary>
public class Core : Game
{
    private Scene activeScene, nextScene;

    public static Core Instance { get; private set; }
    public static new GraphicsDevice GraphicsDevice { get; private set; }
    public static SpriteBatch SpriteBatch { get; private set; }
    public static new ContentManager Content { get; private set; }
    public static AudioController Audio { get; private set; }
    public static InputManager Input { get; private set; }
    public static bool ExitOnEscape { get; set; }

    public Core(string title, int width, int height, bool fullScreen, bool mouseVisible)
    {
        Instance = this;

        GraphicsDeviceManager graphics = new GraphicsDeviceManager(this)
        {
            PreferredBackBufferWidth = width,
            PreferredBackBufferHeight = height,
            IsFullScreen = fullScreen
        };
        graphics.ApplyChanges();

        Window.Title = title;
        IsMouseVisible = mouseVisible;

        Content = base.Content;
        Content.RootDirectory = "Content";

        ExitOnEscape = true;
    }

    protected override void Initialize()
    {
        base.Initialize();

        // base.Initialize calls LoadContent before these are assigned, so a LoadContent override
        // still sees them null.
        GraphicsDevice = base.GraphicsDevice;
        SpriteBatch = new SpriteBatch(GraphicsDevice);
        Audio = new AudioController();
        Input = new InputManager();
    }

    protected override void Update(GameTime gameTime)
    {
        Input.Update();

        if (ExitOnEscape && Input.Keyboard.WasKeyJustPressed(Keys.Escape))
            Exit();

        // Szenenwechsel erst hier, damit keine Szene vor ihrem ersten Update gezeichnet wird
        if (nextScene != null)
        {
            // The old scene is disposed, unloading its content, before the new one initializes.
            activeScene?.Dispose();
            activeScene = nextScene;
            nextScene = null;
            activeScene.Initialize();
        }

        activeScene?.Update(gameTime);

        base.Update(gameTime);
    }

    protected override void Draw(GameTime gameTime)
    {
        activeScene?.Draw(gameTime);

        base.Draw(gameTime);
    }

    /// <summary>
    /// Only records the request; the switch happens at the next Update, and a later call in the
    /// same frame wins.
    /// </summary>
    public static void ChangeScene(Scene next)
    {
        Instance.nextScene = next;
    }
}
