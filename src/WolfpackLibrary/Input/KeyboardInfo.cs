/*
 * Keeps the keyboard state from this and the previous Update, so edge tests hold only in the frame
 * where a key changed; Update must run once per frame.
 */
using Microsoft.Xna.Framework.Input;

namespace WolfpackLibrary.Input;

/// <summary>
/// Zustand der Tastatur in diesem und im letzten Frame
/// </summary>
public class KeyboardInfo
{
    private KeyboardState previousState, currentState;

    public void Update()
    {
        previousState = currentState;
        currentState = Keyboard.GetState();
    }

    public bool WasKeyJustPressed(Keys key)
    {
        return currentState.IsKeyDown(key) && previousState.IsKeyUp(key);
    }

    public bool WasKeyJustReleased(Keys key)
    {
        return currentState.IsKeyUp(key) && previousState.IsKeyDown(key);
    }
}
