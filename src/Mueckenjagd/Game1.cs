/*
 * Starts the game in a window titled "Mückenjagd", loads a ten-entry high score table into a
 * static list, sets up the Gum UI service and opens the title scene. Initialize runs the base
 * setup first, then the score load, the Gum setup and the first scene change, in that order.
 * GameScene later adds to the same list and writes it back to the same file.
 */
using Gum.Forms;
using Gum.Forms.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoGameGum;
using MonoGameGum.Input;
using Mueckenjagd.GameObjects;
using Mueckenjagd.Scenes;
using WolfpackLibrary;
using WolfpackLibrary.Input;
using WolfpackLibrary.Scenes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Mueckenjagd;

public class Game1 : Core
{
    public static string highScoreFilename = "score.dat";
    /// <summary>
    /// Shared across scenes. It gets ten entries here, and GameScene adds one more at the end of
    /// each round.
    /// </summary>
    public static List<HighScore> ScoreList;

    public Game1() : base("Mückenjagd", 640, 480, false, false)
    {
    }

    protected override void Initialize()
    {
        base.Initialize();

        // Highscore Datei laden
        ScoreList = new List<HighScore>();

        // Any read error falls back to ten empty entries, so a damaged score file does not stop
        // start-up.
        try
        {
            string filename = Path.Combine(AppContext.BaseDirectory, highScoreFilename);
            // On a first run there is no file yet, so ten empty slots with score 0 fill the table.
            if (!File.Exists(filename))
            {
                for (int i = 0; i < 10; i++)
                    ScoreList.Add(new HighScore { Name = "", Score = 0 });

            }
            else
            {
                using var fs = File.OpenRead(filename);
                // Each record is a length-prefixed UTF-8 string followed by an Int64. GameScene
                // writes the same layout.
                using var br = new BinaryReader(fs, Encoding.UTF8, false);
                for (int i = 0; i < 10; i++)
                    ScoreList.Add(new HighScore
                    {
                        Name = br.ReadString(),
                        Score = br.ReadInt64()
                    });
            }
        }
        catch (Exception)
        {
            for (int i = 0; i < 10; i++)
                ScoreList.Add(new HighScore { Name = "", Score = 0 });
        }

        // Initialize Gum
        InitializeGum();

        ChangeScene(new TitleScene());
    }

    /// <summary>
    /// Gum Initialisierung
    /// </summary>
    private void InitializeGum()
    {
        // Initialize the gum service
        GumService.Default.Initialize(this, DefaultVisualsVersion.V3);

        // Tell the content loader to use the XNA loader
        GumService.Default.ContentLoader.XnaContentManager = Content;

        // Add in input devices.
        FrameworkElement.KeyboardsForUiControl.Add(GumService.Default.Keyboard);

        // Set the canvas/viewport size
        GumService.Default.CanvasWidth = GraphicsDevice.PresentationParameters.BackBufferWidth;
        GumService.Default.CanvasHeight = GraphicsDevice.PresentationParameters.BackBufferHeight;
    }

}
