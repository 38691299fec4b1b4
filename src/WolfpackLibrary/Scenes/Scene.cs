/*
 * Base scene owning a ContentManager that shares Core.Content's services and root, so Dispose
 * unloads only what this scene loaded; Core calls Initialize, which runs LoadContent, when the
 * scene becomes active.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace WolfpackLibrary.Scenes;

/// <summary>
/// Eine Szene mit eigenem ContentManager; Dispose entlädt ihren Content
/// </summary>
public abstract class Scene : IDisposable
{
    protected ContentManager Content { get; }

    protected Scene()
    {
        Content = new ContentManager(Core.Content.ServiceProvider, Core.Content.RootDirectory);
    }

    public virtual void Initialize()
    {
        LoadContent();
    }

    public virtual void LoadContent() { }

    public virtual void Update(GameTime gameTime) { }

    public virtual void Draw(GameTime gameTime) { }

    public void Dispose()
    {
        Content.Dispose();
    }
}
