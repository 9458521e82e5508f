// Stand-in for the FMOD sound engine, a native library that cannot be had here. It plays
// nothing: it records, in order, the names of the sounds started, so a run or a test can read
// which sounds the game played.
using System;
using System.Collections.Generic;

namespace FMOD
{
    public static class SoundEngine
    {
        private static List<string> m_Started = new List<string>();

        /// <summary>
        /// The names of the sounds started so far, in order.
        /// </summary>
        public static IList<string> Started
        {
            get { return m_Started; }
        }

        public static void Play(string name, bool restart)
        {
            m_Started.Add(name);
        }
    }
}
