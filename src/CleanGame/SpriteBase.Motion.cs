using System;

namespace CleanGame
{
    /// <summary>
    /// Sprite rules for inputs, motion, solidity, platforms, conveyors and scrolling.
    /// </summary>
    public abstract partial class SpriteBase
    {
        public void MapPlayerToInputs(int player)
        {
        }

        public bool IsInputPressed(InputBits bits, bool initialOnly)
        {
            return false;
        }

        public void SetInputState(InputBits bits, bool pressed)
        {
        }

        public void ClearInputs(bool clearOld)
        {
        }

        public bool IsInState(int firstState, int lastState)
        {
            return false;
        }

        public bool SwitchToState(int newState, RelativePosition alignment)
        {
            return false;
        }

        public void SetSolidity(Solidity solidity)
        {
        }

        public void MoveByVelocity()
        {
        }

        public void AlterYVelocity(double delta)
        {
        }

        public void ReactToInertia(int verticalPercent, int horizontalPercent)
        {
        }

        public void LimitVelocity(int maximum)
        {
        }

        public void AccelerateByInputs(int acceleration, int maximum, bool horizontalOnly)
        {
        }

        public void Animate(SpriteAnimationType animationType)
        {
        }

        public bool ReactToSolid()
        {
            return false;
        }

        public bool Blocked(Direction direction)
        {
            return false;
        }

        public void SnapToGround(int distance)
        {
        }

        public void LandDownOnPlatform(SpriteCollection platforms)
        {
        }

        public void ReactToPlatform()
        {
        }

        public bool IsRidingPlatform()
        {
            return false;
        }

        public void StopRiding()
        {
        }

        public void LandOnConveyor(double speed)
        {
        }

        public void ReactToConveyor(double speed)
        {
        }

        public void ReactToPush(SpriteCollection pushers)
        {
        }

        public void ReactToPushback(SpriteCollection pushback)
        {
        }

        public void ScrollSpriteIntoView(bool useMargins)
        {
        }

        public bool CanReturnToPreviousMap()
        {
            return Project.GameWindow.CanReturnToPreviousMap();
        }
    }
}
