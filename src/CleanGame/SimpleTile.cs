/*
 * A tile whose CurrentFrames is fixed at construction; membership in tile categories is answered
 * by an optional membership object, and each constructor ends in the frames-and-membership one.
 */
using System;

namespace CleanGame
{
    /// <summary>
    /// A tile that always draws the same frames.
    /// </summary>
    public class SimpleTile : TileBase
    {
        private int[] m_Frames;
        private TileCategorySimpleMembership m_Membership;

        /// <summary>
        /// A single frame becomes a one-element frame array.
        /// </summary>
        public SimpleTile(int frame)
            : this(new int[] { frame }, null)
        {
        }

        public SimpleTile(int frame, TileCategorySimpleMembership membership)
            : this(new int[] { frame }, membership)
        {
        }

        public SimpleTile(int[] frames)
            : this(frames, null)
        {
        }

        public SimpleTile(int[] frames, TileCategorySimpleMembership membership)
        {
            m_Frames = frames;
            m_Membership = membership;
        }

        public override bool IsMember(TileCategoryName category)
        {
            // Without a membership object the tile belongs to no category.
            return m_Membership != null && m_Membership.IsMember(category);
        }

        public override int[] CurrentFrames
        {
            get { return m_Frames; }
        }
    }
}
