/*
 * Plays a looping two-frame sprite-sheet animation on one rectangle and switches the loop by
 * gamepad D-pad direction. UpdateWorld checks Up, Down, Left, then Right, so only the first
 * pressed direction acts. It restarts a loop only when the current frame lies outside that
 * direction's two columns, so holding a direction doesn't reset the animation.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;
using Microsoft.Xna.Framework.Input;

namespace ExampleProgram
{
    public class Game1 : XNACS1Base
    {
        private XNACS1Rectangle Sprite;

        protected override void InitializeWorld()
        {
            this.Sprite = new XNACS1Rectangle(new Vector2(50.0f, 25.0f), 10.0f, 10.0f);
            this.Sprite.SetTextureSpriteSheet("Sprites",13,16,0);
            this.Sprite.UseSpriteSheet = true;
            // Starts on the same row-0, column 0 to 1 loop that Up selects.
            this.Sprite.SetTextureSpriteAnimationFrames(0, 0, 1, 0, 5, SpriteSheetAnimationMode.Loop);
            this.Sprite.UseSpriteSheetAnimation = true;
        }

        protected override void UpdateWorld()
        {
            if (GamePad.Dpad.Up == ButtonState.Pressed)
            {
                // Example: at Down's frame 3, 3 > 1, so the Up loop restarts; at frame 1 nothing
                // changes.
                if (this.Sprite.CurrentSpriteSheetFrameX < 0 || this.Sprite.CurrentSpriteSheetFrameX > 1)
                {
                    this.Sprite.SetTextureSpriteAnimationFrames(0, 0, 1, 0, 5, SpriteSheetAnimationMode.Loop);
                }
                // Returning keeps later directions from overriding this one.
                return;
            }
            if (GamePad.Dpad.Down == ButtonState.Pressed)
            {
                if (this.Sprite.CurrentSpriteSheetFrameX < 3 || this.Sprite.CurrentSpriteSheetFrameX > 4)
                {
                    this.Sprite.SetTextureSpriteAnimationFrames(3, 0, 4, 0, 5, SpriteSheetAnimationMode.Loop);
                }
                return;
            }
            if (GamePad.Dpad.Left == ButtonState.Pressed)
            {
                if (this.Sprite.CurrentSpriteSheetFrameX < 6 || this.Sprite.CurrentSpriteSheetFrameX > 7)
                {
                    this.Sprite.SetTextureSpriteAnimationFrames(6, 0, 7, 0, 5, SpriteSheetAnimationMode.Loop);
                }
                return;
            }
            if (GamePad.Dpad.Right == ButtonState.Pressed)
            {
                if (this.Sprite.CurrentSpriteSheetFrameX < 9 || this.Sprite.CurrentSpriteSheetFrameX > 10)
                {
                    this.Sprite.SetTextureSpriteAnimationFrames(9, 0, 10, 0, 5, SpriteSheetAnimationMode.Loop);
                }
            }
        }
    }
}
