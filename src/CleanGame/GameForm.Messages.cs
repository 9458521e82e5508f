using System;
using System.Collections.Generic;
using System.Drawing;

namespace CleanGame
{
    /// <summary>
    /// The messages that plans open over the view: a box with the text in the CoolText tiles,
    /// closed when its dismiss button, pressed after it opened, is released.
    /// </summary>
    public partial class GameForm
    {
        /// <summary>
        /// An open message with the dismissal and background it opened with.
        /// </summary>
        private class OpenMessage
        {
            public string[] Lines;
            public SpriteBase.InputBits Buttons;
            public bool Freeze;
            public int Player;
            public Color Background;
            /// <summary>
            /// The dismiss buttons were up since the message opened, and pressed after that.
            /// </summary>
            public bool Armed;
            public bool Pressed;
        }

        private List<OpenMessage> m_Messages = new List<OpenMessage>();
        private GeneralRules.ButtonSpecifier m_Dismissal = GeneralRules.ButtonSpecifier.Second | GeneralRules.ButtonSpecifier.FreezeInputs;
        private int m_DismissalPlayer = 1;
        private Color m_MessageBackground = Color.Navy;

        /// <summary>
        /// Opens a message ("\r\n" starts a new line) with the dismissal and background set last.
        /// </summary>
        public void ShowMessage(string text)
        {
            OpenMessage message = new OpenMessage();
            message.Lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            message.Buttons = (SpriteBase.InputBits)(((int)m_Dismissal & 15) << 4);
            message.Freeze = (m_Dismissal & GeneralRules.ButtonSpecifier.FreezeInputs) != 0;
            message.Player = m_DismissalPlayer;
            message.Background = m_MessageBackground;
            message.Armed = (KeyboardInputs & message.Buttons) == 0;
            m_Messages.Add(message);
        }

        /// <summary>
        /// The buttons that dismiss the messages opened from now on, and whether they freeze that
        /// player's inputs.
        /// </summary>
        public void SetMessageDismissal(GeneralRules.ButtonSpecifier buttons, int player)
        {
            m_Dismissal = buttons;
            m_DismissalPlayer = player;
        }

        public void SetMessageBackground(KnownColor color, int alpha)
        {
            m_MessageBackground = Color.FromArgb(alpha, Color.FromKnownColor(color));
        }

        /// <summary>
        /// The texts of the open messages, oldest first.
        /// </summary>
        public string[] OpenMessages
        {
            get { return m_Messages.ConvertAll(delegate(OpenMessage message) { return string.Join("\r\n", message.Lines); }).ToArray(); }
        }

        private bool IsPlayerFrozen(int player)
        {
            return m_Messages.Exists(delegate(OpenMessage message) { return message.Freeze && message.Player == player; });
        }

        /// <summary>
        /// Follows each message's dismiss buttons on the raw keyboard and closes the messages
        /// whose button was pressed after they opened and is now released.
        /// </summary>
        private void CloseDismissedMessages()
        {
            foreach (OpenMessage message in m_Messages.ToArray())
            {
                if ((KeyboardInputs & message.Buttons) == 0)
                {
                    if (message.Pressed)
                        m_Messages.Remove(message);
                    message.Armed = true;
                }
                else if (message.Armed)
                    message.Pressed = true;
            }
        }

        /// <summary>
        /// Draws each open message centred over the view: its background, then each character
        /// as the CoolText tile of that code, a cell of margin around the text.
        /// </summary>
        private void DrawMessages()
        {
            Graphics g = m_Display.Graphics;
            Tileset font = Tileset.CoolText;
            Frameset frameset = font.GetFrameset(m_Display);
            foreach (OpenMessage message in m_Messages)
            {
                int columns = 0;
                foreach (string line in message.Lines)
                    columns = Math.Max(columns, line.Length);
                Size size = new Size((columns + 2) * font.TileWidth, (message.Lines.Length + 2) * font.TileHeight);
                Rectangle box = new Rectangle((m_Display.Buffer.Width - size.Width) / 2, (m_Display.Buffer.Height - size.Height) / 2, size.Width, size.Height);
                using (Brush brush = new SolidBrush(message.Background))
                    g.FillRectangle(brush, box);
                for (int row = 0; row < message.Lines.Length; row++)
                {
                    for (int column = 0; column < message.Lines[row].Length; column++)
                    {
                        int tile = message.Lines[row][column];
                        if (tile >= font.TileCount)
                            continue;
                        Rectangle cell = new Rectangle(box.X + (column + 1) * font.TileWidth, box.Y + (row + 1) * font.TileHeight, font.TileWidth, font.TileHeight);
                        foreach (int frame in font[tile].CurrentFrames)
                            frameset.Draw(g, frame, cell, -1, 255);
                    }
                }
            }
        }
    }
}
