using System;
using System.Collections.Generic;
using System.Drawing;

namespace CleanGame
{
    /// <summary>
    /// A named set of frames. No art ships, so every frame draws as a placeholder: an opaque flat
    /// rectangle whose colour comes from the frameset name and the frame index. The two font
    /// framesets draw the characters 33 to 126 as text, and their other frames as outlined boxes.
    /// </summary>
    public class Frameset
    {
        private static Dictionary<string, Frameset> m_Framesets = new Dictionary<string, Frameset>();
        private static Font m_Font;

        private string m_Name;
        private bool m_IsFont;

        private Frameset(string name)
        {
            m_Name = name;
            m_IsFont = name == "CoolFontFrames" || name == "FireFontFrames";
        }

        /// <summary>
        /// The one frameset of that name, created on first use.
        /// </summary>
        public static Frameset GetFrameset(string name, Display disp)
        {
            Frameset frameset;
            if (!m_Framesets.TryGetValue(name, out frameset))
            {
                frameset = new Frameset(name);
                m_Framesets[name] = frameset;
            }
            return frameset;
        }

        /// <summary>
        /// The system font the text frames and counters are written in.
        /// </summary>
        public static Font TextFont
        {
            get
            {
                if (m_Font == null)
                    m_Font = new Font(FontFamily.GenericMonospace, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
                return m_Font;
            }
        }

        /// <summary>
        /// The placeholder colour of a frame, told apart by name and index.
        /// </summary>
        public Color GetFrameColor(int frame)
        {
            int hash = 17;
            foreach (char c in m_Name)
                hash = unchecked(hash * 31 + c);
            hash = unchecked(hash * 31 + frame * 7919);
            hash &= 0x7fffffff;
            return Color.FromArgb(64 + hash % 192, 64 + (hash / 192) % 192, 64 + (hash / 36864) % 192);
        }

        /// <summary>
        /// Draws one frame filling the destination cell, tinted by an ARGB colour (-1 is no tint)
        /// and faded by alpha (255 is opaque).
        /// </summary>
        public void Draw(Graphics g, int frame, Rectangle dest, int color, int alpha)
        {
            if (alpha <= 0)
                return;
            if (alpha > 255)
                alpha = 255;
            Color tint = Color.FromArgb(color);
            Color c = GetFrameColor(frame);
            c = Color.FromArgb(alpha * tint.A / 255, c.R * tint.R / 255, c.G * tint.G / 255, c.B * tint.B / 255);
            if (m_IsFont)
            {
                if (frame >= 33 && frame <= 126)
                {
                    using (Brush brush = new SolidBrush(Color.FromArgb(c.A, Color.White)))
                        g.DrawString(((char)frame).ToString(), TextFont, brush, dest.X - 1, dest.Y + 1);
                }
                else
                {
                    using (Pen pen = new Pen(c))
                        g.DrawRectangle(pen, dest.X, dest.Y, dest.Width - 1, dest.Height - 1);
                }
                return;
            }
            using (Brush brush = new SolidBrush(c))
                g.FillRectangle(brush, dest);
        }
    }
}
