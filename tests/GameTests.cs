/*
 * Tests run the two games a frame at a time. Each game subclass overrides ReadKeyboard to return
 * the keys a test holds, so with no pad connected the stub turns them into pad input. Each test
 * then checks the shapes, the status line or the Exiting event. Parallel runs are turned off
 * because every shape adds itself to the one static current game, so games built at the same time
 * would mix their shapes.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A game runs one update a Tick, keys held in place of the pad. Games are kept, as MonoGame
// cannot open OpenAL again after a Dispose and crashes when a game is finalized.
class Bee : ClassExample.ClassExample
{
    /// <summary>
    /// Holds every game made, so none is disposed or finalized while the tests run.
    /// </summary>
    public static readonly List<Game> Kept = [];
    Keys[] down = [];
    protected override KeyboardState ReadKeyboard() => new(down);
    /// <summary>
    /// Constructing a Bee runs its first frame, which initializes the game and builds its world
    /// before any Step.
    /// </summary>
    public Bee() => Start(this);
    /// <summary>
    /// With a variable time step each Tick runs exactly one update, with no waiting and no catch-up
    /// updates.
    /// </summary>
    public static void Start(Game game) { Kept.Add(game); game.IsFixedTimeStep = false; game.RunOneFrame(); }
    /// <summary>
    /// The keys stay held until the next Step, so two Steps with A count as one press.
    /// </summary>
    public void Step(params Keys[] keys) { down = keys; Tick(); }
}

class Walker : ExampleProgram.Game1
{
    Keys[] down = [];
    protected override KeyboardState ReadKeyboard() => new(down);
    public Walker() => Bee.Start(this);
    public int[] Steps(int count, params Keys[] keys)
    {
        down = keys;
        // After each update this reads the frame column of the first shape, which must be a
        // sprite-sheet rectangle.
        return Enumerable.Range(0, count).Select(_ => { Tick(); return ((XNACS1Rectangle)Shapes[0]).CurrentSpriteSheetFrameX; }).ToArray();
    }
}

public class ClassExampleTests
{
    [Fact]
    public void StartsWithTheBeeInAn800By600Window()
    {
        var game = new Bee();
        Assert.Equal(new Point(800, 600), game.Window.ClientBounds.Size);
        Assert.Equal(new Vector2(300, 400), game.Shapes.Single().Center);
    }

    [Fact]
    public void RightThumbstickMovesTheBeeTenUnitsAFullPush()
    {
        var game = new Bee();
        game.Step(Keys.L);
        game.Step(Keys.I);
        Assert.Equal(new Vector2(310, 410), game.Shapes[0].Center);
    }

    [Fact]
    public void AMakesGreyRingsAroundTheBeeOncePerPress()
    {
        var game = new Bee();
        game.Step(Keys.A);
        game.Step(Keys.A);
        // Reversed so that the innermost ring comes first: ring i is 10 + 10i across and has grey
        // level 50 + 10i.
        var rings = game.Shapes.Skip(1).Reverse().ToList();
        Assert.InRange(rings.Count, 3, 11);
        for (int i = 0; i < rings.Count; i++)
        {
            Assert.Equal(new Vector2(300, 400), rings[i].Center);
            Assert.Equal(new Vector2(10 + 10 * i), rings[i].Size);
            Assert.Equal(new Color(50 + i * 10, 50 + i * 10, 50 + i * 10, 220), rings[i].Color);
        }
        // The second A is still held from the first Step, so it is not a new click.
        Assert.EndsWith("clickCount=1", game.Status);
    }

    [Fact]
    public void BXAndYMakeARowAColumnAndADiagonalOfDots()
    {
        var game = new Bee();
        // The diagonal step is 10 units at 45 degrees, which is 7.071 on each axis.
        foreach (var (key, step) in new[] { (Keys.B, new Vector2(10, 0)), (Keys.X, new Vector2(0, 10)), (Keys.Y, new Vector2(7.071f)) })
        {
            int made = game.Shapes.Count;
            game.Step(key);
            var dots = game.Shapes.Skip(made).ToList();
            Assert.True(dots.Count >= 2);
            for (int i = 0; i < dots.Count; i++)
                Assert.Equal(new Vector2(300, 400) + i * step, dots[i].Center);
        }
    }

    [Fact]
    public void BackExitsTheGame()
    {
        var game = new Bee();
        bool exited = false;
        game.Exiting += (_, _) => exited = true;
        // Escape stands in for the Back button.
        game.Step(Keys.Escape);
        Assert.True(exited);
    }

    [Fact]
    public void StatusShowsTheLocationAndTheClickCount()
    {
        var game = new Bee();
        game.Step(Keys.L, Keys.Y);
        // X already shows 310, so the move is made before the status is written in the same
        // update.
        Assert.Equal("Bee location{X:310 Y:400} clickCount=1", game.Status);
    }
}

public class ExampleProgramTests
{
    [Fact]
    public void StartsOnTheUpWalkSteppingEveryFiveUpdates()
    {
        // Columns 0 and 1 alternate, and each is shown for five updates after the first switch at
        // the fourth Step.
        Assert.Equal([0, 0, 0, 1, 1, 1, 1, 1, 0], new Walker().Steps(9));
    }

    [Fact]
    public void DpadSwitchesTheWalkAndUpWinsOverTheOthers()
    {
        var game = new Walker();
        // Held on, each walk goes on to its second frame and is not restarted.
        foreach (var (key, walk) in new[] { (Keys.Down, 3), (Keys.Left, 6), (Keys.Right, 9) })
            Assert.Equal([walk, walk, walk, walk, walk + 1, walk + 1], game.Steps(6, key));
        // Up held together with Left gives the up walk from column 0.
        Assert.Equal([0, 0, 0, 0, 1, 1], game.Steps(6, Keys.Up, Keys.Left));
    }
}
