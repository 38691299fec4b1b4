/*
 * Tracks mouse state across Updates like KeyboardInfo; X and Y report the position read at the
 * last Update.
 */
using Microsoft.Xna.Framework.Input;

namespace WolfpackLibrary.Input;

/// <summary>
/// Zustand der Maus in diesem und im letzten Frame
/// </summary>
public class MouseInfo
{
    private MouseState previousState, currentState;

    public int X => currentState.X;
    public int Y => currentState.Y;

    public void Update()
    {
        previousState = currentState;
        currentState = Mouse.GetState();
    }

    public void SetPosition(int x, int y)
    {
        // Moves the cursor at once, but X and Y still show the old position until the next Update.
        Mouse.SetPosition(x, y);
    }

    public bool WasButtonJustPressed(MouseButton button)
    {
        return IsPressed(currentState, button) && !IsPressed(previousState, button);
    }

    private static bool IsPressed(MouseState state, MouseButton button)
    {
        return (button == MouseButton.Left ? state.LeftButton : state.RightButton) == ButtonState.Pressed;
    }
}
