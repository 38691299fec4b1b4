/*
 * Immutable integer circle; Intersects compares squared distance with the squared radius sum, so
 * touching circles, where the two are equal, do not intersect.
 */
namespace WolfpackLibrary;

public readonly struct Circle
{
    public readonly int X, Y, Radius;

    public Circle(int x, int y, int radius)
    {
        X = x;
        Y = y;
        Radius = radius;
    }

    public bool Intersects(Circle other)
    {
        int dx = X - other.X, dy = Y - other.Y, radii = Radius + other.Radius;
        return dx * dx + dy * dy < radii * radii;
    }
}
