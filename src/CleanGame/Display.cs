using System;
using System.Drawing;
using System.Windows.Forms;

namespace CleanGame
{
    /// <summary>
    /// The game's drawing surface: maps draw into a back buffer the size of the client area, and
    /// the window presents the buffer once per frame.
    /// </summary>
    public class Display : Control
    {
        private Bitmap m_Buffer;
        private Graphics m_Graphics;

        public Display(int width, int height)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            ClientSize = new Size(width, height);
            m_Buffer = new Bitmap(width, height);
            m_Graphics = Graphics.FromImage(m_Buffer);
        }

        /// <summary>
        /// The back buffer that every map, layer and sprite draws into.
        /// </summary>
        public Graphics Graphics
        {
            get { return m_Graphics; }
        }

        public Bitmap Buffer
        {
            get { return m_Buffer; }
        }

        /// <summary>
        /// Starts a frame on a black buffer.
        /// </summary>
        public void BeginFrame()
        {
            m_Graphics.Clear(Color.Black);
        }

        /// <summary>
        /// Ends drawing one map: everything drawn so far is in the buffer.
        /// </summary>
        public void Flush()
        {
            m_Graphics.Flush();
        }

        /// <summary>
        /// Shows the finished frame in the window.
        /// </summary>
        public void Present()
        {
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImageUnscaled(m_Buffer, 0, 0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_Graphics.Dispose();
                m_Buffer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
