namespace WolfpackLibrary.Input;

/// <summary>
/// Liest Tastatur und Maus einmal pro Frame
/// </summary>
public class InputManager
{
    public KeyboardInfo Keyboard { get; } = new KeyboardInfo();
    public MouseInfo Mouse { get; } = new MouseInfo();

    public void Update()
    {
        Keyboard.Update();
        Mouse.Update();
    }
}
