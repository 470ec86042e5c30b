// Stand-in for the XNACS1Lib library: only the members the two games call, done through MonoGame.
using System;
using System.Collections.Generic;
using System.IO;
using FontStashSharp;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace XNACS1Lib;

public enum SpriteSheetAnimationMode { Loop }

public abstract class XNACS1Base : Game
{
    internal static XNACS1Base Current;
    internal readonly List<XNACS1Shape> Shapes = new();
    internal string Status = "";
    readonly GraphicsDeviceManager graphics;
    readonly Random random = new();
    SpriteBatch batch;
    Texture2D pixel, disc;
    SpriteFontBase font;
    SoundEffectInstance music;

    protected XNACS1World World { get; } = new();
    protected XNACS1GamePad GamePad { get; } = new();

    protected XNACS1Base()
    {
        Current = this;
        graphics = new GraphicsDeviceManager(this);
    }

    protected abstract void InitializeWorld();
    protected abstract void UpdateWorld();

    internal static string ContentPath(string file) => Path.Combine(AppContext.BaseDirectory, "Content", file);

    protected override void Initialize()
    {
        batch = new SpriteBatch(GraphicsDevice);
        pixel = new Texture2D(GraphicsDevice, 1, 1);
        pixel.SetData(new[] { Color.White });
        var colors = new Color[64 * 64];
        for (int i = 0; i < colors.Length; i++)
            colors[i] = new Vector2(i % 64 - 31.5f, i / 64 - 31.5f).Length() < 32 ? Color.White : Color.Transparent;
        disc = new Texture2D(GraphicsDevice, 64, 64);
        disc.SetData(colors);
        var fonts = new FontSystem();
        fonts.AddFont(File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf"));
        font = fonts.GetFont(16);
        InitializeWorld();
        base.Initialize();
    }

    // The keyboard stands in for a pad that is not connected.
    protected virtual KeyboardState ReadKeyboard() => Keyboard.GetState();
    static readonly (Keys, Buttons)[] keyButtons = { (Keys.A, Buttons.A), (Keys.B, Buttons.B), (Keys.X, Buttons.X), (Keys.Y, Buttons.Y), (Keys.Escape, Buttons.Back),
        (Keys.Up, Buttons.DPadUp), (Keys.Down, Buttons.DPadDown), (Keys.Left, Buttons.DPadLeft), (Keys.Right, Buttons.DPadRight) };

    protected override void Update(GameTime gameTime)
    {
        var pad = Microsoft.Xna.Framework.Input.GamePad.GetState(PlayerIndex.One);
        if (!pad.IsConnected)
        {
            var keys = ReadKeyboard();
            float Axis(Keys plus, Keys minus) => (keys.IsKeyDown(plus) ? 1 : 0) - (keys.IsKeyDown(minus) ? 1 : 0);
            Buttons buttons = 0;
            foreach (var (key, button) in keyButtons)
                if (keys.IsKeyDown(key))
                    buttons |= button;
            pad = new GamePadState(Vector2.Zero, new Vector2(Axis(Keys.L, Keys.J), Axis(Keys.I, Keys.K)), 0, 0, buttons);
        }
        GamePad.Read(pad);
        UpdateWorld();
        foreach (var shape in Shapes)
            shape.Update();
    }

    // Shapes are drawn in the order they were made; y grows upward.
    protected override void Draw(GameTime gameTime)
    {
        GraphicsDevice.Clear(Color.CornflowerBlue);
        var view = GraphicsDevice.Viewport;
        float scale = view.Width / World.Width;
        batch.Begin(blendState: BlendState.NonPremultiplied);
        foreach (var s in Shapes)
        {
            var size = s.Size * scale;
            var corner = (s.Center - World.LowerLeft) * scale - size / 2;
            batch.Draw(s.Texture ?? (s is XNACS1Circle ? disc : pixel), new Rectangle((int)corner.X, (int)(view.Height - corner.Y - size.Y), (int)size.X, (int)size.Y),
                s.Frame, s.Texture == null ? s.Color : Color.White);
        }
        batch.Draw(pixel, new Rectangle(0, view.Height - 24, view.Width, 24), Color.Black);
        batch.DrawString(font, Status, new Vector2(4, view.Height - 22), Color.White);
        batch.End();
    }

    protected void SetAppWindowPixelDimension(bool fullScreen, int width, int height)
    {
        graphics.IsFullScreen = fullScreen;
        graphics.PreferredBackBufferWidth = width;
        graphics.PreferredBackBufferHeight = height;
        graphics.ApplyChanges();
    }

    protected void PlayBackgroundAudio(string name, float volume)
    {
        music = SoundEffect.FromFile(ContentPath(name + ".wav")).CreateInstance();
        music.IsLooped = true;
        music.Volume = volume;
        music.Play();
    }

    // min and max are both included.
    protected int RandomInt(int min, int max) => random.Next(min, max + 1);

    protected void EchoToBottomStatus(string message) => Status = message;
}

public class XNACS1World
{
    internal Vector2 LowerLeft;
    internal float Width = 100;

    public void SetWorldCoordinate(Vector2 lowerLeft, float width) => (LowerLeft, Width) = (lowerLeft, width);
}

public class XNACS1GamePad
{
    GamePadState now, before;

    internal void Read(GamePadState state) => (before, now) = (now, state);

    public GamePadThumbSticks ThumbSticks => now.ThumbSticks;
    public GamePadDPad Dpad => now.DPad;

    // Clicked only in the update in which the button goes down.
    bool Clicked(Buttons button) => now.IsButtonDown(button) && before.IsButtonUp(button);
    public bool ButtonAClicked() => Clicked(Buttons.A);
    public bool ButtonBClicked() => Clicked(Buttons.B);
    public bool ButtonXClicked() => Clicked(Buttons.X);
    public bool ButtonYClicked() => Clicked(Buttons.Y);
    public bool ButtonBackClicked() => Clicked(Buttons.Back);
}

public abstract class XNACS1Shape
{
    public Vector2 Center;
    public Color Color = Color.Black;
    internal Vector2 Size;
    internal Texture2D Texture;

    protected XNACS1Shape(Vector2 center, Vector2 size, string textureName)
    {
        (Center, Size) = (center, size);
        if (textureName != null)
            Texture = Load(textureName);
        XNACS1Base.Current.Shapes.Add(this);
    }

    public float CenterX { get => Center.X; set => Center.X = value; }
    public float CenterY { get => Center.Y; set => Center.Y = value; }

    internal static Texture2D Load(string name) => Texture2D.FromFile(XNACS1Base.Current.GraphicsDevice, XNACS1Base.ContentPath(name + ".png"));
    internal virtual Rectangle? Frame => null;
    internal virtual void Update() { }
}

public class XNACS1Circle : XNACS1Shape
{
    public XNACS1Circle(Vector2 center, float radius, string textureName = null)
        : base(center, new Vector2(2 * radius), textureName) { }
}

public class XNACS1Rectangle : XNACS1Shape
{
    public bool UseSpriteSheet, UseSpriteSheetAnimation;
    // Frames count along each row, then on to the next.
    int columns, padding, first, last, current, updatesPerFrame, updates, frameWidth, frameHeight;

    public XNACS1Rectangle(Vector2 center, float width, float height) : base(center, new Vector2(width, height), null) { }

    public int CurrentSpriteSheetFrameX => current % columns;

    public void SetTextureSpriteSheet(string textureName, int columns, int rows, int padding)
    {
        Texture = Load(textureName);
        (this.columns, this.padding, frameWidth, frameHeight) = (columns, padding, Texture.Width / columns, Texture.Height / rows);
    }

    public void SetTextureSpriteAnimationFrames(int beginX, int beginY, int endX, int endY, int updatesPerFrame, SpriteSheetAnimationMode mode)
    {
        first = current = beginY * columns + beginX;
        last = endY * columns + endX;
        (this.updatesPerFrame, updates) = (updatesPerFrame, 0);
    }

    internal override void Update()
    {
        if (UseSpriteSheetAnimation && ++updates % updatesPerFrame == 0)
            current = current < last ? current + 1 : first;
    }

    internal override Rectangle? Frame => UseSpriteSheet
        ? new Rectangle(current % columns * frameWidth + padding, current / columns * frameHeight + padding, frameWidth - 2 * padding, frameHeight - 2 * padding)
        : null;
}
