/*
 * Gives, through Value, the one instance of the sound named Bing; the private constructor allows
 * no other.
 */
using System;

namespace CustomObjects
{
    /// <summary>
    /// The coin sound.
    /// </summary>
    public class Bing : FMODBase
    {
        private static Bing m_Value = new Bing();

        private Bing()
            : base("Bing")
        {
        }

        public static Bing Value
        {
            get { return m_Value; }
        }
    }
}
