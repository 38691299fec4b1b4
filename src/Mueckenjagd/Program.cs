#region Using Statements

#endregion

namespace Mueckenjagd
{
    internal class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (var game = new Mueckenjagd.Game1())
                game.Run();
        }
    }
}
