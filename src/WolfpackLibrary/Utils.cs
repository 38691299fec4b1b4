namespace WolfpackLibrary;

public static class Utils
{
    /// <summary>
    /// Winkel vom ersten zum zweiten Punkt
    /// </summary>
    public static double GetAngleInRadians(int x1, int y1, int x2, int y2)
    {
        return Math.Atan2(y2 - y1, x2 - x1);
    }
}
