/*
 * Buttons MouseInfo can test; any value other than Left reads as Right.
 */
namespace WolfpackLibrary.Input;

public enum MouseButton
{
    Left,
    Right
}
