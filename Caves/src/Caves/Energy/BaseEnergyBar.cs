/*
 * Lays out a row of equal sprite blocks inside a battery widget, one per unit of the configured
 * energy total, and colors them by fill level. BuildBlocks must run before SetEnergy or
 * GetEnergyColor, since both read _blocks.
 */
using Caves.ApplicationManager;
using UnityEngine;

namespace Caves.Energy
{
	public class BaseEnergyBar : MonoBehaviour
	{
		protected const int SpaceWidth = 2;
		protected const float GreenZone = 0.6f;

		[SerializeField]
		protected UISprite _battery;
		[SerializeField]
		protected UIWidget _batteryBlocks;
		protected UISprite[] _blocks;
		[SerializeField]
		private Color highPercentage = Color.white;
		[SerializeField]
		private Color middlePercentage = Color.yellow;
		[SerializeField]
		private Color lowPercentage = Color.red;

		protected void BuildBlocks()
		{
			int blockCount = AM.I.GameSettings.EnergySettings.Total;

			_blocks = new UISprite[blockCount];

			int height = _batteryBlocks.height;
			// Integer width after removing the gaps: a 100-wide widget with 5 blocks gives (100 -
			// 4*2)/5 = 18, placed at x 0, 20, 40, 60, 80.
			int width = (_batteryBlocks.width - (blockCount - 1) * SpaceWidth) / blockCount;

			int cx = 0;

			for (int i = 0; i < blockCount; i++)
			{
				UISprite sprite = NGUITools.AddSprite(_batteryBlocks.gameObject, _battery.atlas, "JustWhite", int.MaxValue);
				sprite.pivot = UIWidget.Pivot.TopLeft;
				sprite.width = width;
				sprite.height = height;
				sprite.transform.localPosition = new Vector3(cx, 0, sprite.transform.position.z);
				cx += width + SpaceWidth;
				_blocks[i] = sprite;
			}
		}

		protected Color GetEnergyColor(int energy)
		{
			if (energy == 0)
			{
				return lowPercentage;
			}
			// Green starts at 60% of the blocks, and the 0.1 slack keeps an exact product on the
			// green side. With 5 blocks the threshold is 2.9, so 3 to 5 are green, 1 and 2 middle,
			// 0 low.
			if (energy >= _blocks.Length * GreenZone - 0.1f)
			{
				return highPercentage;
			}
			return middlePercentage;
		}

		protected void SetEnergy(int energy)
		{
			Color c = GetEnergyColor(energy);

			for (int i = 0; i < _blocks.Length; i++)
			{
				_blocks[i].color = c;
				// Blocks past the energy count are hidden; a value above the block count shows
				// them all.
				_blocks[i].gameObject.SetActive(i < energy);
			}

			_battery.color = c;
		}
	}
}
