/*
 * A cursor sprite that moves one tile per new arrow press while Button2 is held, and copies the
 * tile value under its centre into Counter.SelectedInventory. Every instance shares one static
 * state table, which the first constructor call builds, so the Display passed at that moment picks
 * the frameset for all of them. The int-state constructor casts its state to State and can also
 * add the sprite to its layer's sprite list.
 */
using System;
using System.Drawing;
using CleanGame;

namespace Sprites
{
    /// <summary>
    /// The cursor of the overlay's item selector.
    /// </summary>
    [Serializable]
    public class InventorySelector : SpriteBase
    {
        /// <summary>
        /// Filled once by InitializeStates and read through the current state index by the indexer
        /// and the solid size properties.
        /// </summary>
        private static SpriteState[] m_SpriteStates = null;

        public enum State
        {
            Main
        }

        public InventorySelector(LayerBase layer, double x, double y, double dx, double dy, State state, int frame,
            bool active, Display disp, Solidity solidity, int color)
            : base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            // Only the first instance builds the table; the Display passed to any later
            // constructor is not used for frames.
            if (m_SpriteStates == null)
            {
                InitializeStates(disp);
            }
        }

        public InventorySelector(LayerBase layer, double x, double y, double dx, double dy, int state,
            int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic)
            : this(layer, x, y, dx, dy, (State)state, frame, active, disp, solidity, color)
        {
            // With dynamic true the sprite also goes into ParentLayer.m_Sprites; with false it
            // stays out of that list.
            if (dynamic)
            {
                ParentLayer.m_Sprites.Add(this);
            }
        }

        public override SpriteState this[int state]
        {
            get { return m_SpriteStates[state]; }
        }

        public override int SolidWidth
        {
            get { return m_SpriteStates[state].SolidWidth; }
        }

        public override int SolidHeight
        {
            get { return m_SpriteStates[state].SolidHeight; }
        }

        public override void ClearParameters()
        {
        }

        public override void RemoveFromCategories()
        {
        }

        private static void InitializeStates(Display disp)
        {
            m_SpriteStates = new SpriteState[1];
            Frameset frameset = Frameset.GetFrameset("InventorySelectorFrames", disp);
            Rectangle bounds = new Rectangle(0, 0, 32, 32);
            m_SpriteStates[0] = new SpriteState(32, 32, frameset, bounds, new TileFrame(1, 0));
        }

        /// <summary>
        /// While Button2 is held, each new press of an arrow moves the cursor one cell that way
        /// (the solid frame tiles stop it) and the item under it becomes the selected one. Without
        /// Button2 its inputs are cleared, so an arrow held before counts as a new press.
        /// </summary>
        protected override void ExecuteRules()
        {
            MapPlayerToInputs(1);
            if (IsInputPressed(InputBits.Button2, false))
            {
                if (IsInputPressed(InputBits.Right, true))
                {
                    // A velocity of exactly one tile width lets a single MoveByVelocity cover one
                    // cell. If Right and Left both register in a frame, Left is checked later and
                    // wins, leaving dx at minus one tile.
                    dx = ParentLayer.Tileset.TileWidth;
                }
                if (IsInputPressed(InputBits.Left, true))
                {
                    dx = -ParentLayer.Tileset.TileWidth;
                }
                if (IsInputPressed(InputBits.Down, true))
                {
                    dy = ParentLayer.Tileset.TileHeight;
                }
                if (IsInputPressed(InputBits.Up, true))
                {
                    dy = -ParentLayer.Tileset.TileHeight;
                }
                ReactToSolid();
                MoveByVelocity();
                // Brings velocity back to zero after the move, so the cursor does not drift on
                // frames without a new press.
                LimitVelocity(0);
                // The loop runs from 0 to MaxValue inclusive, and a later match overwrites an
                // earlier one. If no item value lies under the centre, the selection keeps its old
                // value. Example: with MaxValue 8 and tile value 3 under the cursor, CurrentValue
                // becomes 3.
                for (int item = 0; item <= Counter.SelectedInventory.MaxValue; item++)
                {
                    if (IsOnTileValue(item, RelativePosition.CenterMiddle))
                    {
                        Counter.SelectedInventory.CurrentValue = item;
                    }
                }
            }
            else
            {
                ClearInputs(false);
            }
        }
    }
}
