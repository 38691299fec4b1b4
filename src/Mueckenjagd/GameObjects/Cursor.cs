/*
 * Two cursor kinds, numbered from one, so zero names neither.
 */
namespace Mueckenjagd.GameObjects;

public enum Cursor
{
    KlatschenCursor = 1,
    DosenCursor = 2
}
