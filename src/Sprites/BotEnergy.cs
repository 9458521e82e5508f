/*
 * Short-lived energy bolt that BotEnergySource places at its right side. It animates and
 * deactivates itself as soon as its frame counter passes 1 or its DeactivateFlag is nonzero. A
 * dynamic bolt is listed under BotEnergies, where BotBomber detects it by mask collision to spawn
 * a Bomb or Droplet. It is also listed under Bot, the category BotDestructor seeks out and whose
 * members it flags through DeactivateFlag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Media;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;
using CleanGame;

// BotEnergy -- used by BotEnergySource.

namespace Sprites
{
	[Serializable]
	public class BotEnergy : SpriteBase
	{
		private static SpriteState[] m_SpriteStates = null;
		
		public enum State
		{
			Bolt
		}		
		
		//Object parameters
		public int DeactivateFlag;
		
		public BotEnergy(LayerBase layer, double x, double y, double dx, double dy, State state, int frame, 
			bool active, Display disp, Solidity solidity, int color, int DeactivateFlag)
			: base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
		{
			 this.DeactivateFlag = DeactivateFlag; 
			if (m_SpriteStates == null)
			{
				InitializeStates(disp);
			}
		}
		
    	/// <summary>
    	/// Starts DeactivateFlag at 0 and registers in two categories; RemoveFromCategories must
    	/// remove it from the same two.
    	/// </summary>
    	public BotEnergy(LayerBase layer, double x, double y, double dx, double dy, int state, int frame,
			bool active, Display disp, Solidity solidity, int color, bool dynamic)
			: this(layer, x, y, dx, dy, (State) state, frame, active, disp, solidity, color, 0)
		{
			if (dynamic)
			{
                ParentLayer.m_Sprites.Add(this);
				
				//Change this line if you want it to have another category
            	ParentLayer.m_SpriteCategories.BotEnergies.Add(this);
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
		}
		
		public override void RemoveFromCategories()
		{
			//Change this line if you want it to have another category
        	ParentLayer.m_SpriteCategories.BotEnergies.Remove(this);
        	ParentLayer.m_SpriteCategories.Bot.Remove(this);
		}
		
		private static void InitializeStates(Display disp)
		{
			m_SpriteStates = new SpriteState[1];

			Frameset frameset = Frameset.GetFrameset("NanoBotFrames", disp);

			Rectangle boundingRect = new Rectangle(0, 0, 16, 16);

			// no ani data

			m_SpriteStates[0] = new SpriteState(16, 16, frameset, boundingRect, 
				new SpriteFrame(boundingRect, frameset, 2, 15, 166)
			);
		}
		
		//Put code after this line
		protected override void ExecuteRules()
		{
			// Animate runs before the check, so the frame test sees the value after this tick's
			// update. DeactivateFlag != 0 also catches a value set by another sprite, such as the
			// 1 that BotDestructor sets through SetTargetParameter.
			Animate(SpriteAnimationType.ByFrame);
			if(frame > 1 || DeactivateFlag != 0)
			{
				Deactivate();
			}
		}
		
		
	}
}
