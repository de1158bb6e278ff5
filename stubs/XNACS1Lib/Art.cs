// Stand-in for the game's missing art, and the font for labels. A texture is read from
// Content/<name>.png beside the program when that file is there; no art ships with the game, so
// otherwise it is a placeholder: a plain box of one light colour made from the name. Labels are
// drawn with FontStashSharp in DejaVuSans.
using System;
using System.Collections.Generic;
using System.IO;
using FontStashSharp;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNACS1Lib
{
    static class Art
    {
        const string FONT_FILE = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";

        static Dictionary<string, Texture2D> s_Textures = new Dictionary<string, Texture2D>();
        static GraphicsDevice s_Device;
        static Texture2D s_White;
        static Texture2D s_Disk;
        static FontSystem s_Fonts;

        /// <summary>
        /// Textures and glyphs belong to one device; a new device (a new game) starts new caches.
        /// </summary>
        static void UseDevice(GraphicsDevice device)
        {
            if (s_Device != device)
            {
                s_Device = device;
                s_Textures.Clear();
                s_White = null;
                s_Disk = null;
                s_Fonts = null;
            }
        }

        public static Texture2D GetTexture(GraphicsDevice device, string name)
        {
            UseDevice(device);
            Texture2D texture;
            if (!s_Textures.TryGetValue(name, out texture))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Content", name + ".png");
                if (File.Exists(file))
                {
                    texture = Texture2D.FromFile(device, file);
                }
                else
                {
                    texture = new Texture2D(device, 1, 1);
                    texture.SetData(new[] { PlaceholderColor(name) });
                }
                s_Textures[name] = texture;
            }
            return texture;
        }

        /// <summary>
        /// A light colour that depends only on the name (FNV-1a hash of its characters).
        /// </summary>
        public static Color PlaceholderColor(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name)
            {
                hash = (hash ^ c) * 16777619;
            }
            return new Color(150 + (int)(hash % 106), 150 + (int)((hash >> 8) % 106), 150 + (int)((hash >> 16) % 106));
        }

        public static Texture2D GetWhite(GraphicsDevice device)
        {
            UseDevice(device);
            if (s_White == null)
            {
                s_White = new Texture2D(device, 1, 1);
                s_White.SetData(new[] { Color.White });
            }
            return s_White;
        }

        public static Texture2D GetDisk(GraphicsDevice device)
        {
            UseDevice(device);
            if (s_Disk == null)
            {
                const int size = 64;
                Color[] pixels = new Color[size * size];
                for (int y = 0; y < size; y++)
                {
                    for (int x = 0; x < size; x++)
                    {
                        Vector2 d = new Vector2(x + 0.5f - size / 2f, y + 0.5f - size / 2f);
                        pixels[y * size + x] = d.Length() <= size / 2f ? Color.White : Color.Transparent;
                    }
                }
                s_Disk = new Texture2D(device, size, size);
                s_Disk.SetData(pixels);
            }
            return s_Disk;
        }

        /// <summary>
        /// Centres the text on the box, at 60% of the box height, smaller where it would not fit.
        /// </summary>
        public static void DrawLabel(SpriteBatch batch, string text, Rectangle box, Color color)
        {
            UseDevice(batch.GraphicsDevice);
            if (s_Fonts == null)
            {
                s_Fonts = new FontSystem();
                s_Fonts.AddFont(File.ReadAllBytes(FONT_FILE));
            }
            int size = Math.Max(6, (int)(box.Height * 0.6f));
            DynamicSpriteFont font = s_Fonts.GetFont(size);
            Vector2 measure = font.MeasureString(text);
            if (measure.X > box.Width && box.Width > 0)
            {
                size = Math.Max(6, (int)(size * box.Width / measure.X));
                font = s_Fonts.GetFont(size);
                measure = font.MeasureString(text);
            }
            Vector2 position = new Vector2(box.Center.X - measure.X / 2, box.Center.Y - measure.Y / 2);
            batch.DrawString(font, text, position, color);
        }
    }
}
