using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Xna.Framework;
using WolfpackLibrary;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Mueckenjagd.Tests;

/// <summary>
/// The real Game1, run in its own loop on its own thread, played by scripts: each test hands in a
/// script, which starts on a fresh start of the game (Game1.Initialize: scores, Gum, title scene);
/// after each frame it acts and says how many frames to wait. Mouse and keys go through the X server
/// (xte), so the game reads them as it reads a player's. MonoGame runs one game a process, so the
/// game's own quit ends the script instead of the process.
/// </summary>
public class ScriptedGame : Game1
{
    /// <summary>
    /// Scripts are handed from the test threads to the game thread, each with the result its Play
    /// waits on.
    /// </summary>
    private static readonly BlockingCollection<(Func<ScriptedGame, IEnumerable<int>>, TaskCompletionSource<bool>)> scripts = new();
    /// <summary>
    /// Only one game runs in the process, started by the first Play and reused by later tests.
    /// </summary>
    private static readonly Lazy<Thread> loop = new(() =>
    {
        // A background thread, so the test run can end while Run still loops.
        var thread = new Thread(() => new ScriptedGame().Run()) { IsBackground = true };
        thread.Start();
        return thread;
    });

    private IEnumerator<int> script;
    private TaskCompletionSource<bool> result;
    private readonly List<string> releases = new();
    private int wait, releaseIn;

    /// <summary>Plays the script; false when the game quit before the script's end.</summary>
    public static bool Play(Func<ScriptedGame, IEnumerable<int>> script)
    {
        _ = loop.Value;
        var result = new TaskCompletionSource<bool>();
        scripts.Add((script, result));
        // A hung script fails after a minute. GetResult throws the script's exception on the test
        // thread.
        return result.Task.WaitAsync(TimeSpan.FromMinutes(1)).GetAwaiter().GetResult();
    }

    // The script acts after the frame is drawn: once a loop, as input is read once a loop
    protected override void Draw(GameTime gameTime)
    {
        base.Draw(gameTime);
        // Presses are released three drawn frames later, so the game sees the key or button held
        // for at least one update.
        if (releases.Count > 0 && --releaseIn == 0)
        {
            Xte(releases.ToArray());
            releases.Clear();
        }
        // A new script starts once the keys and buttons of the last one are released: a fresh start reads a held key as just pressed
        if (result == null && releases.Count == 0 && scripts.TryTake(out var next))
        {
            (script, result) = (next.Item1(this).GetEnumerator(), next.Item2);
            // Initialize again gives each script a fresh start, which also reads score.dat anew.
            Initialize();
            wait = 1;
        }
        // A script's yield of n skips n frames, so the script resumes on the frame after them.
        if (result == null || wait-- > 0)
            return;
        try
        {
            if (script.MoveNext())
                wait = script.Current;
            else
                End(true);
        }
        catch (Exception e)
        {
            result.SetException(e);
            // Clearing the result lets the next script start.
            result = null;
        }
    }

    protected override void OnExiting(object sender, ExitingEventArgs args)
    {
        // The exit is cancelled to keep the one game alive. A quit only ends the current script,
        // as false.
        args.Cancel = true;
        End(false);
    }

    private void End(bool scriptEnded)
    {
        // The game can exit while no script runs, so result may be null.
        result?.SetResult(scriptEnded);
        result = null;
    }

    /// <summary>
    /// activeScene is private to Core, so it is looked up on Core and not on the runtime type.
    /// </summary>
    public object Scene => typeof(Core).GetField("activeScene", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);

    /// <summary>Mouse button 1 (left) or 3 (right) pressed at x, y in the window, released a few frames later.</summary>
    public void Click(int x, int y, int button = 1)
    {
        Move(x, y);
        Xte($"mousedown {button}");
        Release($"mouseup {button}");
    }

    public void Move(int x, int y)
    {
        Rectangle window = Window.ClientBounds;
        // xte moves in screen coordinates, so the window's client offset is added.
        Xte($"mousemove {window.X + x} {window.Y + y}");
    }

    public void Key(string key)
    {
        Xte($"keydown {key}");
        Release($"keyup {key}");
    }

    private void Release(string command)
    {
        releases.Add(command);
        // A later press restarts the count, and then all pending releases go out together.
        releaseIn = 3;
    }

    private static void Xte(params string[] commands)
    {

        using Process xte = Process.Start("xte", commands);
        xte.WaitForExit();
    }

    public static T Field<T>(object owner, string name)
    {
        // Looks only at fields the runtime type declares itself; private fields of base classes
        // are not found.
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
    }
}
