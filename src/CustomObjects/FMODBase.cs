using System;

namespace CustomObjects
{
    /// <summary>
    /// A sound of the game, played through the FMOD sound engine.
    /// </summary>
    public abstract class FMODBase
    {
        private string m_Name;

        protected FMODBase(string name)
        {
            m_Name = name;
        }

        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// Starts the sound; with Restart a sound already playing starts again from its beginning.
        /// </summary>
        public static void PlaySound(FMODBase sound, SoundReplay replay)
        {
            FMOD.SoundEngine.Play(sound.Name, replay == SoundReplay.Restart);
        }
    }
}
