/*
 * Works out the frames afresh on every read of CurrentFrames from the counter's current value, so
 * the shown frames change as the counter does; category checks go to an optional membership.
 */
using System;

namespace CleanGame
{
    /// <summary>
    /// A tile whose frames follow a counter, as TileFrame.Select chooses them.
    /// </summary>
    public class AnimTile : TileBase
    {
        private Counter m_Counter;
        private TileCategorySimpleMembership m_Membership;
        private TileFrame[] m_Frames;

        public AnimTile(Counter counter, params TileFrame[] frames)
            : this(counter, null, frames)
        {
        }

        public AnimTile(Counter counter, TileCategorySimpleMembership membership, params TileFrame[] frames)
        {
            m_Counter = counter;
            m_Membership = membership;
            m_Frames = frames;
        }

        public override bool IsMember(TileCategoryName category)
        {
            // A null membership, which the shorter constructor passes, puts the tile in no
            // category.
            return m_Membership != null && m_Membership.IsMember(category);
        }

        public override int[] CurrentFrames
        {
            get { return TileFrame.Select(m_Frames, m_Counter.CurrentValue).Frames; }
        }
    }
}
