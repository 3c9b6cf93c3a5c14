/*
 * Shows the live energy bar. Start picks the normal or pro battery and builds the blocks, and each
 * frame Update reads the regenerating energy and redraws the blocks and the timer. A pro user
 * disables the component, which stops Update, and OnProChanged re-runs the choice when the status
 * flips.
 */
using UnityEngine;

namespace Caves.Energy
{
	public class AutoEnergyBar : BaseEnergyBar
	{
		[SerializeField]
		private UISprite _proBattery;
		[SerializeField]
		private UILabel _timer;

		public void Start()
		{
			UpdateView();

			User.I.OnProChanged += HandleProChanged;
			BuildBlocks();
		}

		public void OnDestroy()
		{
			User.I.OnProChanged -= HandleProChanged;
		}

		private void UpdateView()
		{
			NGUITools.SetActive(_battery.gameObject, !User.I.Pro);
			NGUITools.SetActive(_proBattery.gameObject, User.I.Pro);

			if (User.I.Pro)
			{
				// Disabling the MonoBehaviour stops Unity calling Update, so the bar stops polling
				// energy.
				enabled = false;
			}
			else
			{
				enabled = true;
			}
		}

		private void HandleProChanged()
		{
			UpdateView();
		}

		public void SetEnergyAndTimer(int energy, float nextEnergyIn = -1)
		{
			SetEnergy(energy);

			Color c = GetEnergyColor(energy);

			_timer.color = c;
			_timer.gameObject.SetActive(energy == 0);

			if (energy == 0)
			{
				_timer.text = FlxU.formatTime(nextEnergyIn, false);
			}
		}

		public void Update()
		{
			EnergySystem.EnergyData data = User.I.EnergySystem.Energy;

			SetEnergyAndTimer(data.Energy, data.NextEnergyIn);

		}
	}
}
