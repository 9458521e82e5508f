/*
 * Five sprite types, Rocket, Spider, Sprout, ThrownTorch and Web, each draw their visuals from a
 * class-wide SpriteState table and run their per-frame behavior in ExecuteRules. The first
 * instance of each type builds that table from the Display it is given. Each type has a full
 * constructor and a shorter one that zeroes the custom parameters and, when its dynamic flag is
 * set, registers the sprite in the parent layer's sprite list and usually in a category list.
 * RemoveFromCategories undoes that category membership. The sprites affect each other through
 * those categories and through AddSpriteHere, SelectLastCreatedSprite and SetTargetParameter:
 * Spider lays Web segments and later sets their DeactivateHeight, Sprout spawns more Sprouts,
 * Bombs or Worms, ThrownTorch spawns an Igniter, and Rocket leaves an Explosion.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CleanGame;

namespace Sprites
{
    /// <summary>
    /// A rocket sits idle facing one of four directions until something in the Igniters category
    /// touches it. It then switches to the matching launched state, thrusts that way through
    /// simulated input, and explodes when it hits a solid.
    /// </summary>
    [Serializable]
    public class Rocket : SpriteBase
    {
        /// <summary>
        /// The enum values double as indexes into m_SpriteStates and as bounds passed to IsInState.
        /// ExecuteRules tests every launched state with one IsInState call spanning UpLaunched to
        /// LeftLaunched, so the launched members must stay together and in this order.
        /// </summary>
        public new enum State
        {
            Up,
            Right,
            Down,
            Left,
            UpLaunched,
            RightLaunched,
            DownLaunched,
            LeftLaunched,
        }

        /// <summary>
        /// ExecuteRules overwrites this every frame with the TestCollisionRect result against the
        /// Igniters category. Only a value of 0 or more triggers a launch.
        /// </summary>
        public int Ignited;

        /// <summary>
        /// m_SpriteStates is static, so only the first Rocket built uses its Display to load the
        /// frames. Every later Rocket reuses that table.
        /// </summary>
        public Rocket(LayerBase layer, double x, double y, double dx, double dy, State state, int frame, bool active, Display disp, Solidity solidity, int color, int Ignited) :
            base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            this.Ignited = Ignited;
            if (m_SpriteStates == null)
                InitializeStates(disp);
        }

        /// <summary>
        /// The int state is cast straight to the enum, and Ignited starts at 0. A dynamic rocket
        /// joins Igniters itself, so once it exists it can also be found by other sprites testing
        /// that category.
        /// </summary>
        public Rocket(LayerBase layer, double x, double y, double dx, double dy, int state, int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic) :
            this(layer, x, y, dx, dy, (State)state, frame, active, disp, solidity, color, 0)
        {
            if (dynamic)
            {
                ParentLayer.m_Sprites.Add(this);
                ParentLayer.m_SpriteCategories.Igniters.Add(this);
            }
        }
        /// <summary>
        /// Returns the shared definition for a state index. An index outside 0..7 fails with the
        /// array's own out-of-range exception.
        /// </summary>
        public override SpriteState this[int state]
        {
            get
            { return m_SpriteStates[state]; }
        }

        /// <summary>
        /// The solid size follows the current state's definition, so it is read again after every
        /// SwitchToState.
        /// </summary>
        public override int SolidWidth
        {
            get { return m_SpriteStates[this.state].SolidWidth; }
        }

        public override int SolidHeight
        {
            get
            { return m_SpriteStates[this.state].SolidHeight; }
        }

        /// <summary>
        /// Resets the only custom parameter to its constructor default.
        /// </summary>
        public override void ClearParameters()
        {
            Ignited = 0;
        }

        /// <summary>
        /// Mirrors the Igniters registration done by the dynamic constructor.
        /// </summary>
        public override void RemoveFromCategories()
        {
            ParentLayer.m_SpriteCategories.Igniters.Remove(this);
        }

        /// <summary>
        /// Stays null until the first constructor call and is shared by all Rocket instances.
        /// </summary>
        private static SpriteState[] m_SpriteStates = null;

        /// <summary>
        /// Each of the eight states holds a single TileFrame whose second argument follows the enum
        /// value. This keeps the frameset order aligned with the enum order.
        /// </summary>
        private static void InitializeStates(Display disp)
        {
            m_SpriteStates = new SpriteState[8];

            Frameset frames = Frameset.GetFrameset("RocketFrames", disp);
            Rectangle bounds = new Rectangle(0, 0, 32, 32);

            //begin definition of Up

            m_SpriteStates[(int)State.Up] = new SpriteState(32, 32, frames, bounds, new TileFrame[] {
                new TileFrame(1, 0)});

            //begin definition of Right

            m_SpriteStates[(int)State.Right] = new SpriteState(32, 32, frames, bounds, new TileFrame[] {
                new TileFrame(1, 1)});

            //begin definition of Down

            m_SpriteStates[(int)State.Down] = new SpriteState(32, 32, frames, bounds, new TileFrame[] {
                new TileFrame(1, 2)});

            //begin definition of Left

            m_SpriteStates[(int)State.Left] = new SpriteState(32, 32, frames, bounds, new TileFrame[] {
                new TileFrame(1, 3)});

            //begin definition of UpLaunched

            m_SpriteStates[(int)State.UpLaunched] = new SpriteState(32, 32, frames, bounds, new TileFrame[] {
                new TileFrame(1, 4)});

            //begin definition of RightLaunched

            m_SpriteStates[(int)State.RightLaunched] = new SpriteState(32, 32, frames, bounds, new TileFrame[] {
                new TileFrame(1, 5)});

            //begin definition of DownLaunched

            m_SpriteStates[(int)State.DownLaunched] = new SpriteState(32, 32, frames, bounds, new TileFrame[] {
                new TileFrame(1, 6)});

            //begin definition of LeftLaunched

            m_SpriteStates[(int)State.LeftLaunched] = new SpriteState(32, 32, frames, bounds, new TileFrame[] {
                new TileFrame(1, 7)});
        }

        /// <summary>
        /// The order of steps matters. Ignition comes first, then the launched state is turned into
        /// input bits, inertia and acceleration are applied, gravity and platforms act only when no
        /// input is set, and collision with solids is checked last.
        /// </summary>
        protected override void ExecuteRules()
        {
            // The index is stored in the field rather than a local, so the last collision result
            // stays visible on the sprite.
            Ignited = TestCollisionRect(ParentLayer.m_SpriteCategories.Igniters);

            if (Ignited >= 0)
            {
                // IsInState with equal bounds tests one exact state. Each idle state jumps to its
                // launched counterpart, anchored at the center. Rockets that are already launched
                // match none of these tests and stay as they are.
                if (IsInState((int)State.Up, (int)State.Up))
                {
                    SwitchToState((int)State.UpLaunched, RelativePosition.CenterMiddle);
                }
                if (IsInState((int)State.Right, (int)State.Right))
                {
                    SwitchToState((int)State.RightLaunched, RelativePosition.CenterMiddle);
                }
                if (IsInState((int)State.Down, (int)State.Down))
                {
                    SwitchToState((int)State.DownLaunched, RelativePosition.CenterMiddle);
                }
                if (IsInState((int)State.Left, (int)State.Left))
                {
                    SwitchToState((int)State.LeftLaunched, RelativePosition.CenterMiddle);
                }
            }

            // Each launched state sets exactly one direction bit and clears the other three. The
            // normal input-driven acceleration below therefore moves the rocket, with no separate
            // thrust code.
            if (IsInState((int)State.UpLaunched, (int)State.UpLaunched))
                SetInputState(InputBits.Up, true);
            else
                SetInputState(InputBits.Up, false);

            if (IsInState((int)State.LeftLaunched, (int)State.LeftLaunched))
                SetInputState(InputBits.Left, true);
            else
                SetInputState(InputBits.Left, false);

            if (IsInState((int)State.DownLaunched, (int)State.DownLaunched))
                SetInputState(InputBits.Down, true);
            else
                SetInputState(InputBits.Down, false);

            if (IsInState((int)State.RightLaunched, (int)State.RightLaunched))
                SetInputState(InputBits.Right, true);
            else
                SetInputState(InputBits.Right, false);

            // With no horizontal input the pair 100, 50 is used; with horizontal input but no
            // vertical input, 50, 100. When both axes have input neither call runs. A launched
            // rocket has only one bit set, so one of the first two cases always applies.
            if (IsInputPressed(InputBits.Left | InputBits.Right, false) == false)
                ReactToInertia(100, 50);
            else
            {
                if (IsInputPressed(InputBits.Up | InputBits.Down, false) == false)
                    ReactToInertia(50, 100);
            }

            //respond to inputs (controls)

            AccelerateByInputs(10, 8, false);

            // Only an idle rocket has all four bits clear. Gravity, conveyors and platforms
            // therefore apply only before launch, and a launched rocket flies straight without
            // falling.
            if (!IsInputPressed(InputBits.Up | InputBits.Right | InputBits.Down | InputBits.Left, false))
            {
                AlterYVelocity(0.3);
                LandOnConveyor(1.4);
                ReactToConveyor(1.4);
                if (IsRidingPlatform())
                    ReactToPlatform();
                else
                    LandDownOnPlatform(ParentLayer.m_SpriteCategories.Platforms);
            }
            // ReactToSolid runs every frame because it is evaluated first. IsInState is checked
            // only when ReactToSolid returns true, and the explosion branch applies to launched
            // states only. An idle rocket that touches a solid simply moves on.
            if (ReactToSolid() && IsInState((int)State.UpLaunched, (int)State.LeftLaunched))
            {
                MoveByVelocity();
                AddSpriteHere(typeof(Explosion), RelativePosition.CenterMiddle, RelativePosition.CenterMiddle);
                Deactivate();
            }
            else
                MoveByVelocity();
        }
    }

    /// <summary>
    /// A spider waits at its home height, drops on a thread when the player is straight below, and
    /// climbs back when the player is above or it hits a solid. It lays Web segments on the way
    /// down and retracts them on the way up.
    /// </summary>
    [Serializable]
    public class Spider : SpriteBase
    {
        public new enum State
        {
            Main
        }
        /// <summary>
        /// Mode selector for ExecuteRules. 0 waits and watches the player, 1 drops and lays web, 2
        /// climbs back to StartY.
        /// </summary>
        public int Behavior;
        /// <summary>
        /// In mode 1 this holds the y of the next web segment to lay. In mode 2 it is reused as the
        /// index of the nearest Web, where a negative value means none was found.
        /// </summary>
        public int NextWeb;
        /// <summary>
        /// Polar state of the push toward the player, from 0 to 35.
        /// </summary>
        public int PlayerDirection;
        /// <summary>
        /// Home height, recorded from PixelY on the first waiting frame. Zero means not yet
        /// recorded, so a spider whose PixelY is actually 0 records it again every frame.
        /// </summary>
        public int StartY;

        /// <summary>
        /// Only the first Spider built loads the shared state table from disp.
        /// </summary>
        public Spider(LayerBase layer, double x, double y, double dx, double dy, State state, int frame, bool active, Display disp, Solidity solidity, int color, int Behavior, int NextWeb, int PlayerDirection, int StartY) :
            base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            this.Behavior = Behavior;
            this.NextWeb = NextWeb;
            this.PlayerDirection = PlayerDirection;
            this.StartY = StartY;
            if (m_SpriteStates == null)
                InitializeStates(disp);
        }

        /// <summary>
        /// A dynamic spider is also registered as an enemy.
        /// </summary>
        public Spider(LayerBase layer, double x, double y, double dx, double dy, int state, int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic) :
            this(layer, x, y, dx, dy, (State)state, frame, active, disp, solidity, color, 0, 0, 0, 0)
        {
            if (dynamic)
            {
                ParentLayer.m_Sprites.Add(this);
                ParentLayer.m_SpriteCategories.Enemies.Add(this);
            }
        }
        /// <summary>
        /// Returns the shared definition. Spider has only state 0.
        /// </summary>
        public override SpriteState this[int state]
        {
            get
            { return m_SpriteStates[state]; }
        }

        /// <summary>
        /// Read from the current state's definition.
        /// </summary>
        public override int SolidWidth
        {
            get { return m_SpriteStates[this.state].SolidWidth; }
        }

        public override int SolidHeight
        {
            get
            { return m_SpriteStates[this.state].SolidHeight; }
        }

        /// <summary>
        /// Clears all four parameters, which also returns a spider to waiting mode.
        /// </summary>
        public override void ClearParameters()
        {
            Behavior = 0;
            NextWeb = 0;
            PlayerDirection = 0;
            StartY = 0;
        }

        /// <summary>
        /// Mirrors the Enemies registration done by the dynamic constructor.
        /// </summary>
        public override void RemoveFromCategories()
        {
            ParentLayer.m_SpriteCategories.Enemies.Remove(this);
        }

        /// <summary>
        /// Built once on the first construction and shared by all spiders.
        /// </summary>
        private static SpriteState[] m_SpriteStates = null;

        /// <summary>
        /// A single Main state with two TileFrames. It animates only while the spider climbs in
        /// mode 2.
        /// </summary>
        private static void InitializeStates(Display disp)
        {
            m_SpriteStates = new SpriteState[1];

            Frameset frames = Frameset.GetFrameset("SpiderFrames", disp);
            Rectangle bounds = new Rectangle(0, 0, 32, 32);

            //begin definition of Main

            m_SpriteStates[(int)State.Main] = new SpriteState(32, 32, frames, bounds, new TileFrame[] {
                new TileFrame(10, 1),
                new TileFrame(20, 2)});

        }

        /// <summary>
        /// The three modes form a cycle. Waiting becomes dropping when the player is straight
        /// below, dropping becomes climbing when the player is above, and climbing becomes waiting
        /// again on reaching StartY. A solid contact forces climbing from any mode.
        /// </summary>
        protected override void ExecuteRules()
        {
            if (Behavior == 0)
            {
                if (StartY == 0)
                    StartY = PixelY;
                // The push only produces a vector for the direction test. LimitVelocity(0) then
                // caps the speed at 0, so the spider does not drift toward the player while
                // waiting.
                PushTowardCategory(ParentLayer.m_SpriteCategories.Player, 0, 50);
                // Splits the direction to the player into 36 polar states, of which 27 is straight
                // up.
                PlayerDirection = GetPolarStateByVector(0, 36);
                if (PlayerDirection == 27) // up
                {
                    // The first segment will sit at the spider's current height.
                    NextWeb = PixelY;
                    Behavior = 1;
                }
                LimitVelocity(0);
            }
            else if (Behavior == 1)
            {
                // Falls with acceleration 1 per frame, capped at speed 10.
                AlterYVelocity(1);
                LimitVelocity(10);

                // Lays one Web per 32 pixels passed, and may lay several in one frame when moving
                // fast. Each web's bottom touches the spider's top and its y is forced to NextWeb,
                // so segments keep a fixed 32-pixel spacing from the start. Example: starting at
                // 100, with y now 170, webs are placed at 100, 132 and 164, and NextWeb ends at
                // 196.
                while (NextWeb < this.y)
                {
                    AddSpriteHere(typeof(Sprites.Web),
                        RelativePosition.TopCenter, RelativePosition.BottomCenter);
                    SelectLastCreatedSprite();
                    SetTargetParameter("y", NextWeb);
                    NextWeb = NextWeb + 32;
                }
                // Player index 0 is the target. Once the player is above, the spider stops and
                // starts climbing.
                SelectTargetSprite(ParentLayer.m_SpriteCategories.Player, 0);
                if (IsTargetDirection(Direction.Up))
                {
                    Behavior = 2;
                    LimitVelocity(0);
                }
            }
            else if (Behavior == 2)
            {
                // Climbs upward at speed at most 1 and animates while doing so.
                AlterYVelocity(-1);
                Animate(SpriteAnimationType.ByFrame);
                LimitVelocity(1);

                // The nearest web receives the spider's current PixelY as DeactivateHeight. Web
                // removes itself once that height is at or above its own y, so the thread shrinks
                // behind the climbing spider.
                NextWeb = GetNearestSpriteIndex(ParentLayer.m_SpriteCategories.Web);
                SelectTargetSprite(ParentLayer.m_SpriteCategories.Web, NextWeb);
                if (NextWeb >= 0)
                    SetTargetParameter("DeactivateHeight", PixelY);
                // Snaps exactly to the home height so the next drop starts from the same place.
                if (PixelY <= StartY)
                {
                    LimitVelocity(0);
                    this.y = StartY;
                    Behavior = 0;
                }
            }

            // Checked after the mode logic, so a solid contact overrides whatever mode that frame
            // chose.
            if (ReactToSolid())
                Behavior = 2;

            MoveByVelocity();
        }

    }

    /// <summary>
    /// A sprout is a seed that falls until it touches water, then grows upward one tile at a time.
    /// The growth writes tile values into the layer, branches left and right by a digit-coded
    /// Structure, and ends branches with a seed, bomb or worm chosen by Seeds.
    /// </summary>
    [Serializable]
    public class Sprout : SpriteBase
    {
        public new enum State
        {
            Up,
            Right,
            Left,
            Seed
        }
        /// <summary>
        /// Cells left in the current stem or branch. It is also used as scratch space while digits
        /// are read.
        /// </summary>
        public int LengthTemp;
        /// <summary>
        /// For a branch, one digit that selects what appears at its end. For a stem, digit-coded
        /// values handed to its branches, least significant digit first.
        /// </summary>
        public int Seeds;
        /// <summary>
        /// Seed digits not yet handed out. It is also reused for the water index in the Seed state,
        /// and set to -1 to signal that a branch has ended.
        /// </summary>
        public int SeedsTemp;
        /// <summary>
        /// Growth plan in decimal digits, read from the least significant end. The first digit is
        /// the stem length, then a left-branch length and a right-branch length for each branching
        /// point.
        /// </summary>
        public int Structure;
        /// <summary>
        /// Structure digits not yet consumed. 0 means not loaded yet, and -1 means every digit has
        /// been used.
        /// </summary>
        public int StructureTemp;

        /// <summary>
        /// Only the first Sprout built loads the shared tables from disp.
        /// </summary>
        public Sprout(LayerBase layer, double x, double y, double dx, double dy, State state, int frame, bool active, Display disp, Solidity solidity, int color, int LengthTemp, int Seeds, int SeedsTemp, int Structure, int StructureTemp) :
            base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            this.LengthTemp = LengthTemp;
            this.Seeds = Seeds;
            this.SeedsTemp = SeedsTemp;
            this.Structure = Structure;
            this.StructureTemp = StructureTemp;
            if (m_SpriteStates == null)
                InitializeStates(disp);
        }

        /// <summary>
        /// A dynamic sprout is added only to the sprite list.
        /// </summary>
        public Sprout(LayerBase layer, double x, double y, double dx, double dy, int state, int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic) :
            this(layer, x, y, dx, dy, (State)state, frame, active, disp, solidity, color, 0, 0, 0, 0, 0)
        {
            if (dynamic)
                ParentLayer.m_Sprites.Add(this);
        }
        /// <summary>
        /// Returns the shared definition for Up, Right, Left or Seed.
        /// </summary>
        public override SpriteState this[int state]
        {
            get
            { return m_SpriteStates[state]; }
        }

        /// <summary>
        /// The growth steps move by this amount, so each step advances one 32-pixel cell.
        /// </summary>
        public override int SolidWidth
        {
            get { return m_SpriteStates[this.state].SolidWidth; }
        }

        public override int SolidHeight
        {
            get { return m_SpriteStates[this.state].SolidHeight; }
        }

        /// <summary>
        /// Clears every growth counter, so a cleared sprout reloads its plan on its next growth
        /// step.
        /// </summary>
        public override void ClearParameters()
        {
            LengthTemp = 0;
            Seeds = 0;
            SeedsTemp = 0;
            Structure = 0;
            StructureTemp = 0;
        }

        public override void RemoveFromCategories()
        {
            //empty since this class is not on any categories
        }

        /// <summary>
        /// Built once on the first construction and shared by all sprouts.
        /// </summary>
        private static SpriteState[] m_SpriteStates = null;

        /// <summary>
        /// The three growth states share MainFrames. Their last TileFrame threshold is 90, which
        /// matches the frame &gt;= 90 test that paces growth in ExecuteRules.
        /// </summary>
        private static void InitializeStates(Display disp)
        {
            m_SpriteStates = new SpriteState[4];

            Frameset frames = Frameset.GetFrameset("MainFrames", disp);
            Rectangle bounds = new Rectangle(0, 0, 32, 32);

            //begin definition of Up

            m_SpriteStates[(int)State.Up] = new SpriteState(32, 32, frames, bounds, new TileFrame[] {
                new TileFrame(30, 69),
                new TileFrame(60, 70),
                new TileFrame(90, 71)});

            //begin definition of Right

            m_SpriteStates[(int)State.Right] = new SpriteState(32, 32, frames, bounds, new TileFrame[] {
                new TileFrame(30, 75),
                new TileFrame(60, 76),
                new TileFrame(90, 77)});

            //begin definition of Left

            m_SpriteStates[(int)State.Left] = new SpriteState(32, 32, frames, bounds, new TileFrame[] {
                new TileFrame(30, 79),
                new TileFrame(60, 80),
                new TileFrame(90, 81)});

            //begin definition of Seed

            frames = Frameset.GetFrameset("SeedFrames", disp);
            // The Seed state switches to its own frameset and a bounds rectangle larger than the
            // 32x32 used by the growth states. Its frames are SpriteFrame entries that carry those
            // bounds.
            bounds = new Rectangle(-9, -4, 49, 41);
            m_SpriteStates[(int)State.Seed] = new SpriteState(32, 32, frames, bounds, new TileFrame[] {
                new SpriteFrame(bounds, frames, 4, 0, 62),
                new SpriteFrame(bounds, frames, 8, 1, 116),
                new SpriteFrame(bounds, frames, 12, 2, 116),
                new SpriteFrame(bounds, frames, 16, 3, 116),
                new SpriteFrame(bounds, frames, 20, 4, 116),
                new SpriteFrame(bounds, frames, 24, 3, 116),
                new SpriteFrame(bounds, frames, 28, 2, 116),
                new SpriteFrame(bounds, frames, 32, 1, 116)});
        }

        /// <summary>
        /// The Seed state behaves as a falling physics object. Every other state performs one
        /// growth step each time frame reaches 90, and stops once its center is no longer on tile
        /// value 0.
        /// </summary>
        protected override void ExecuteRules()
        {
            // This runs for every state. The growth code below resets frame to 0 after each step,
            // so steps are spaced by the animation cycle.
            Animate(SpriteAnimationType.ByFrame);
            if (IsInState((int)State.Seed, (int)State.Seed))
            {
                AlterYVelocity(0.3);
                ReactToInertia(100, 95);
                LandDownOnPlatform(ParentLayer.m_SpriteCategories.Platforms);
                LandOnConveyor(1.4);
                ReactToPlatform();
                ReactToConveyor(1.4);
                ReactToSolid();
                MoveByVelocity();
                // SeedsTemp is safe to reuse as the water index here. While StructureTemp is still
                // 0, the first growth step reloads it from Seeds.
                SeedsTemp = TestCollisionMask(ParentLayer.m_SpriteCategories.Water);
                if (SeedsTemp >= 0)
                {
                    SwitchToState((int)State.Up, RelativePosition.BottomCenter);
                    // Snaps x to the nearest multiple of 32. For example, x 50 gives (65 / 32) =
                    // 2, so 64, while x 48 gives 63 / 32 = 1, so 32.
                    this.x = (int)((this.x + 15.0) / 32.0) * 32;
                    SelectTargetSprite(ParentLayer.m_SpriteCategories.Water, SeedsTemp);
                    SetTargetParameter("Watered", 1);
                    // Starts the Up timing from zero, so the first growth step comes a full cycle
                    // later.
                    this.frame = 0;
                }
            }
            else
            {
                // All growth logic runs only once per cycle, when frame reaches 90.
                if (this.frame >= 90)
                {
                    if (isActive && IsInState((int)State.Up, (int)State.Up))
                    {
                        // This first-step load happens once, because StructureTemp is later set to
                        // -1 rather than left at 0.
                        if (StructureTemp == 0)
                        {
                            // -1 forces the block below to read the stem length from the first
                            // Structure digit.
                            LengthTemp = -1;
                            SeedsTemp = this.Seeds;
                            StructureTemp = this.Structure;
                        }
                        if (LengthTemp < 0)
                        {
                            // A plan with no digits left ends the stem with tile 34 and stops.
                            if (StructureTemp == -1)
                            {
                                TileSetValue(34, RelativePosition.CenterMiddle);
                                Deactivate();
                            }
                            else
                            {
                                // Reads the next digit as the length of the new stem segment.
                                LengthTemp = StructureTemp % 10;
                                StructureTemp = StructureTemp / 10;
                            }
                        }
                        // Each step places tile 35 at the current cell, then moves up one cell.
                        if (isActive)
                        {
                            TileSetValue(35, RelativePosition.CenterMiddle);
                            // The stem segment is used up, so the next two digits become the left
                            // and right branch lengths. A 0 digit skips that side.
                            if (LengthTemp <= 0)
                            {
                                if (StructureTemp > 0)
                                {
                                    LengthTemp = StructureTemp % 10;
                                    StructureTemp = StructureTemp / 10;
                                    if (LengthTemp > 0)
                                    {
                                        // The child's LengthTemp and Seeds come from this sprout's
                                        // digits, and its state is set afterward to Left. Tile 37
                                        // marks a left branch at this cell.
                                        AddSpriteHere(typeof(Sprites.Sprout),
                                            RelativePosition.LeftMiddle, RelativePosition.RightMiddle);
                                        SelectLastCreatedSprite();
                                        SetTargetParameter("LengthTemp", LengthTemp);
                                        LengthTemp = SeedsTemp % 10;
                                        SetTargetParameter("Seeds", LengthTemp);
                                        SeedsTemp = SeedsTemp / 10;
                                        SetTargetParameter("state", (int)State.Left);
                                        TileSetValue(37, RelativePosition.CenterMiddle);
                                    }
                                    LengthTemp = StructureTemp % 10;
                                    StructureTemp = StructureTemp / 10;
                                    if (LengthTemp > 0)
                                    {
                                        AddSpriteHere(typeof(Sprites.Sprout),
                                            RelativePosition.RightMiddle, RelativePosition.LeftMiddle);
                                        SelectLastCreatedSprite();
                                        SetTargetParameter("LengthTemp", LengthTemp);
                                        LengthTemp = SeedsTemp % 10;
                                        SetTargetParameter("Seeds", LengthTemp);
                                        SeedsTemp = SeedsTemp / 10;
                                        SetTargetParameter("state", (int)State.Right);
                                        // Tile 41 replaces 37 when branches go both ways; tile 36
                                        // marks a right branch alone.
                                        if (IsOnTileValue(37, RelativePosition.CenterMiddle))
                                            TileSetValue(41, RelativePosition.CenterMiddle);
                                        else
                                            TileSetValue(36, RelativePosition.CenterMiddle);
                                    }
                                    // The loop decrement below turns this into -1, so the next
                                    // step reads another stem length or finishes.
                                    LengthTemp = 0;
                                }
                                else
                                {
                                    // No digits remain, so the stem ends with tile 34.
                                    TileSetValue(34, RelativePosition.CenterMiddle);
                                    Deactivate();
                                }
                            }
                            y = y - SolidHeight;
                            this.frame = 0;
                        }
                        // Marks the plan as fully consumed. Example with Structure 559: a 9-cell
                        // stem, then a branching cell with left and right branches of length 5,
                        // then the top tile 34 on the following step.
                        if (StructureTemp == 0)
                            StructureTemp = -1;
                    }
                    if (isActive && IsInState((int)State.Left, (int)State.Left))
                    {
                        // Once the branch length is spent, end tile 40 is placed and SeedsTemp
                        // becomes -1 so the end product is spawned below. Otherwise tile 39 is
                        // placed and the sprout moves one cell further left.
                        if (LengthTemp <= 0)
                        {
                            TileSetValue(40, RelativePosition.CenterMiddle);
                            SeedsTemp = -1;
                        }
                        else
                        {
                            TileSetValue(39, RelativePosition.CenterMiddle);
                            x = x - SolidWidth;
                        }
                        this.frame = 0;
                    }
                    if (isActive && IsInState((int)State.Right, (int)State.Right))
                    {
                        // The mirror of the Left case, using end tile 38 and moving right.
                        if (LengthTemp <= 0)
                        {
                            TileSetValue(38, RelativePosition.CenterMiddle);
                            SeedsTemp = -1;
                        }
                        else
                        {
                            TileSetValue(39, RelativePosition.CenterMiddle);
                            x = x + SolidWidth;
                        }
                        this.frame = 0;
                    }
                    // Seeds picks what appears at a branch end: 1 a new seed that grows with
                    // Structure 559, 2 a Bomb, 3 a Worm. Any other value spawns nothing. The
                    // branch sprite is removed in every case.
                    if (SeedsTemp == -1)
                    {
                        if (this.Seeds == 1)
                        {
                            AddSpriteHere(typeof(Sprites.Sprout),
                                RelativePosition.RightMiddle, RelativePosition.LeftMiddle);
                            SelectLastCreatedSprite();
                            SetTargetParameter("state", (int)State.Seed);
                            SetTargetParameter("Structure", 559);
                        }
                        if (this.Seeds == 2)
                        {
                            AddSpriteHere(typeof(Sprites.Bomb),
                                RelativePosition.CenterMiddle, RelativePosition.CenterMiddle);
                        }
                        if (this.Seeds == 3)
                        {
                            AddSpriteHere(typeof(Sprites.Worm),
                                RelativePosition.CenterMiddle, RelativePosition.CenterMiddle);
                        }
                        Deactivate();
                    }
                    // Counts the cell just placed. For a branch of length 5, five 39 tiles are
                    // placed and the end tile goes on the sixth step.
                    LengthTemp = LengthTemp - 1;
                }
                // Runs every frame, so growth stops as soon as the sprout's current cell holds
                // anything other than tile value 0.
                if (isActive)
                {
                    if (!IsOnTileValue(0, RelativePosition.CenterMiddle))
                        Deactivate();
                }
            }
        }
    }

    /// <summary>
    /// A thrown torch falls under gravity and platform physics. When asked, it spawns an Igniter
    /// carrying its facing, and it disappears after BurnTime animation frames.
    /// </summary>
    [Serializable]
    public class ThrownTorch : SpriteBase
    {
        public new enum State
        {
            Left,
            Right
        }
        /// <summary>
        /// Lifetime in frames, compared against frame. With the default 0 from the dynamic
        /// constructor the torch is removed on its first update unless its creator sets a value.
        /// </summary>
        public int BurnTime;
        /// <summary>
        /// One-shot request flag. Any positive value spawns a single Igniter, and the flag is then
        /// cleared.
        /// </summary>
        public int NeedIgnite;

        /// <summary>
        /// Only the first ThrownTorch built loads the shared state table from disp.
        /// </summary>
        public ThrownTorch(LayerBase layer, double x, double y, double dx, double dy, State state, int frame, bool active, Display disp, Solidity solidity, int color, int BurnTime, int NeedIgnite) :
            base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            this.BurnTime = BurnTime;
            this.NeedIgnite = NeedIgnite;
            if (m_SpriteStates == null)
                InitializeStates(disp);
        }

        /// <summary>
        /// A dynamic torch is also registered in the ThrownTorch category.
        /// </summary>
        public ThrownTorch(LayerBase layer, double x, double y, double dx, double dy, int state, int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic) :
            this(layer, x, y, dx, dy, (State)state, frame, active, disp, solidity, color, 0, 0)
        {
            if (dynamic)
            {
                ParentLayer.m_Sprites.Add(this);
                ParentLayer.m_SpriteCategories.ThrownTorch.Add(this);
            }
        }
        /// <summary>
        /// Returns the shared definition for Left or Right.
        /// </summary>
        public override SpriteState this[int state]
        {
            get
            { return m_SpriteStates[state]; }
        }

        /// <summary>
        /// Read from the current state's definition.
        /// </summary>
        public override int SolidWidth
        {
            get { return m_SpriteStates[this.state].SolidWidth; }
        }

        public override int SolidHeight
        {
            get { return m_SpriteStates[this.state].SolidHeight; }
        }

        /// <summary>
        /// Clears both parameters. A cleared torch has BurnTime 0.
        /// </summary>
        public override void ClearParameters()
        {
            BurnTime = 0;
            NeedIgnite = 0;
        }

        /// <summary>
        /// Mirrors the ThrownTorch category registration done by the dynamic constructor.
        /// </summary>
        public override void RemoveFromCategories()
        {
            ParentLayer.m_SpriteCategories.ThrownTorch.Remove(this);
        }

        /// <summary>
        /// Built once on the first construction and shared by all thrown torches.
        /// </summary>
        private static SpriteState[] m_SpriteStates = null;

        /// <summary>
        /// Two single-frame states, one for each facing.
        /// </summary>
        private static void InitializeStates(Display disp)
        {
            m_SpriteStates = new SpriteState[2];

            Frameset frames = Frameset.GetFrameset("ThrownTorchFrames", disp);
            Rectangle bounds = new Rectangle(0, 0, 32, 32);

            //begin definition of Left

            m_SpriteStates[(int)State.Left] = new SpriteState(32, 32, frames, bounds, new TileFrame[] {
                new TileFrame(1, 0)});

            //begin definition of Right

            m_SpriteStates[(int)State.Right] = new SpriteState(32, 32, frames, bounds, new TileFrame[] {
                new TileFrame(1, 1)});
        }

        /// <summary>
        /// Movement runs before ignition, so a spawned Igniter starts at the torch's position after
        /// this frame's move.
        /// </summary>
        protected override void ExecuteRules()
        {
            // Gravity is added directly to dy before inertia, platform, conveyor and solid
            // handling.
            dy = dy + 0.3;
            ReactToInertia(100, 95);
            LandDownOnPlatform(ParentLayer.m_SpriteCategories.Platforms);
            LandOnConveyor(1.4);
            Animate(SpriteAnimationType.ByFrame);
            ReactToPlatform();
            ReactToConveyor(1.4);
            ReactToSolid();
            MoveByVelocity();

            if (this.NeedIgnite > 0)
            {
                // The Igniter is aligned top-left to top-left. BecomeFire carries the facing: 1
                // for Left, 2 for Right.
                AddSpriteHere(typeof(Sprites.Igniter),
                    RelativePosition.TopLeft, RelativePosition.TopLeft);
                SelectLastCreatedSprite();
                if (IsInState((int)State.Left, (int)State.Left))
                {
                    SetTargetParameter("BecomeFire", 1);
                }
                else
                {
                    SetTargetParameter("BecomeFire", 2);
                }
                NeedIgnite = 0;
            }
            // Frame comes from Animate above, so BurnTime counts animation frames.
            if (this.frame >= BurnTime)
            {
                Deactivate();
            }
        }
    }

    /// <summary>
    /// A web segment laid by Spider. It stays in place and removes itself once a climbing spider
    /// passes its height.
    /// </summary>
    [Serializable]
    public class Web : SpriteBase
    {
        public new enum State
        {
            Main
        }
        /// <summary>
        /// Set by Spider to the spider's PixelY while it climbs. 0 means unset and never triggers
        /// removal.
        /// </summary>
        public int DeactivateHeight;

        /// <summary>
        /// Only the first Web built loads the shared state table from disp.
        /// </summary>
        public Web(LayerBase layer, double x, double y, double dx, double dy, State state, int frame, bool active, Display disp, Solidity solidity, int color, int DeactivateHeight) :
            base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
        {
            this.DeactivateHeight = DeactivateHeight;
            if (m_SpriteStates == null)
                InitializeStates(disp);
        }

        /// <summary>
        /// Registering in the Web category lets Spider find segments with GetNearestSpriteIndex.
        /// </summary>
        public Web(LayerBase layer, double x, double y, double dx, double dy, int state, int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic) :
            this(layer, x, y, dx, dy, (State)state, frame, active, disp, solidity, color, 0)
        {
            if (dynamic)
            {
                ParentLayer.m_Sprites.Add(this);
                ParentLayer.m_SpriteCategories.Web.Add(this);
            }
        }
        /// <summary>
        /// Returns the shared definition. Web has only state 0.
        /// </summary>
        public override SpriteState this[int state]
        {
            get
            { return m_SpriteStates[state]; }
        }

        /// <summary>
        /// Read from the current state's definition.
        /// </summary>
        public override int SolidWidth
        {
            get { return m_SpriteStates[this.state].SolidWidth; }
        }

        public override int SolidHeight
        {
            get
            { return m_SpriteStates[this.state].SolidHeight; }
        }

        /// <summary>
        /// Resets the height to the unset value 0.
        /// </summary>
        public override void ClearParameters()
        {
            DeactivateHeight = 0;
        }

        /// <summary>
        /// Mirrors the Web category registration done by the dynamic constructor.
        /// </summary>
        public override void RemoveFromCategories()
        {
            ParentLayer.m_SpriteCategories.Web.Remove(this);
        }

        /// <summary>
        /// Built once on the first construction and shared by all webs.
        /// </summary>
        private static SpriteState[] m_SpriteStates = null;

        /// <summary>
        /// Uses a frame from the spider's frameset.
        /// </summary>
        private static void InitializeStates(Display disp)
        {
            m_SpriteStates = new SpriteState[1];

            Frameset frames = Frameset.GetFrameset("SpiderFrames", disp);
            Rectangle bounds = new Rectangle(0, 0, 32, 32);

            //begin definition of Main

            m_SpriteStates[(int)State.Main] = new SpriteState(32, 32, frames, bounds, new TileFrame[] {
                new TileFrame(1, 0)});

        }

        /// <summary>
        /// Example: a web at y 164 is removed once the spider reports a height of 164 or less, such
        /// as 160, since the spider has then reached or passed it.
        /// </summary>
        protected override void ExecuteRules()
        {
            if ((DeactivateHeight <= this.y) && (DeactivateHeight > 0))
                Deactivate();
        }
    }
}
