using Microsoft.Xna.Framework;
using WolfpackLibrary.Graphics;
using WolfpackLibrary;
using System;

namespace Mueckenjagd.GameObjects;

public class Points
{
    /// <summary>
    /// Fixed pool size; when all 30 slots are active, SetNewPoint finds no free slot and the new
    /// value is not shown.
    /// </summary>
    private const int maxPoint = 30;
    public Point[] points;
    private readonly TimeSpan delay = TimeSpan.FromMilliseconds(50);
    /// <summary>
    /// Entries 0–9 are digit sprites indexed by the digit's value, and entry 10 is the minus sign;
    /// all of them must be assigned before Draw, which spaces the digits by the width of entry 0.
    /// </summary>
    public Sprite[] numberSprite = new Sprite[11];

    public Points()
    {
        points = new Point[maxPoint];
        for (int i = 0; i < maxPoint; i++)
        {
            points[i] = new Point();
        }
    }

    public void Update(GameTime gameTime)
    {
        for (int i = 0; i < maxPoint; i++)
        {
            if (points[i].active)
            {
                points[i].elapsed += gameTime.ElapsedGameTime;
                if (points[i].elapsed >= delay)
                {
                    // Subtracting the delay instead of zeroing keeps the leftover time, so steps
                    // stay on a 50 ms rhythm even when frame times vary.
                    points[i].elapsed -= delay;
                    // Blend starts at 1, so a point rises about 40 pixels over roughly 20 steps
                    // (about one second) before its slot is freed.
                    points[i].blend -= 0.05f;
                    points[i].position.Y -= 2;
                    if (points[i].blend <= 0)
                    {
                        points[i].active = false;
                    }

                }
            }
        }
        
    }

    public void SetNewPoint(Vector2 position, int value)
    {
        for (int i = 0; i < maxPoint; i++)
        {
            if (!points[i].active)
            {
                points[i].active = true;
                // The label is placed 10 pixels left of and 30 pixels above the given position.
                points[i].position = new Vector2(position.X - 10, position.Y - 30);
                points[i].value = value; 
                points[i].blend = 1;
                // Resetting elapsed makes a reused slot wait a full 50 ms before its first fade
                // step.
                points[i].elapsed = TimeSpan.Zero;
                break;
            }
        }
    }

    public void Draw()
    {
        for (int i = 0; i < maxPoint; i++)
        {
            if (points[i].active)
            {
                string strValue = Math.Abs(points[i].value).ToString();
                // Multiplying the colour by blend makes the number fade as it ages.
                Color color = Color.White * points[i].blend;
                if (points[i].value < 0)
                {
                    // The minus sign goes one digit width left of the label, so the digits sit at
                    // the same place for either sign.
                    Vector2 newPos = new Vector2(points[i].position.X - numberSprite[0].Width, points[i].position.Y);
                    color =  Color.Red * points[i].blend;
                    numberSprite[10].Draw(Core.SpriteBatch, newPos, color);
                }

                for (int j = 0; j < strValue.Length; j++)
                {
                    // Each character is a single digit from 0 to 9, so it selects its sprite
                    // directly.
                    int numb = Convert.ToInt32(strValue.Substring(j, 1));
                    Vector2 pos = new Vector2(points[i].position.X + j * numberSprite[0].Width, points[i].position.Y);
                    numberSprite[numb].Draw(Core.SpriteBatch,pos, color);
                }

            }
        }
        
        
    }
    
    public class Point
    {
        public bool active;
        public float blend;
        public int value;
        public TimeSpan elapsed;
        public Vector2 position;
    }
}
