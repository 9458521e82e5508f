/*
 * Gives, through Value, the one instance of the sound named Pickup; the private constructor allows
 * no other.
 */
using System;

namespace CustomObjects
{
    /// <summary>
    /// The item pickup sound.
    /// </summary>
    public class Pickup : FMODBase
    {
        private static Pickup m_Value = new Pickup();

        private Pickup()
            : base("Pickup")
        {
        }

        public static Pickup Value
        {
            get { return m_Value; }
        }
    }
}
