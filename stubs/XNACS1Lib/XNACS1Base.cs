// Replacement of XNACS1Lib's XNACS1Base, written from the game's calls: the window and its panes,
// world coordinates, 40 updates a second, the 2D draw set drawn over the 3D panes, the clicked-button
// wrapper of pad One and the random helpers. The 3D panes themselves are drawn by the renderer
// stand-in (ModelObject.cs), which draws nothing.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace XNACS1Lib
{
    /// <summary>
    /// The world the 2D shapes live in: 100 units wide, origin bottom-left, Y up.
    /// </summary>
    public class XNACS1World
    {
        internal Color m_BackgroundColor = Color.CornflowerBlue;

        public Vector2 WorldDimension { get; internal set; } = new Vector2(100, 75);

        public bool Drawing3D { get; set; }

        public void SetBackgroundColor(Color color)
        {
            m_BackgroundColor = color;
        }
    }

    /// <summary>
    /// Pad One with presses that count only on the update the button goes down.
    /// </summary>
    public class XNACS1GamePad
    {
        GamePadState m_Previous;
        GamePadState m_Current;

        internal void Update()
        {
            m_Previous = m_Current;
            m_Current = Microsoft.Xna.Framework.Input.GamePad.GetState(PlayerIndex.One);
        }

        bool Clicked(Buttons button)
        {
            return m_Current.IsButtonDown(button) && !m_Previous.IsButtonDown(button);
        }

        public bool ButtonAClicked() { return Clicked(Buttons.A); }
        public bool ButtonBClicked() { return Clicked(Buttons.B); }
        public bool ButtonBackClicked() { return Clicked(Buttons.Back); }
        public bool ButtonStartClicked() { return Clicked(Buttons.Start); }

        public GamePadThumbSticks ThumbSticks
        {
            get { return m_Current.ThumbSticks; }
        }
    }

    public partial class XNACS1Base : Game
    {
        static XNACS1Base s_Game;
        static Random s_Random = new Random();

        GraphicsDeviceManager m_Graphics;
        SpriteBatch m_SpriteBatch;
        int m_NumScreens = 1;
        XNACS1PerspectiveCamera[] m_Cameras;

        public static XNACS1World World { get; private set; } = new XNACS1World();
        public static XNACS1GamePad GamePad { get; private set; } = new XNACS1GamePad();

        public XNACS1PerspectiveCamera PersCamera0 { get { return m_Cameras[0]; } }
        public XNACS1PerspectiveCamera PersCamera1 { get { return m_Cameras[1]; } }
        public XNACS1PerspectiveCamera PersCamera2 { get { return m_Cameras[2]; } }
        public XNACS1PerspectiveCamera PersCamera3 { get { return m_Cameras[3]; } }

        public XNACS1Base()
        {
            s_Game = this;
            World = new XNACS1World();
            GamePad = new XNACS1GamePad();
            XNACS1Primitive.s_DrawSet.Clear();
            ModelObject.s_DrawSet.Clear();
            m_Cameras = new XNACS1PerspectiveCamera[4];
            for (int i = 0; i < m_Cameras.Length; i++)
            {
                m_Cameras[i] = new XNACS1PerspectiveCamera();
            }

            m_Graphics = new GraphicsDeviceManager(this);
            // Full screen covers the desktop as it is rather than switching the display's mode.
            m_Graphics.HardwareModeSwitch = false;
            IsFixedTimeStep = true;
            TargetElapsedTime = TimeSpan.FromSeconds(1.0 / 40.0);
            VirtualGamePads.Attach();
        }

        protected override void Initialize()
        {
            base.Initialize();
            InitializeWorld();
        }

        protected override void Update(GameTime gameTime)
        {
            VirtualGamePads.UpdateFromKeyboard(Keyboard.GetState());
            GamePad.Update();
            UpdateWorld();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(World.m_BackgroundColor);
            Viewport whole = GraphicsDevice.Viewport;
            if (World.Drawing3D)
            {
                for (int i = 0; i < m_NumScreens; i++)
                {
                    GraphicsDevice.Viewport = PaneViewport(whole, m_NumScreens, i);
                    Draw3DWorld();
                }
                GraphicsDevice.Viewport = whole;
            }

            if (m_SpriteBatch == null)
            {
                m_SpriteBatch = new SpriteBatch(GraphicsDevice);
            }
            m_SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            foreach (XNACS1Primitive shape in XNACS1Primitive.s_DrawSet)
            {
                shape.Draw(m_SpriteBatch, whole.Width, whole.Height, World.WorldDimension);
            }
            m_SpriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// 1 pane is the whole window; 2 are the top and bottom halves; 4 are the quarters, top-left,
        /// top-right, bottom-left, bottom-right.
        /// </summary>
        static Viewport PaneViewport(Viewport whole, int screens, int pane)
        {
            switch (screens)
            {
                case 2:
                    return new Viewport(whole.X, whole.Y + pane * whole.Height / 2, whole.Width, whole.Height / 2);
                case 4:
                    return new Viewport(whole.X + (pane % 2) * whole.Width / 2, whole.Y + (pane / 2) * whole.Height / 2,
                        whole.Width / 2, whole.Height / 2);
                default:
                    return whole;
            }
        }

        protected virtual void InitializeWorld()
        {
        }

        protected virtual void UpdateWorld()
        {
        }

        protected virtual void Draw3DWorld()
        {
        }

        public static void SetAppWindowPixelDimension(bool fullScreen, int width, int height, int screens)
        {
            World.WorldDimension = new Vector2(100, 100.0f * height / width);
            GraphicsDeviceManager graphics = s_Game.m_Graphics;
            s_Game.m_NumScreens = screens;
            if (graphics.IsFullScreen != fullScreen || graphics.PreferredBackBufferWidth != width ||
                graphics.PreferredBackBufferHeight != height)
            {
                graphics.IsFullScreen = fullScreen;
                graphics.PreferredBackBufferWidth = width;
                graphics.PreferredBackBufferHeight = height;
                graphics.ApplyChanges();
            }
        }

        /// <summary>
        /// A whole number from min up to, but not including, max.
        /// </summary>
        public static int RandomInt(int min, int max)
        {
            return s_Random.Next(min, max);
        }

        public static float RandomFloat(float min, float max)
        {
            return min + (float)s_Random.NextDouble() * (max - min);
        }
    }
}
