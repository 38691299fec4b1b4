// Stand-in for the Gum UI library (package Gum.MonoGame, not served here): the Forms controls
// that TitleScene.cs builds its menu from.
using Gum.DataTypes;
using Gum.Forms.DefaultVisuals.V3;
using Gum.Wireframe;
using MonoGameGum;

namespace Gum.Forms.Controls;

public class FrameworkElement
{
    public static List<MonoGameGum.Input.Keyboard> KeyboardsForUiControl { get; } = new();

    public GraphicalUiElement Visual { get; protected init; }

    public float X { get => Visual.X; set => Visual.X = value; }
    public float Y { get => Visual.Y; set => Visual.Y = value; }
    public float Width { get => Visual.Width; set => Visual.Width = value; }
    public float Height { get => Visual.Height; set => Visual.Height = value; }
    public DimensionUnitType WidthUnits { get; set; }
    public DimensionUnitType HeightUnits { get; set; }
    public bool IsVisible { get => Visual.Visible; set => Visual.Visible = value; }

    /// <summary>Dock.Fill: the element covers the whole canvas.</summary>
    public void Dock(Dock dock)
    {
        // This stub ignores its argument and copies the canvas size once; Gum's Dock.Fill instead
        // sizes the element relative to its parent.
        X = 0;
        Y = 0;
        Width = GumService.Default.CanvasWidth;
        Height = GumService.Default.CanvasHeight;
    }

    public void AddToRoot() => GumService.Default.Root.Children.Add(Visual);

    public void AddChild(FrameworkElement child) => Visual.Children.Add(child.Visual);
}

public class Panel : FrameworkElement
{
    public Panel()
    {
        Visual = new GraphicalUiElement();
    }
}

public class Button : FrameworkElement
{
    public string Text { get; set; }

    public event EventHandler Click;

    public Button()
    {
        Visual = new ButtonVisual { Button = this };
    }

    internal void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);
}
