// Replacement of XNACS1Lib's 2D shapes, written from the game's calls: XNACS1Rectangle and
// XNACS1Circle in world coordinates, kept in one draw set that XNACS1Base draws in order, later
// shapes on top. Their art comes through Art.cs (placeholder art stand-in).
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNACS1Lib
{
    public abstract class XNACS1Primitive
    {
        internal static List<XNACS1Primitive> s_DrawSet = new List<XNACS1Primitive>();

        string m_Texture;

        protected XNACS1Primitive(Vector2 center, float width, float height, string texture)
        {
            Center = center;
            Width = width;
            Height = height;
            Texture = texture;
            Color = Color.White;
            TextureTintColor = Color.White;
            LabelColor = Color.Black;
            Visible = true;
            AddToAutoDrawSet();
        }

        public Vector2 Center { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public Color Color { get; set; }
        public Color TextureTintColor { get; set; }
        public string Label { get; set; }
        public Color LabelColor { get; set; }
        public bool Visible { get; set; }

        public float CenterX
        {
            get { return Center.X; }
            set { Center = new Vector2(value, Center.Y); }
        }

        public float CenterY
        {
            get { return Center.Y; }
            set { Center = new Vector2(Center.X, value); }
        }

        /// <summary>
        /// Asset name of the art, a leading "/" ignored; null draws the shape in its Color.
        /// </summary>
        public string Texture
        {
            get { return m_Texture; }
            set { m_Texture = value == null ? null : value.TrimStart('/'); }
        }

        /// <summary>
        /// Puts the shape on top of the draw set, once.
        /// </summary>
        public void AddToAutoDrawSet()
        {
            s_DrawSet.Remove(this);
            s_DrawSet.Add(this);
        }

        public void RemoveFromAutoDrawSet()
        {
            s_DrawSet.Remove(this);
        }

        internal void Draw(SpriteBatch batch, int pixelWidth, int pixelHeight, Vector2 world)
        {
            if (!Visible)
            {
                return;
            }
            float scaleX = pixelWidth / world.X;
            float scaleY = pixelHeight / world.Y;
            Rectangle box = new Rectangle((int)Math.Round((CenterX - Width / 2) * scaleX),
                (int)Math.Round(pixelHeight - (CenterY + Height / 2) * scaleY),
                (int)Math.Round(Width * scaleX), (int)Math.Round(Height * scaleY));

            if (Texture != null)
            {
                batch.Draw(Art.GetTexture(batch.GraphicsDevice, Texture), box, TextureTintColor);
            }
            else
            {
                batch.Draw(Fill(batch.GraphicsDevice), box, Color);
            }

            if (!string.IsNullOrEmpty(Label))
            {
                Art.DrawLabel(batch, Label, box, LabelColor);
            }
        }

        /// <summary>
        /// The white shape that an untextured primitive is tinted with.
        /// </summary>
        protected abstract Texture2D Fill(GraphicsDevice device);
    }

    public class XNACS1Rectangle : XNACS1Primitive
    {
        public XNACS1Rectangle(Vector2 center, float width, float height)
            : base(center, width, height, null)
        {
        }

        public XNACS1Rectangle(Vector2 center, float width, float height, string texture)
            : base(center, width, height, texture)
        {
        }

        protected override Texture2D Fill(GraphicsDevice device)
        {
            return Art.GetWhite(device);
        }
    }

    public class XNACS1Circle : XNACS1Primitive
    {
        public XNACS1Circle(Vector2 center, float radius)
            : base(center, 2 * radius, 2 * radius, null)
        {
        }

        protected override Texture2D Fill(GraphicsDevice device)
        {
            return Art.GetDisk(device);
        }
    }
}
