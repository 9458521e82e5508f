using System;
using System.Windows.Forms;

namespace CleanGame
{
    /// <summary>
    /// The program's start: creates the game window and runs it until it is closed.
    /// </summary>
    public static class Project
    {
        private static GameForm m_GameWindow;

        /// <summary>
        /// The running game window, which the rules act on.
        /// </summary>
        public static GameForm GameWindow
        {
            get { return m_GameWindow; }
            set { m_GameWindow = value; }
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            using (GameForm form = new GameForm())
            {
                form.Start();
                Application.Run(form);
            }
        }
    }
}
