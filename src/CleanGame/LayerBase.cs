using System;
using System.Collections.Generic;
using System.Drawing;

namespace CleanGame
{
    /// <summary>
    /// A layer of a map: a grid of tiles from one tileset, the sprites on it and its plans. Tiles
    /// and sprites use layer coordinates; CurrentPosition is where the layer's origin is drawn.
    /// </summary>
    [Serializable]
    public abstract class LayerBase
    {
        private Tileset m_Tileset;
        private MapBase m_Map;
        private int m_Columns;
        private int m_Rows;
        private int m_VirtualColumns;
        private int m_VirtualRows;
        private Point m_CurrentPosition;
        private SizeF m_ScrollRate;
        [NonSerialized]
        private SpriteBase[] m_Injected;
        [NonSerialized]
        private List<Tuple<Point, string, Color>> m_Texts;

        public SpriteCollection m_Sprites;
        public LayerSpriteCategoriesBase m_SpriteCategories;

        protected LayerBase(Tileset tileset, MapBase parentMap, int columns, int rows, int virtualColumns, int virtualRows,
            Point position, SizeF scrollRate)
        {
            m_Tileset = tileset;
            m_Map = parentMap;
            m_Columns = columns;
            m_Rows = rows;
            m_VirtualColumns = Math.Max(columns, virtualColumns);
            m_VirtualRows = Math.Max(rows, virtualRows);
            m_CurrentPosition = position;
            m_ScrollRate = scrollRate;
        }

        public Tileset Tileset
        {
            get { return m_Tileset; }
        }

        public MapBase ParentMap
        {
            get { return m_Map; }
        }

        public int Columns
        {
            get { return m_Columns; }
        }

        public int Rows
        {
            get { return m_Rows; }
        }

        /// <summary>
        /// The layer's size in tiles; past Columns and Rows its tiles repeat.
        /// </summary>
        public int VirtualColumns
        {
            get { return m_VirtualColumns; }
        }

        public int VirtualRows
        {
            get { return m_VirtualRows; }
        }

        /// <summary>
        /// Where the layer's origin is drawn on the display.
        /// </summary>
        public Point CurrentPosition
        {
            get { return m_CurrentPosition; }
            set { m_CurrentPosition = value; }
        }

        /// <summary>
        /// The tile number at a cell; cells outside the layer are tile 0.
        /// </summary>
        public abstract int GetTile(int column, int row);

        public abstract void SetTile(int column, int row, int value);

        /// <summary>
        /// The tileset's tile at a cell.
        /// </summary>
        public TileBase GetTileBase(int column, int row)
        {
            return m_Tileset[GetTile(column, row)];
        }

        /// <summary>
        /// Scrolls the layer by its scroll rate; int.MinValue leaves that axis where it is.
        /// </summary>
        public void Move(Point position)
        {
            int newX = position.X == int.MinValue ? m_CurrentPosition.X : (int)(position.X * m_ScrollRate.Width);
            int newY = position.Y == int.MinValue ? m_CurrentPosition.Y : (int)(position.Y * m_ScrollRate.Height);
            m_CurrentPosition = new Point(newX, newY);
        }

        public void ExecuteRules()
        {
            ExecuteRulesInternal();
        }

        public virtual void ExecuteRulesInternal()
        {
        }

        /// <summary>
        /// Runs the rules of every active sprite once. Sprites added meanwhile act from the next
        /// frame on.
        /// </summary>
        protected void ProcessSprites()
        {
            SpriteBase[] sprites = new List<SpriteBase>(m_Sprites).ToArray();
            foreach (SpriteBase sprite in sprites)
            {
                if (sprite.isActive)
                    sprite.ProcessRules();
            }
        }

        /// <summary>
        /// Writes text in the system font at a point of the layer when the layer is next drawn.
        /// </summary>
        public void DrawText(string text, Point position, Color color)
        {
            if (m_Texts == null)
                m_Texts = new List<Tuple<Point, string, Color>>();
            m_Texts.Add(Tuple.Create(position, text, color));
        }

        public void InjectSprites()
        {
            List<SpriteBase> active = new List<SpriteBase>();
            foreach (SpriteBase sprite in m_Sprites)
            {
                if (sprite.isActive)
                    active.Add(sprite);
            }
            m_Injected = active.ToArray();
        }

        public void ClearInjections()
        {
            m_Injected = null;
        }

        /// <summary>
        /// Draws the visible tiles, then the injected sprites over them.
        /// </summary>
        public void Draw()
        {
            Display disp = m_Map.m_Display;
            Graphics g = disp.Graphics;
            Frameset frameset = m_Tileset.GetFrameset(disp);
            int width = m_Tileset.TileWidth;
            int height = m_Tileset.TileHeight;
            int firstColumn = Math.Max(0, -m_CurrentPosition.X / width);
            int lastColumn = Math.Min(m_VirtualColumns - 1, (disp.Buffer.Width - m_CurrentPosition.X) / width);
            int firstRow = Math.Max(0, -m_CurrentPosition.Y / height);
            int lastRow = Math.Min(m_VirtualRows - 1, (disp.Buffer.Height - m_CurrentPosition.Y) / height);
            for (int row = firstRow; row <= lastRow; row++)
            {
                for (int column = firstColumn; column <= lastColumn; column++)
                {
                    Rectangle cell = new Rectangle(m_CurrentPosition.X + column * width, m_CurrentPosition.Y + row * height, width, height);
                    foreach (int frame in GetTileBase(column, row).CurrentFrames)
                        frameset.Draw(g, frame, cell, -1, 255);
                }
            }
            if (m_Injected != null)
            {
                foreach (SpriteBase sprite in m_Injected)
                    sprite.Draw(g, m_CurrentPosition);
            }
            if (m_Texts != null)
            {
                foreach (Tuple<Point, string, Color> text in m_Texts)
                {
                    using (Brush brush = new SolidBrush(text.Item3))
                        g.DrawString(text.Item2, Frameset.TextFont, brush, m_CurrentPosition.X + text.Item1.X, m_CurrentPosition.Y + text.Item1.Y);
                }
                m_Texts = null;
            }
        }
    }
}
