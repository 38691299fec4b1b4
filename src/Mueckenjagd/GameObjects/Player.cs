/*
 * Holds the running state of one game: score, time left, active cursor and two power meters.
 */
namespace Mueckenjagd.GameObjects;

public class Player
{
    #region variablen
    public int Points;
    public string displayPoints;
    public TimeSpan Countdown;
    public Cursor Cursor;
    public float KlatschePower, DosePower;

    public Player()
    {
        Points = 0;
        // Three minutes, given as hours, minutes and seconds.
        Countdown = new(0, 3, 0);
        Cursor = Cursor.KlatschenCursor;
        KlatschePower = 100;
        DosePower = 100;
    }
    #endregion variablen
}
