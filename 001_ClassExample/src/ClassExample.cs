using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using XNACS1Lib;

namespace ClassExample
{
    // core engine for a simple XNA C#S1 game

    public class ClassExample : XNACS1Base
    {
        XNACS1Circle myBee;

        int clickCount;

        // Override this function to initialize the world the game is being played in
        protected override void InitializeWorld()
        {
            PlayBackgroundAudio("BackgroundMusic", 0.1f);
            SetAppWindowPixelDimension(false, 800, 600);

            // The world starts at the origin and is 800 units wide.
            World.SetWorldCoordinate(Vector2.Zero, 800f);

            myBee = new XNACS1Circle(new Vector2(300, 400), 50, "Bee");

            clickCount = 0;

        }

        // Add your update functionality into this function
        protected override void UpdateWorld()
        {
            // Exit called
            if (GamePad.ButtonBackClicked())
                this.Exit();

            // move bee according to right thumb
            myBee.CenterX += GamePad.ThumbSticks.Right.X * 10;
            // Thumbstick values lie between -1 and 1, so the bee moves at most 10 world units per
            // update on each axis.
            myBee.CenterY += GamePad.ThumbSticks.Right.Y * 10;

            // A: concentric circles in shades of grey around the bee
            if (GamePad.ButtonAClicked())
            {
                clickCount++;

                // Starts at the top so the largest, lightest ring is made first and each smaller,
                // darker ring is drawn over it; with i=10 the outer ring has radius 55 and shade
                // 150, the inner one radius 5 and shade 50.
                for (int i = RandomInt(2, 10); i >= 0; i--)
                {
                   var randShape = new XNACS1Circle(myBee.Center, 5 + 5 * i);
                    randShape.Color = new Color(50 + i * 10, 50 + i * 10, 50 + i * 10, 220);
                }
            }

            // B: a row of small circles to the right of the bee
            if (GamePad.ButtonBClicked())
            {
                clickCount++;
                // The bound is drawn again on every pass, so the number of circles varies and is
                // not fixed when the loop starts.
                for (int i = 0; i < RandomInt(2, 10); i++)
                {
                    var randShape = new XNACS1Circle(myBee.Center, 5);
                    randShape.CenterX += i * 10;
                }
            }
           
            // X: a column of small circles above the bee
            if (GamePad.ButtonXClicked())
            {
                clickCount++;
                for (int i = 0; i < RandomInt(2, 10); i++)
                {
                    var randShape = new XNACS1Circle(myBee.Center, 5);
                    randShape.CenterY += i * 10;
                }
            }
           
            // Y: a diagonal of small circles up and to the right of the bee
            if (GamePad.ButtonYClicked())
            {
                clickCount++;
                for (int i = 0; i < RandomInt(2, 10); i++)
                {
                    var randShape = new XNACS1Circle(myBee.Center, 5);
                    // 7.071 is 10 divided by the square root of 2, so consecutive dots along the
                    // diagonal sit 10 units apart, the same spacing as the row and column.
                    randShape.CenterX += i * 7.071f;
                    randShape.CenterY += i * 7.071f;
                }
            }

            // reminder on object position
            EchoToBottomStatus("Bee location" + myBee.Center + " clickCount=" + clickCount);
        
        }
    }
}
