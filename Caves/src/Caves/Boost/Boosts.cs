/*
 * Keeps boost state and definitions in arrays indexed by the BoostAbility value, and handles
 * server replies that grant a boost. Each reply handler reads the ability from the message's first
 * integer and raises a global graph event. It then plays the power-up sound, hides the processing
 * indicator, marks that ability's state as activated and records an analytics event. State and
 * Definition must be filled before a reply arrives, because they are indexed directly.
 */
using UnityEngine;
using PlayerIOClient;
using DG.Tweening;
using ServersideGameCode.Boosts;
using NodeCanvas.Framework;
using Caves.System;


namespace Caves.Boost
{
	public class Boosts
	{
		private static Boosts _instance;
		public BoostState[] State;
		public BoostDefinition[] Definition;
		private bool[] _activated;
		
		/// <summary>
		/// Creates the shared instance on first read; setting null makes the next read create a
		/// fresh one.
		/// </summary>
		public static Boosts I
		{ 
			get
		    {
				return _instance ?? (_instance = new Boosts());
			}
			set
		    { 
				_instance = value; 
			}
		}
		
		public bool[] Activated
		{
			get
			{
				return _activated;
			}
			set
			{
				// Assigning the array logs one "Boost used" event for each true entry, reading its
				// index as a BoostAbility.
				_activated = value;
				if (_activated != null)
				{
					for (var i = 0; i != _activated.Length; ++i)
					{
						if (_activated[i])
						{
							Analitika.track2("Boost used", ((BoostAbility)i).ToString(), User.I.Level.ToString());
						}
					}
				}
			}
		}

		public bool IsActivated(BoostAbility ability)
		{	
			return _activated[(int)ability];
		}
		
		public void ResponseFreeBoostActivated(PlayerIOClient.Message m)
		{
			Graph.SendGlobalEvent("OnFreeBoostActivated");

			var ability = (BoostAbility)m.GetInt(0);
		
			Sounds.I.play(Sounds.I.SndPowerup);
			AnimationUtils.I.hideProcessing();
			
			State[(int) ability].Activated = true;
			State[(int) ability].FreeAvailable = false;

			Analitika.track2("Boost received", ability.ToString(), User.I.Level.ToString());
		}
		
		public void ResponseBoostBuySuccess(PlayerIOClient.Message m)
		{
			Graph.SendGlobalEvent("OnBoostBuySuccess");
			
			var ability = (BoostAbility)m.GetInt(0);
			
			Sounds.I.play(Sounds.I.SndPowerup);
			AnimationUtils.I.hideProcessing();
			
			// The diamonds spent come from the local definition, not from the message.
			var price = Definition[(int)ability].Price;
			
			User.I.spendDiamonds(price, GemsSpend.Boost);
			AnimationUtils.I.showText("-"+price, AnimationUtils.LabelType.Shop, 0.8d, 1.5d, 0xEEEEEE, 1d);
							
			State[(int) ability].Activated = true;
			
			Analitika.track2("Boost bought", ability.ToString(), User.I.Level.ToString(), price);
		}
		
		public void ResponseBoostAdSuccess(PlayerIOClient.Message m)
		{
			Graph.SendGlobalEvent("OnBoostAdSuccess");
			
			var ability = (BoostAbility)m.GetInt(0);
			
			Sounds.I.play(Sounds.I.SndPowerup);
			AnimationUtils.I.hideProcessing();
			
			State[(int) ability].Activated = true;
			
			Analitika.track2("Boost bought", ability.ToString(), User.I.Level.ToString(), 0);
			// A boost granted through an ad resets the saved ad game-over count.
			Save.I.AdGameOversCount = 0;
		}
	}
}
