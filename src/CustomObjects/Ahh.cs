/*
 * Gives, through Value, the one instance of the sound named Ahh; the private constructor allows no
 * other.
 */
using System;

namespace CustomObjects
{
    /// <summary>
    /// The health sound.
    /// </summary>
    public class Ahh : FMODBase
    {
        private static Ahh m_Value = new Ahh();

        private Ahh()
            : base("Ahh")
        {
        }

        public static Ahh Value
        {
            get { return m_Value; }
        }
    }
}
