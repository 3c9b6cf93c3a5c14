/*
 * Shows a static bar with every block filled, in the high color.
 */
using UnityEngine;

namespace Caves.Energy
{
	public class MaximumEnergyBar : BaseEnergyBar
	{
		public void Start()
		{
			BuildBlocks();
			SetEnergy(_blocks.Length);
		}
	}
}
