using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CleanGame
{
    /// <summary>
    /// The game window: the display, the loaded maps by type, the current map with the overlay
    /// drawn over it, player 1's keyboard and the frame loop.
    /// </summary>
    public partial class GameForm : Form
    {
        private Display m_Display;
        private Dictionary<Type, MapBase> m_Maps = new Dictionary<Type, MapBase>();
        private MapBase m_CurrentMap;
        private MapBase m_OverlayMap;
        private SpriteBase.InputBits m_KeyState;
        private SpriteBase.InputBits m_KeysPressedSinceFrame;
        private SpriteBase.InputBits m_KeysHeldSinceLoad;
        private SpriteBase.InputBits m_Player1Inputs;
        private Timer m_Timer;

        public GameForm()
        {
            Text = "CleanGame";
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            KeyPreview = true;
            m_Display = new Display(640, 480);
            Controls.Add(m_Display);
            ClientSize = m_Display.ClientSize;
            KeyDown += delegate(object sender, KeyEventArgs e) { SetKeyState(e.KeyCode, true); };
            KeyUp += delegate(object sender, KeyEventArgs e) { SetKeyState(e.KeyCode, false); };
            Project.GameWindow = this;
            m_CurrentMap = GetMap(typeof(Tutorial_1_Map));
            m_OverlayMap = GetMap(typeof(Overlay_Map));
        }

        public Display Display
        {
            get { return m_Display; }
        }

        public MapBase CurrentMap
        {
            get { return m_CurrentMap; }
        }

        public MapBase OverlayMap
        {
            get { return m_OverlayMap; }
        }

        /// <summary>
        /// The loaded map of that type, created if it is not loaded.
        /// </summary>
        public MapBase GetMap(Type mapType)
        {
            MapBase map;
            if (!m_Maps.TryGetValue(mapType, out map))
            {
                map = (MapBase)Activator.CreateInstance(mapType, m_Display);
                m_Maps[mapType] = map;
            }
            return map;
        }

        /// <summary>
        /// Drops a map's state, so it is rebuilt the next time it is needed.
        /// </summary>
        public void UnloadMap(MapBase map)
        {
            m_Maps.Remove(map.GetType());
        }

        /// <summary>
        /// Makes that map current; it remembers the map it came from.
        /// </summary>
        public void SwitchToMap(Type mapType, bool unloadCurrent)
        {
            MapBase from = m_CurrentMap;
            if (unloadCurrent)
                UnloadMap(from);
            m_CurrentMap = GetMap(mapType);
            m_CurrentMap.PreviousMap = from;
        }

        /// <summary>
        /// Goes back to the map the current one came from; with none, the current map starts over.
        /// </summary>
        public void ReturnToPreviousMap(bool unloadCurrent)
        {
            MapBase from = m_CurrentMap;
            if (unloadCurrent || from.PreviousMap == null)
                UnloadMap(from);
            if (from.PreviousMap == null)
                m_CurrentMap = GetMap(from.GetType());
            else
                m_CurrentMap = GetMap(from.PreviousMap.GetType());
        }

        public bool CanReturnToPreviousMap()
        {
            return m_CurrentMap.PreviousMap != null;
        }

        /// <summary>
        /// Records a key going down or up: arrows, Ctrl, Space, Enter and Shift are player 1's. A
        /// key pressed and released between two frames still counts as pressed in the next one.
        /// </summary>
        public void SetKeyState(Keys key, bool down)
        {
            SpriteBase.InputBits bits;
            switch (key)
            {
                case Keys.Up: bits = SpriteBase.InputBits.Up; break;
                case Keys.Right: bits = SpriteBase.InputBits.Right; break;
                case Keys.Down: bits = SpriteBase.InputBits.Down; break;
                case Keys.Left: bits = SpriteBase.InputBits.Left; break;
                case Keys.ControlKey: bits = SpriteBase.InputBits.Button1; break;
                case Keys.Space: bits = SpriteBase.InputBits.Button2; break;
                case Keys.Return: bits = SpriteBase.InputBits.Button3; break;
                case Keys.ShiftKey: bits = SpriteBase.InputBits.Button4; break;
                default: return;
            }
            if (down)
            {
                m_KeyState |= bits;
                m_KeysPressedSinceFrame |= bits;
            }
            else
            {
                m_KeyState &= ~bits;
            }
        }

        /// <summary>
        /// A player's keys this frame; they read as released while a message freezes them.
        /// </summary>
        public SpriteBase.InputBits GetPlayerInputs(int player)
        {
            if (player != 1 || IsPlayerFrozen(player))
                return 0;
            return m_Player1Inputs;
        }

        /// <summary>
        /// Player 1's keys this frame, whether frozen or not.
        /// </summary>
        public SpriteBase.InputBits KeyboardInputs
        {
            get { return m_Player1Inputs; }
        }

        /// <summary>
        /// One frame: read the keyboard, close the dismissed messages, run the current map's rules
        /// and the overlay's, draw the current map, the overlay and the open messages, and present
        /// the frame.
        /// </summary>
        public void Step()
        {
            m_KeysHeldSinceLoad &= m_KeyState;
            m_Player1Inputs = (m_KeyState | m_KeysPressedSinceFrame) & ~m_KeysHeldSinceLoad;
            m_KeysPressedSinceFrame = 0;
            CloseDismissedMessages();
            m_CurrentMap.ExecuteRulesInternal();
            m_OverlayMap.ExecuteRulesInternal();
            m_Display.BeginFrame();
            m_CurrentMap.DrawFrame();
            m_OverlayMap.DrawFrame();
            DrawMessages();
            m_Display.Present();
        }

        /// <summary>
        /// Starts the real-time loop; the overlay's frame-rate plan paces it.
        /// </summary>
        public void Start()
        {
            m_Timer = new Timer();
            m_Timer.Interval = 1;
            m_Timer.Tick += delegate(object sender, EventArgs e) { Step(); };
            m_Timer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_Timer != null)
                m_Timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
