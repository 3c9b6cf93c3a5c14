/*
 * Keeps a local copy of the player's energy and its regeneration countdown, seeded by
 * ResponseEnergySystem from a server message and lowered by LocalSpend. Reading Energy advances
 * the countdown by the wall-clock time since the last update, so the getter changes state.
 */
using Caves.ApplicationManager;
using Caves.src;
using System;
using PlayerIOClient;

namespace Caves.Energy
{
	public class EnergySystem
	{
		public struct EnergyData
		{
			public int Energy;
			public float NextEnergyIn;
		}

		private EnergyData _data = new EnergyData {Energy = 1, NextEnergyIn = -1};

		private DateTime _lastRequest = DateTime.UtcNow;


		public EnergyData Energy
		{
			get
			{
				if (_data.Energy < AM.I.GameSettings.EnergySettings.Total)
				{
					DateTime now = DateTime.UtcNow;
					float secDiff = (float)(now - _lastRequest).TotalSeconds;
					_lastRequest = now;

					_data.NextEnergyIn -= secDiff;
					// Catches up on several restores at once: with total 5, restore time 60,
					// energy 3, countdown 10 and 75 s elapsed, the countdown goes to -65, then
					// energy 4 at -5, energy 5 at 55, and the full bar sets it to -1.
					while (_data.NextEnergyIn <= 0 && _data.Energy < AM.I.GameSettings.EnergySettings.Total)
					{
						_data.Energy++;
						_data.NextEnergyIn += AM.I.GameSettings.EnergySettings.RestoreTime;
					}
				}

				if (_data.Energy == AM.I.GameSettings.EnergySettings.Total)
				{
					_data.NextEnergyIn = -1;
				}

				return _data;
			}
		}

		public void LocalSpend()
		{
			// A unit spent from a full bar starts the countdown to the next one now.
			if (_data.Energy == AM.I.GameSettings.EnergySettings.Total)
			{
				_data.NextEnergyIn = AM.I.GameSettings.EnergySettings.RestoreTime;
				_lastRequest = DateTime.UtcNow;
			}
			_data.Energy--;
		}

		public void ResponseEnergySystem(Message m)
		{
			// Field 0 carries the energy count and field 1 the seconds to the next unit; the time
			// is stamped so the getter measures from receipt.
			_data.Energy = m.GetInt(0);
			_data.NextEnergyIn = m.GetFloat(1);
			_lastRequest = DateTime.UtcNow;
		}
	}
}
