/*
 * Shows a static bar with one filled block, colored by the bar's thresholds.
 */
using Caves.ApplicationManager;
using UnityEngine;

namespace Caves.Energy
{
	public class MinimumEnergyBar : BaseEnergyBar
	{
		public void Start()
		{
			BuildBlocks();
			SetEnergy(1);
		}
	}
}
