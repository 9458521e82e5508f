using System;
using System.Collections.Generic;
using System.Drawing;
using System.Media;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;
using CleanGame;

// BotDestructor -- seeks out bots and deactivates them along with itself.

namespace Sprites
{
	[Serializable]
	public class BotDestructor : SpriteBase
	{
		private static SpriteState[] m_SpriteStates = null;
		
		public enum State
		{
			Main
		}		
		
		//Object parameters
		public int DeactivateFlag;
		public int TargetIndex;
		
		public BotDestructor(LayerBase layer, double x, double y, double dx, double dy, State state, int frame, 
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
		
    	public BotDestructor(LayerBase layer, double x, double y, double dx, double dy, int state, int frame,
			bool active, Display disp, Solidity solidity, int color, bool dynamic)
			: this(layer, x, y, dx, dy, (State) state, frame, active, disp, solidity, color, 0, 0)
		{
			if (dynamic)
			{
                ParentLayer.m_Sprites.Add(this);
				
				//Change this line if you want it to have another category
            	ParentLayer.m_SpriteCategories.Bot.Add(this);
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
        	ParentLayer.m_SpriteCategories.Bot.Remove(this);
		}
		
		private static void InitializeStates(Display disp)
		{
			m_SpriteStates = new SpriteState[1];

			Frameset frameset = Frameset.GetFrameset("NanoBotFrames", disp);

			Rectangle boundingRect = new Rectangle(0, 0, 16, 16);

			// no ani data

			m_SpriteStates[0] = new SpriteState(16, 16, frameset, boundingRect, 
				new TileFrame(1, 27)
			);
		}
		
		//Put code after this line
		protected override void ExecuteRules()
		{
			// Index -1 pushes toward the Bot category as a whole rather than one chosen sprite.
			PushTowardCategory(ParentLayer.m_SpriteCategories.Bot, -1, 2.0);
			LimitVelocity(4);
			MoveByVelocity();
			// See if we've grabbed a potential target, and set it as deactivation flag if need be
			TargetIndex = TestCollisionRect(ParentLayer.m_SpriteCategories.Bot);
			// The bot that was hit gets DeactivateFlag 1 and removes itself on its own next
			// update; the destructor is spent in the same hit.
			if(TargetIndex >= 0)
			{
				// SelectTargetSprite must run before SetTargetParameter so the flag is written to
				// the bot that was hit.
				SelectTargetSprite(ParentLayer.m_SpriteCategories.Bot, TargetIndex);
				SetTargetParameter("DeactivateFlag", 1);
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
			if(DeactivateFlag > 0)
			{
				Deactivate();
			}
			
		}
	}
}
