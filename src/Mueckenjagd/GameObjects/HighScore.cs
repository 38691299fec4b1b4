/*
 * Pairs a player name with a score as one plain record.
 */
namespace Mueckenjagd.GameObjects;

public class HighScore
{
    public string Name { get; set; }
    public long Score { get; set; }
}
