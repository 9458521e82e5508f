using System;
using System.Collections.Generic;
using System.Drawing;
using System.Media;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;
using CleanGame;

// BotBomber -- once you get energy from an energy source.
// pick up this dude, and carry him to a bomb generator.
// he will promptly generate a bomb for you.

namespace Sprites
{
	[Serializable]
	public class BotBomber : SpriteBase
	{
		private static SpriteState[] m_SpriteStates = null;
		
		public enum State
		{
			Bomb,
			Water
		}		
		
		//Object parameters
		public int DeactivateFlag;
		public int TargetIndex;
		
		public BotBomber(LayerBase layer, double x, double y, double dx, double dy, State state, int frame, 
			bool active, Display disp, Solidity solidity, int color, int DeactivateFlag, int TargetIndex)
			: base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
		{
			 this.DeactivateFlag = DeactivateFlag; 
			 this.TargetIndex = TargetIndex; 
			if (m_SpriteStates == null)
			{
				InitializeStates(disp);
			}
		}
		
    	public BotBomber(LayerBase layer, double x, double y, double dx, double dy, int state, int frame,
			bool active, Display disp, Solidity solidity, int color, bool dynamic)
			: this(layer, x, y, dx, dy, (State) state, frame, active, disp, solidity, color, 0, 0)
		{
			if (dynamic)
			{
                ParentLayer.m_Sprites.Add(this);
				
				//Change this line if you want it to have another category
                ParentLayer.m_SpriteCategories.NeedsPower.Add(this);
            	ParentLayer.m_SpriteCategories.Bot.Add(this);
            	// NeedsPower makes it a target for energy sources; BotBombs marks which generators
            	// are already held.
            	ParentLayer.m_SpriteCategories.BotBombs.Add(this);
			}
		}
		
		public override SpriteState this[int state]
		{
			get {return m_SpriteStates[state];}
		}
		
		public override int SolidWidth
		{
			get {return m_SpriteStates[state].SolidWidth;}
		}
		
		public override int SolidHeight
		{
			get {return m_SpriteStates[state].SolidHeight;}
		}
			
		public override void ClearParameters()
		{
			//clear object parameters
    		DeactivateFlag = 0;
    		TargetIndex = 0;	
		}
		
		public override void RemoveFromCategories()
		{
			//Change this line if you want it to have another category
            ParentLayer.m_SpriteCategories.NeedsPower.Remove(this);
        	ParentLayer.m_SpriteCategories.Bot.Remove(this);
        	ParentLayer.m_SpriteCategories.BotBombs.Remove(this);
		}
		
		private static void InitializeStates(Display disp)
		{
			m_SpriteStates = new SpriteState[2];

			Frameset frameset = Frameset.GetFrameset("NanoBotFrames", disp);

			Rectangle boundingRect = new Rectangle(0, 0, 16, 16);

			// no ani data

			m_SpriteStates[0] = new SpriteState(16, 16, frameset, boundingRect, 
				new SpriteFrame(boundingRect, frameset, 1, 24, 152));
			
            m_SpriteStates[1] = new SpriteState(16, 16, frameset, boundingRect,
                new SpriteFrame(boundingRect, frameset, 1, 25, 152));
		}
		
		//Put code after this line
		protected override void ExecuteRules()
		{
			// Once attached to a generator the bot only follows it; seeking and collision steps
			// run only while it is free.
			if (IsRidingPlatform())
            {
                StickToAttached(RelativePosition.BottomCenter, RelativePosition.TopCenter);
            }
            else
            {
				// Aims at the nearest BotCenter within Counter.BotRange that another BotBombs bot
				// has not already taken.
				TargetIndex = FindNearestFreeBot(ParentLayer.m_SpriteCategories.BotCenter, 
					ParentLayer.m_SpriteCategories.BotBombs, Counter.BotRange.CurrentValue);

				if(TargetIndex >= 0)   // No biggie if no target found
				{
					PushTowardCategory(ParentLayer.m_SpriteCategories.BotCenter, TargetIndex, 2.0);
				}

				ReactToInertia(99, 99);

				LimitVelocity(2);
				
				// The bot dies only when it hits a solid while nearly stopped, with both speeds
				// under 1, so a fast bounce does not kill it.
				if(ReactToSolid() && Math.Abs(dx) < 1.0 && Math.Abs(dy) < 1.0)
				{
					DeactivateFlag = 1;
				}
				
				MoveByVelocity();
			
				// See if we've grabbed a generator, and attach or reject as need be
				TargetIndex = TestCollisionRect(ParentLayer.m_SpriteCategories.BotCenter);
				if(TargetIndex >= 0)
				{
					// A negative result means no other BotBombs bot holds this generator, so this
					// one may attach; otherwise it stays free.
					TargetIndex = GetTargetAttachment(ParentLayer.m_SpriteCategories.BotCenter, -1, 
						ParentLayer.m_SpriteCategories.BotBombs);
					if( TargetIndex < 0)
					{
						AttachToNearest(ParentLayer.m_SpriteCategories.BotCenter);
					}
				}
            }
			
			// Energy is checked whether attached or free; state 0 (Bomb) makes a Bomb above the
			// bot, state 1 (Water) a Droplet below it, and either way the bot is used up.
			TargetIndex = TestCollisionMask(ParentLayer.m_SpriteCategories.BotEnergies);
			if(TargetIndex >= 0)
			{
				// Absorb some energy
				if(IsInState((int)State.Bomb, (int)State.Bomb))
				{
					AddSpriteHere(typeof(Bomb), RelativePosition.TopCenter, RelativePosition.BottomCenter);
				}
				if(IsInState((int)State.Water, (int)State.Water))
				{
					AddSpriteHere(typeof(Droplet), RelativePosition.BottomCenter, RelativePosition.TopCenter);
				}
				DeactivateFlag = 1;

			}
			// Heat kills bots
			if(TouchTiles(TileCategoryName.AffectBots))
			{
				// Hands down the simplest burnable test possible.
				if(IsOnTile(TileCategoryName.Biohazard, RelativePosition.CenterMiddle))
				{
					DeactivateFlag = 1;
				}
			}
			// All death causes only set the flag; Deactivate is called once at the end so every
			// check runs first this tick.
			if(DeactivateFlag > 0)
			{
				Deactivate();
			}
			
		}
		
	}
}
