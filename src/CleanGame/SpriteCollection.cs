/*
 * Keeps sprites in order for a layer or one of its categories, passing indexing, counting, adding,
 * removing, searching and enumeration straight to a private List. The constructor copies the given
 * sprites into a new list, so later changes to that array don't reach the collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CleanGame
{
    /// <summary>
    /// An ordered list of sprites: a layer's sprites or one of its categories.
    /// </summary>
    [Serializable]
    public class SpriteCollection : IEnumerable<SpriteBase>
    {
        private List<SpriteBase> m_Sprites;

        public SpriteCollection(params SpriteBase[] sprites)
        {
            m_Sprites = new List<SpriteBase>(sprites);
        }

        public SpriteBase this[int index]
        {
            get { return m_Sprites[index]; }
        }

        public int Count
        {
            get { return m_Sprites.Count; }
        }

        public void Add(SpriteBase sprite)
        {
            m_Sprites.Add(sprite);
        }

        public void Remove(SpriteBase sprite)
        {
            // Removes only the first matching entry and does nothing when the sprite is absent.
            m_Sprites.Remove(sprite);
        }

        public int IndexOf(SpriteBase sprite)
        {
            return m_Sprites.IndexOf(sprite);
        }

        public IEnumerator<SpriteBase> GetEnumerator()
        {
            return m_Sprites.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_Sprites.GetEnumerator();
        }
    }
}
