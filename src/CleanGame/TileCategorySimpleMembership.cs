using System;

namespace CleanGame
{
    /// <summary>
    /// The fixed list of categories a tile belongs to.
    /// </summary>
    public class TileCategorySimpleMembership
    {
        private TileCategoryName[] m_Categories;

        public TileCategorySimpleMembership(params TileCategoryName[] categories)
        {
            m_Categories = categories;
        }

        public bool IsMember(TileCategoryName category)
        {
            return Array.IndexOf(m_Categories, category) >= 0;
        }
    }
}
