using System;

namespace CleanGame
{
    /// <summary>
    /// One step of an animation: the running total of frames up to the end of this step, and the
    /// frame numbers drawn on top of each other during it.
    /// </summary>
    public class TileFrame
    {
        private int m_Duration;
        private int[] m_Frames;

        public TileFrame(int duration, params int[] frames)
        {
            m_Duration = duration;
            m_Frames = frames;
        }

        /// <summary>
        /// The running total at the end of this step.
        /// </summary>
        public int Duration
        {
            get { return m_Duration; }
        }

        public int[] Frames
        {
            get { return m_Frames; }
        }

        /// <summary>
        /// The step shown at a counter value: the value modulo the last running total, then the
        /// first step whose total is greater.
        /// </summary>
        public static TileFrame Select(TileFrame[] frames, int value)
        {
            int total = frames[frames.Length - 1].Duration;
            if (total <= 0)
                return frames[0];
            int position = value % total;
            if (position < 0)
                position += total;
            foreach (TileFrame frame in frames)
            {
                if (frame.Duration > position)
                    return frame;
            }
            return frames[frames.Length - 1];
        }
    }
}
