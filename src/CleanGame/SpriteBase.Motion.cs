using System;
using System.Drawing;

namespace CleanGame
{
    /// <summary>
    /// Sprite rules for inputs, motion, solidity, platforms, conveyors and scrolling.
    /// </summary>
    public abstract partial class SpriteBase
    {
        /// <summary>
        /// How many pixels a sprite moving sideways may rise or sink per pixel to follow a slope.
        /// </summary>
        private const int SlopeStep = 2;

        /// <summary>
        /// Allowance for rounding when sprites' edges are compared.
        /// </summary>
        private const double Touch = 0.01;

        /// <summary>
        /// This frame's inputs become that player's keys; last frame's stay as they were.
        /// </summary>
        public void MapPlayerToInputs(int player)
        {
            m_Inputs = Project.GameWindow.GetPlayerInputs(player);
        }

        /// <summary>
        /// Whether any of the bits is pressed; with initialOnly, one that was not pressed last frame.
        /// </summary>
        public bool IsInputPressed(InputBits bits, bool initialOnly)
        {
            InputBits pressed = m_Inputs & bits;
            if (initialOnly)
                pressed &= ~m_OldInputs;
            return pressed != 0;
        }

        public void SetInputState(InputBits bits, bool pressed)
        {
            if (pressed)
                m_Inputs |= bits;
            else
                m_Inputs &= ~bits;
        }

        /// <summary>
        /// Releases this frame's inputs, and last frame's too when clearOld.
        /// </summary>
        public void ClearInputs(bool clearOld)
        {
            m_Inputs = 0;
            if (clearOld)
                m_OldInputs = 0;
        }

        public bool IsInState(int firstState, int lastState)
        {
            return state >= firstState && state <= lastState;
        }

        /// <summary>
        /// Changes the state, keeping the alignment point of the solid box in place; false, and
        /// nothing changes, when the new state's solid box would overlap solid tiles.
        /// </summary>
        public bool SwitchToState(int newState, RelativePosition alignment)
        {
            int oldState = state;
            Point before = GetRelativePosition(alignment);
            state = newState;
            Point after = GetRelativePosition(alignment);
            double newX = x + before.X - after.X;
            double newY = y + before.Y - after.Y;
            if (IsSolid(new Rectangle((int)Math.Floor(newX), (int)Math.Floor(newY), SolidWidth, SolidHeight), int.MaxValue))
            {
                state = oldState;
                return false;
            }
            x = newX;
            y = newY;
            return true;
        }

        public void SetSolidity(Solidity solidity)
        {
            m_Solidity = solidity;
        }

        public void MoveByVelocity()
        {
            x += dx;
            y += dy;
        }

        public void AlterYVelocity(double delta)
        {
            dy += delta;
        }

        /// <summary>
        /// Keeps that percent of the vertical and of the horizontal velocity.
        /// </summary>
        public void ReactToInertia(int verticalPercent, int horizontalPercent)
        {
            dy = dy * verticalPercent / 100;
            dx = dx * horizontalPercent / 100;
        }

        /// <summary>
        /// Caps the speed, keeping the direction.
        /// </summary>
        public void LimitVelocity(int maximum)
        {
            double speed = Math.Sqrt(dx * dx + dy * dy);
            if (speed > maximum)
            {
                dx = dx * maximum / speed;
                dy = dy * maximum / speed;
            }
        }

        /// <summary>
        /// Each pressed direction adds acceleration tenths of a pixel per frame to the velocity
        /// that way, up to maximum pixels per frame; Up and Down count unless horizontalOnly.
        /// </summary>
        public void AccelerateByInputs(int acceleration, int maximum, bool horizontalOnly)
        {
            double step = acceleration / 10.0;
            if (IsInputPressed(InputBits.Right, false) && dx < maximum)
                dx = Math.Min(dx + step, maximum);
            if (IsInputPressed(InputBits.Left, false) && dx > -maximum)
                dx = Math.Max(dx - step, -maximum);
            if (horizontalOnly)
                return;
            if (IsInputPressed(InputBits.Down, false) && dy < maximum)
                dy = Math.Min(dy + step, maximum);
            if (IsInputPressed(InputBits.Up, false) && dy > -maximum)
                dy = Math.Max(dy - step, -maximum);
        }

        /// <summary>
        /// Advances the frame by one, or by the horizontal or whole speed rounded.
        /// </summary>
        public void Animate(SpriteAnimationType animationType)
        {
            switch (animationType)
            {
                case SpriteAnimationType.ByFrame:
                    frame++;
                    break;
                case SpriteAnimationType.ByHorizontalVelocity:
                    frame += (int)Math.Round(Math.Abs(dx));
                    break;
                default:
                    frame += (int)Math.Round(Math.Sqrt(dx * dx + dy * dy));
                    break;
            }
        }

        /// <summary>
        /// Shortens the velocity so that the next move ends outside the solid tiles, sideways
        /// first, pixel by pixel. Moving sideways into a slope (or a step of SlopeStep pixels)
        /// lifts a sprite that is not rising, and a sprite walking on the ground sinks with the
        /// ground falling away: both move it at once. Solid that lies within the rows the solid
        /// box already overlaps solid in does not stop it, so that a sprite can leave it. True
        /// when the velocity changed.
        /// </summary>
        public bool ReactToSolid()
        {
            bool changed = false;
            Rectangle box = SolidRectangle;
            int overlappedTop = box.Bottom, overlappedBottom = box.Top;
            if (IsSolid(box, int.MaxValue))
            {
                for (int row = box.Top; row < box.Bottom; row++)
                {
                    if (IsSolid(new Rectangle(box.X, row, box.Width, 1), int.MaxValue))
                    {
                        overlappedTop = Math.Min(overlappedTop, row);
                        overlappedBottom = row + 1;
                    }
                }
            }
            int columns = (int)Math.Floor(x + dx) - box.X;
            int step = Math.Sign(columns);
            bool walking = dy >= 0 && IsSolid(Offset(box, 0, 1), box.Bottom);
            int climb = 0;
            for (int i = 1; i <= Math.Abs(columns); i++)
            {
                Rectangle next = Offset(box, i * step, climb);
                int lift = 0;
                while (lift <= SlopeStep && IsSolid(Offset(next, 0, -lift), int.MaxValue, overlappedTop, overlappedBottom))
                    lift++;
                if (lift > SlopeStep || (lift > 0 && dy < 0))
                {
                    dx = box.X + (i - 1) * step - x;
                    changed = true;
                    break;
                }
                climb -= lift;
                if (walking && lift == 0 && !IsSolid(Offset(next, 0, 1), next.Bottom, overlappedTop, overlappedBottom))
                {
                    for (int sink = 1; sink <= SlopeStep; sink++)
                    {
                        if (IsSolid(Offset(next, 0, sink + 1), next.Bottom, overlappedTop, overlappedBottom))
                        {
                            climb += sink;
                            break;
                        }
                    }
                }
            }
            y += climb;

            box = new Rectangle((int)Math.Floor(x + dx), (int)Math.Floor(y), box.Width, box.Height);
            int rows = (int)Math.Floor(y + dy) - box.Y;
            step = dy > 0 ? 1 : -1;
            // A fall of less than a pixel still ends on the ground right below.
            int count = rows == 0 && dy > 0 ? 1 : Math.Abs(rows);
            for (int i = 1; i <= count; i++)
            {
                if (IsSolid(Offset(box, 0, i * step), dy > 0 ? box.Bottom : int.MaxValue, overlappedTop, overlappedBottom))
                {
                    dy = box.Y + (i - 1) * step - y;
                    changed = true;
                    break;
                }
            }
            return changed;
        }

        /// <summary>
        /// Whether solid tiles lie right against that side of the solid box.
        /// </summary>
        public bool Blocked(Direction direction)
        {
            Rectangle box = SolidRectangle;
            switch (direction)
            {
                case Direction.Up:
                    return IsSolid(Offset(box, 0, -1), int.MaxValue);
                case Direction.Right:
                    return IsSolid(Offset(box, 1, 0), int.MaxValue);
                case Direction.Down:
                    return IsSolid(Offset(box, 0, 1), box.Bottom);
                default:
                    return IsSolid(Offset(box, -1, 0), int.MaxValue);
            }
        }

        /// <summary>
        /// A sprite that is not rising nor riding, with ground within distance pixels below where
        /// its move ends, moves down onto it.
        /// </summary>
        public void SnapToGround(int distance)
        {
            if (dy < 0 || m_Platform != null)
                return;
            Rectangle box = new Rectangle((int)Math.Floor(x + dx), (int)Math.Floor(y + dy), SolidWidth, SolidHeight);
            for (int i = 1; i <= distance + 1; i++)
            {
                if (IsSolid(Offset(box, 0, i), box.Bottom))
                {
                    dy = box.Y + i - 1 - y;
                    return;
                }
            }
        }

        /// <summary>
        /// A sprite falling onto the top of one of the platforms starts riding it.
        /// </summary>
        public void LandDownOnPlatform(SpriteCollection platforms)
        {
            if (m_Platform != null)
                return;
            foreach (SpriteBase platform in platforms)
            {
                if (platform == this || !platform.isActive)
                    continue;
                double top = platform.y + PendingY(platform);
                if (y + SolidHeight <= top - platform.dy + Touch && y + SolidHeight + dy >= top
                    && Overlap(x + dx, SolidWidth, platform.x + PendingX(platform), platform.SolidWidth))
                {
                    m_Platform = platform;
                    dy = top - y - SolidHeight;
                    return;
                }
            }
        }

        /// <summary>
        /// Moves a rider along with its platform and keeps it on top, until it walks off.
        /// </summary>
        public void ReactToPlatform()
        {
            if (m_Platform == null)
                return;
            x += m_Platform.dx;
            if (!Overlap(x + dx, SolidWidth, m_Platform.x + PendingX(m_Platform), m_Platform.SolidWidth))
            {
                StopRiding();
                return;
            }
            dy = m_Platform.y + PendingY(m_Platform) - y - SolidHeight;
        }

        /// <summary>
        /// True while the sprite rides a platform or is attached to another sprite.
        /// </summary>
        public bool IsRidingPlatform()
        {
            return m_Platform != null;
        }

        public void StopRiding()
        {
            m_Platform = null;
        }

        /// <summary>
        /// Notes the way the conveyor under the sprite runs, for ReactToConveyor.
        /// </summary>
        public void LandOnConveyor(double speed)
        {
            m_Conveyor = ConveyorDirection();
        }

        /// <summary>
        /// A sprite that stood on a conveyor is carried that way at once, as far as solid tiles
        /// let it; its own velocity stays as it was.
        /// </summary>
        public void ReactToConveyor(double speed)
        {
            if (m_Conveyor == 0)
                return;
            double ownDx = dx, ownDy = dy;
            dx = m_Conveyor * speed;
            dy = 0;
            ReactToSolid();
            x += dx;
            dx = ownDx;
            dy = ownDy;
        }

        /// <summary>
        /// 1 on a ConveyorRight tile, -1 on a ConveyorLeft tile (under the bottom centre), else 0.
        /// </summary>
        private int ConveyorDirection()
        {
            Rectangle box = SolidRectangle;
            Tileset tileset = ParentLayer.Tileset;
            TileBase tile = ParentLayer.GetTileBase(FloorDivide(box.X + box.Width / 2, tileset.TileWidth), FloorDivide(box.Bottom, tileset.TileHeight));
            if (tile.IsMember(TileCategoryName.ConveyorRight))
                return 1;
            return tile.IsMember(TileCategoryName.ConveyorLeft) ? -1 : 0;
        }

        /// <summary>
        /// A pusher under the sprite holds it up (and lifts it), one moving into it sideways
        /// carries it along.
        /// </summary>
        public void ReactToPush(SpriteCollection pushers)
        {
            foreach (SpriteBase pusher in pushers)
            {
                if (pusher != this && pusher.isActive)
                    StayOutside(pusher, true);
            }
        }

        /// <summary>
        /// A pushback sprite under the sprite holds it up (and lifts it), and one it walked into
        /// puts it back beside it, so that it can push that one without overlapping it.
        /// </summary>
        public void ReactToPushback(SpriteCollection pushback)
        {
            foreach (SpriteBase other in pushback)
            {
                if (other != this && other.isActive)
                    StayOutside(other, false);
            }
        }

        /// <summary>
        /// Keeps the solid box from ending the frame in the other's, by the side of it where the
        /// frame started: on top of it, the velocity ends there; beside it, a pushed sprite takes
        /// the velocity of an other moving toward it, while an other one moves the sprite back
        /// beside it at once.
        /// </summary>
        private void StayOutside(SpriteBase other, bool pushed)
        {
            double startX = other.x + PendingX(other) - other.dx;
            double startY = other.y + PendingY(other) - other.dy;
            double endX = startX + other.dx;
            double endY = startY + other.dy;
            if (!Overlap(y, SolidHeight, startY, other.SolidHeight))
            {
                if (startY > y && Overlap(x, SolidWidth, startX, other.SolidWidth))
                    dy = Math.Min(dy, endY - y - SolidHeight);
            }
            else if (pushed)
            {
                if (startX < x && other.dx > 0)
                    dx = Math.Max(dx, endX + other.SolidWidth - x);
                else if (startX > x && other.dx < 0)
                    dx = Math.Min(dx, endX - x - SolidWidth);
            }
            else if (Overlap(x, SolidWidth, other.x, other.SolidWidth))
            {
                if (x + SolidWidth / 2.0 < other.x + other.SolidWidth / 2.0)
                    x = other.x - SolidWidth;
                else
                    x = other.x + other.SolidWidth;
            }
        }

        /// <summary>
        /// The part of the other sprite's move still to come this frame: its velocity if its rules
        /// have not run yet (it comes after this one on the layer), else none.
        /// </summary>
        private double PendingX(SpriteBase other)
        {
            return HasMoved(other) ? 0 : other.dx;
        }

        private double PendingY(SpriteBase other)
        {
            return HasMoved(other) ? 0 : other.dy;
        }

        private bool HasMoved(SpriteBase other)
        {
            return ParentLayer.m_Sprites.IndexOf(other) < ParentLayer.m_Sprites.IndexOf(this);
        }

        /// <summary>
        /// Whether two spans [start, start + length) overlap by more than the rounding allowance.
        /// </summary>
        private static bool Overlap(double start1, int length1, double start2, int length2)
        {
            return start1 + length1 > start2 + Touch && start2 + length2 > start1 + Touch;
        }

        /// <summary>
        /// Scrolls the map so that the solid box is in view, within the map's scroll margins when
        /// useMargins; the map's Scroll keeps the view within the map.
        /// </summary>
        public void ScrollSpriteIntoView(bool useMargins)
        {
            MapBase map = ParentLayer.ParentMap;
            Rectangle view = map.CurrentView;
            Rectangle box = SolidRectangle;
            Point position = ParentLayer.CurrentPosition;
            if (useMargins)
                view = Rectangle.FromLTRB(map.ScrollMarginLeft, map.ScrollMarginTop, view.Width - map.ScrollMarginRight, view.Height - map.ScrollMarginBottom);
            if (box.Left + position.X < view.Left)
                position.X = view.Left - box.Left;
            else if (box.Right + position.X > view.Right)
                position.X = view.Right - box.Right;
            if (box.Top + position.Y < view.Top)
                position.Y = view.Top - box.Top;
            else if (box.Bottom + position.Y > view.Bottom)
                position.Y = view.Bottom - box.Bottom;
            map.Scroll(position);
        }

        public bool CanReturnToPreviousMap()
        {
            return Project.GameWindow.CanReturnToPreviousMap();
        }

        /// <summary>
        /// Whether the rectangle overlaps the solid part of a tile, by the sprite's Solidity.
        /// Shapes solid only from above count only where their top is at or below fromAbove,
        /// the bottom of a box coming down; int.MaxValue leaves them out. Solid pixels that all
        /// lie in the rows from overlappedTop to before overlappedBottom do not count.
        /// </summary>
        private bool IsSolid(Rectangle rect, int fromAbove, int overlappedTop = 0, int overlappedBottom = 0)
        {
            LayerBase layer = ParentLayer;
            int width = layer.Tileset.TileWidth;
            int height = layer.Tileset.TileHeight;
            for (int row = FloorDivide(rect.Top, height); row <= FloorDivide(rect.Bottom - 1, height); row++)
            {
                for (int column = FloorDivide(rect.Left, width); column <= FloorDivide(rect.Right - 1, width); column++)
                {
                    TileShape shape = m_Solidity.GetCurrentTileShape(layer.GetTileBase(column, row));
                    int left = column * width;
                    int top = row * height;
                    for (int px = Math.Max(rect.Left, left); px < Math.Min(rect.Right, left + width); px++)
                    {
                        int solidTop = top + shape.GetTop(px - left, width, height);
                        int solidBottom = top + shape.GetBottom(px - left, width, height);
                        int first = Math.Max(solidTop, rect.Top);
                        int last = Math.Min(solidBottom, rect.Bottom);
                        if (first < last && !(shape.OnlyFromAbove && solidTop < fromAbove)
                            && !(first >= overlappedTop && last <= overlappedBottom))
                            return true;
                    }
                }
            }
            return false;
        }

        private static Rectangle Offset(Rectangle rect, int offsetX, int offsetY)
        {
            rect.Offset(offsetX, offsetY);
            return rect;
        }

        private static int FloorDivide(int value, int divisor)
        {
            return (int)Math.Floor((double)value / divisor);
        }
    }
}
