using System;
using System.Drawing;
using System.IO;

namespace CleanGame
{
    /// <summary>
    /// A layer whose tiles are bytes. Its tiles load from Data/&lt;MapClass&gt;.&lt;LayerName&gt;.txt
    /// beside the program: one line per row from the top, tile numbers separated by spaces; rows
    /// and columns the file leaves out, or a missing file, are tile 0.
    /// </summary>
    [Serializable]
    public abstract class ByteLayer : LayerBase
    {
        private byte[,] m_Tiles;

        protected ByteLayer(Tileset tileset, MapBase parentMap, int leftBuffer, int topBuffer, int rightBuffer, int bottomBuffer,
            int columns, int rows, int virtualColumns, int virtualRows, Point position, SizeF scrollRate,
            int maxSpriteColumn, int maxSpriteRow, string name)
            : base(tileset, parentMap, columns, rows, virtualColumns, virtualRows, position, scrollRate)
        {
            m_Tiles = new byte[columns, rows];
            LoadTiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", parentMap.GetType().Name + "." + name + ".txt"));
        }

        private void LoadTiles(string path)
        {
            if (!File.Exists(path))
                return;
            string[] lines = File.ReadAllLines(path);
            for (int row = 0; row < lines.Length && row < Rows; row++)
            {
                string[] values = lines[row].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                for (int column = 0; column < values.Length && column < Columns; column++)
                    m_Tiles[column, row] = byte.Parse(values[column]);
            }
        }

        /// <summary>
        /// Cells past the layer's columns and rows, within its virtual size, repeat its tiles.
        /// </summary>
        public override int GetTile(int column, int row)
        {
            if (column < 0 || row < 0 || column >= VirtualColumns || row >= VirtualRows)
                return 0;
            return m_Tiles[column % Columns, row % Rows];
        }

        public override void SetTile(int column, int row, int value)
        {
            if (column < 0 || row < 0 || column >= VirtualColumns || row >= VirtualRows)
                return;
            m_Tiles[column % Columns, row % Rows] = (byte)value;
        }
    }
}
